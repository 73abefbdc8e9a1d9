using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Forms;
using SpExec.Core.UI.Wpf.Windows;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Common.UserSettings;
using SpExec.Core.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Properties;
using SpeechExec.Core.UI.WinForms.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    public class ProxySettingsHelper
    {
        /// <summary>
        /// Show proxy settings dialog, opened from the licensing wizard
        /// </summary>
        /// <param name="parentWindow">The parent window for the proxy settings dialog</param>
        /// <param name="selectFirstEnabledText">Defines if the first empty enabled textbox, or the entire text will be selected</param>
        /// <returns><see cref="ProxySettings"/> from the ProxySettings form, or the stored settings if the dialog was cancelled</returns>
        internal static ProxySettings ShowProxySettingsDialogFromLicensingWizard(WndBase parentWindow, bool selectFirstEnabledText)
        {
            // Shows the proxy dialog centered on the licensing wizard window.
            Trace.LogEnterC("", "", "ShowProxySettingsDialogFromLicensingWizard");
            using (var frmProxySettings = new FrmProxySettings())
            {
                frmProxySettings.StartPosition = FormStartPosition.CenterParent;
                frmProxySettings.Icon = AppSpecificResources.AppIcon;
                // The stored settings prefill the dialog and are returned unchanged if the user
                // cancels.
                ProxySettings proxySettings = UserSettController.QuickAccess.WL_Proxy_Settings;
                frmProxySettings.SetProxySettings(proxySettings);
                frmProxySettings.SelectFirstEnabledText = selectFirstEnabledText;
                var result = frmProxySettings.ShowDialog(parentWindow);
                // Settings are written back only on OK. Any other result leaves the stored value
                // as it was.
                if (result == DialogResult.OK)
                {
                    proxySettings = frmProxySettings.GetProxySettings();
                    UserSettController.QuickAccess.WL_Proxy_Settings = proxySettings;
                }
                return proxySettings;
            }
        }
    }
}
