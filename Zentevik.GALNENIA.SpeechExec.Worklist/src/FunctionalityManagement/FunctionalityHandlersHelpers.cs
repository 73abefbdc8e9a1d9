/*
 * Fills the task dialog's number-of-speakers and voice recognition language choices, and writes
 * the user's picks back into dictation files. The fill methods read the WebDrive settings from the
 * ObjectFactory-supplied WebDriveSettingsController and only preselect a value when those settings
 * are a DSAPPSETTINGS. The save methods, like ClearSELiveLastDictationErrors, open the property
 * object of each given dictation file, change one or two fields and save that file at once.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.Uploader;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using SpeechExec.Core.UI.WinForms.Forms;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpWebDriveWrapper = SpExec.WebDrive.Client.Activation.Web.WebDriveWrapper;
using SpExec.WebDrive.Client.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    public class FunctionalityHandlersHelpers
    {
        #region FillNumberOfSpeakers methods

        public void FillNumberOfSpeakers(FrmTaskDialog frmAdvancedMessageBox)
        {
            EnumValueCollection numberOfSpeakersList = new EnumValueCollection();
            // Each enum member becomes an item whose text is looked up under
            // "TSNumberOfSpeakersOption" plus the member name, since concatenating the boxed enum
            // uses its name, not its number.
            foreach (object item in Enum.GetValues(typeof(NumberOfSpeakers)))
            {
                numberOfSpeakersList.Add(new EnumValue((int)item, SpExec.WebDrive.Client.Properties.Resources.ResourceManager.GetString("TSNumberOfSpeakersOption"+item)));
            }
            frmAdvancedMessageBox.SetNumberOfSpeakers(numberOfSpeakersList);
            // When the settings are of another type, the dialog keeps whatever selection it had;
            // when the setting is absent, option 1 is preselected.
            if (ObjectFactory.GetInstance<WebDriveSettingsController>().Settings is DSAPPSETTINGS advancedDictationSetting)
            {
                int savedNumberOfSpeakers = advancedDictationSetting.APPSETTINGS.GetSettingValue("WebDrive_TSNumberOfSpeakers", 1);
                frmAdvancedMessageBox.SelectedNumberOfSpeakersOption = savedNumberOfSpeakers;
            }

        }

        public void SaveSelectedNumberOfSpeakers(string[] dictFiles, int selectedNumberOfSpeakersOption)
        {
            // A null array throws here; files for which no property object is returned are skipped
            // without notice, so the loop saves only the files it can open.
            foreach (var dictfile in dictFiles)
            {
                var dict = DictContWrapper.getDictationPropertyObject(dictfile);
                if (dict != null)
                {
                    // The cast does not check that the number matches a defined NumberOfSpeakers
                    // member; it is stored as given.
                    dict.NumberOfSpeakers = (NumberOfSpeakers)selectedNumberOfSpeakersOption;
                    dict.SaveDictationProperties();
                }
            }
        }
        #endregion

        #region Clear speech errors methods
        public void ClearSELiveLastDictationErrors(string[] dictFiles)
        {

            foreach (var dictfile in dictFiles)
            {
                var dict = DictContWrapper.getDictationPropertyObject(dictfile);
                if (dict != null)
                {
                    // Both the error code and its text are reset together and saved per file, so
                    // no file is left with one cleared and not the other.
                    dict.SELiveLastDictationErrorCode = 0;
                    dict.SELiveLastDictationErrorText = "";
                    dict.SaveDictationProperties();
                }
            }
        }
        #endregion

        #region Speech recognition methods

        public void FillVoiceRecognitionLanguages(FrmTaskDialog frmAdvancedMessageBox)
        {
            if (ObjectFactory.GetInstance<WebDriveSettingsController>().Settings is DSAPPSETTINGS advancedDictationSetting)

            {
                // Both setting values are semicolon-separated code lists, so "a;b" yields the two
                // codes "a" and "b".
                string[] supportedRecLangs = advancedDictationSetting.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", "").Split( new[]{';'});

                string[] preferredRecLangs = advancedDictationSetting.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", "").Split(new[] { ';' });
                SELiveVoiceRecognitionLanguageHelper languageResolver = new SELiveVoiceRecognitionLanguageHelper();
                var knownLanguages = languageResolver.KnownLanguages;

                List <Common.Interfaces.ISeparatorComboBoxItem> separatedLangList = new List<Common.Interfaces.ISeparatorComboBoxItem>();
                // Preferred languages are added first, so they head the list the dialog shows.
                foreach (var lang in languageResolver.CreateSortedLanguageRange(preferredRecLangs, knownLanguages))
                {
                    separatedLangList.Add(new VoiceRecognitionLanguageItem() { Key = lang.Key, DisplayedValue = lang.Value });
                }

                // Supported languages follow, leaving out any whose key StringHelper.compare
                // matches an entry already added from the preferred list.
                foreach (var lang in languageResolver.CreateSortedLanguageRange(supportedRecLangs, knownLanguages))
                {
                    if (!separatedLangList.Any(x => StringHelper.compare(x.Key, lang.Key, true)))
                    {
                        separatedLangList.Add(new VoiceRecognitionLanguageItem() { Key = lang.Key, DisplayedValue = lang.Value });
                    }
                }

                // The count of preferred codes read from settings goes along with the list, whose
                // preferred entries come first.
                frmAdvancedMessageBox.SetVoiceRecognitionLanguages(separatedLangList, preferredRecLangs.Length);
                
                //last used fromm WebDrive
                string selectedVoiceRecLang = advancedDictationSetting.APPSETTINGS.GetSettingValue("WebDrive_SelectedVoiceRecognitionLanguage", "alw-ASK");
                // Without a stored choice, "alw-ASK" is preselected.
                frmAdvancedMessageBox.SelectedVoiceRecLanguageOption = selectedVoiceRecLang;

            }
        }

        public void SaveSelectedVoiceRecognitionLanguage(string[] dictFiles, string selectedVoiceRecognitionLanguageCode)
        {
            foreach (var dictfile in dictFiles)
            {
                var dict = DictContWrapper.getDictationPropertyObject(dictfile);
                if (dict != null)
                {
                    // The code is stored as passed; its length is not checked here.
                    dict.SELiveSpeechRecLanguageCode6Char = selectedVoiceRecognitionLanguageCode;
                    dict.SaveDictationProperties();
                }
            }
        }
        #endregion
    }
}
