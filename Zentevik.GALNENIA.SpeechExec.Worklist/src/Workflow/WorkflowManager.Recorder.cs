/*
 * Moves values between the dictation property panel and a dictation's custom properties, and warns
 * before a new recording when a SpeechOne is in record standby. SaveCustomDictationProperties
 * copies panel values into the dictation object but does not call SaveDictationProperties.
 * UpdateDictProps rebuilds the panel from the file. The warning reports a cancel only through the
 * shared m_bNewDictCanceled flag.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpExec.Controls.Wpf.Common.ViewModels;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        /// <summary>
        /// Writes the values of the displayed properties of the property panel into the dictation.
        /// </summary>
        private static void SaveCustomDictationProperties(IDictationProperty dictProp, DictationPropertiesVM dictPropsVM, string[] displayedProperties)
        {
            Trace.LogEnter("WorkflowManager", "SaveCustomDictationProperties");
            // Any null argument makes this a no-op.
            if (dictProp == null || dictPropsVM == null || displayedProperties == null)
            {
                return;
            }
            // Only panel entries whose key is displayed are written, in the panel's order; a panel
            // holding Author and Comment with only Comment displayed sets Comment alone.
            foreach (KeyValuePair<string, string> property in dictPropsVM.Properties.Where(p => displayedProperties.Contains(p.Key)))
            {
                dictProp.SetCustomProperty(property.Key, property.Value);
            }
        }

        /// <summary>
        /// Reads the displayed properties back from the dictation's property file into the panel,
        /// in the displayed order.
        /// </summary>
        private static void UpdateDictProps(DictationPropertiesVM dictPropsVM, string[] displayedProperties, string fileName)
        {
            Trace.LogEnter("WorkflowManager", "UpdateDictProps", "{0}", fileName);
            IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(fileName);
            if (dictProp == null)
            {
                // The panel keeps its old contents when no property object is returned.
                return;
            }
            // Cleared and refilled so that rows follow the order of displayedProperties rather
            // than the previous panel order.
            dictPropsVM.Properties.Clear();
            foreach (string id in displayedProperties)
            {
                object value = null;
                dictProp.GetCustomProperty(id, ref value);
                // A missing value becomes an empty string, so every displayed id still gets a row.
                dictPropsVM.AddProperty(new KeyValuePair<string, string>(id, value == null ? "" : value.ToString()));
            }
        }

        /// <summary>
        /// A new recording with record standby on a connected SpeechOne: the user is warned (unless
        /// he turned the warning off) and may cancel the new dictation.
        /// </summary>
        private static void DisplaySpeechOneRecStbyWarningIfNeeded()
        {
            Trace.LogEnter("WorkflowManager", "DisplaySpeechOneRecStbyWarningIfNeeded");
            // All three must hold for the dialog to show: the warning is enabled, record standby
            // is on, and at least one SpeechOne is connected.
            if (!UserSettController.QuickAccess.PR_DisplaySpeechOneRecStbyWarning || !UserSettController.QuickAccess.Audio_IsRecordStandByEnabled
                || SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.SpeechOne) == 0)
            {
                return;
            }
            using (FrmMessageWithDisableChk frm = new FrmMessageWithDisableChk())
            {
                frm.Title = WLStrings.MESSAGE_TITLE_SPEECHONE_REC_STBY;
                frm.Message = WLStrings.MESSAGE_WARNING_SPEECHONE_REC_STBY;
                frm.CheckBoxText = WLStrings.TEXT_DO_NOT_SHOW_THIS_WARNING_AGAIN;
                frm.MessageBoxButtons = MessageBoxButtons.OKCancel;
                frm.Icon = SystemIcons.Warning;
                // Any result other than OK, including closing the dialog, cancels; this method
                // only ever sets the flag and never clears it.
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    m_bNewDictCanceled = true;
                }
                // The checkbox is honored whether the user chose OK or Cancel.
                if (frm.CheckBoxChecked)
                {
                    UserSettController.QuickAccess.PR_DisplaySpeechOneRecStbyWarning = false;
                }
            }
        }
    }
}
