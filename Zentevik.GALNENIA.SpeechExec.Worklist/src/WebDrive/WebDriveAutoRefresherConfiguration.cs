/*
 * Supplies the WebDrive auto-refresh timer with a one-second tick, a refresh period in
 * milliseconds and whether a refresh may run now. The period comes from a registry override read
 * once per process, or else from the user setting. It is then doubled while the main form is
 * minimized or a player or correction window is open, unless the role is Transcriptionist with
 * SR_Dragon_SpeechLiveAutoQueueDictations off. Refresh is allowed only in the WebDriveActive
 * client state, with the main form on top or such a window open, and when the window-state rule
 * permits it.
 */
using SpExec.WebDrive.Client.Activation.ClientSettings;
using System;
using System.Linq;
using SpExec.WebDrive.Client.Activation.ClientState;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive
{
    public class WebDriveAutoRefresherConfiguration : IWebDriveAutoRefresherConfiguration
    {
        private const int OneSecondInMilliseconds = 1000;
        /// <summary>
        /// Static, so the registry is read once for all instances; it is set even when the read
        /// throws, so a failed read is not retried.
        /// </summary>
        private static bool _refreshPeriodFromRegistryAlreadyRead = false;
        /// <summary>
        /// The value -1 means there is no override; it stays -1 if the registry read throws, and
        /// the user setting is used instead.
        /// </summary>
        private static int _overridenRefreshPeriodFromRegistry = -1;
        public int TickInterval
        {
            get { return OneSecondInMilliseconds; }
        }

        private int GetStoredRefreshPeriod()
        {
            var settingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
            if (!_refreshPeriodFromRegistryAlreadyRead)
            {
                try
                {
                    _overridenRefreshPeriodFromRegistry = settingsController.GetSpeechDriveFolderRefreshIntervalSecondsFromRegistry();
                }
                catch
                {
                }
                _refreshPeriodFromRegistryAlreadyRead = true;
            }
            if (_overridenRefreshPeriodFromRegistry != -1)
            {
                // The registry value is in seconds and skips the 30-second floor applied to the
                // user setting.
                return _overridenRefreshPeriodFromRegistry * OneSecondInMilliseconds;
            }
            int seconds = 60;
            var userSettings = settingsController.Settings;
            if (userSettings != null)
            {
                // Missing settings keep 60 s; a stored value below 30 is raised to 30, e.g. 10
                // becomes 30, giving 30000 ms.
                seconds = userSettings.APPSETTINGS.GetSettingValue("WebDrive_AutoRefreshIntervalSeconds", 60);
                seconds = Math.Max(seconds, 30);
            }
            return seconds * OneSecondInMilliseconds;
        }

        private int OverrideRefreshPeriodByWindowState(int refreshPeriod)
        {
            // For example, 60000 ms becomes 120000 ms; a transcriptionist with the auto-queue flag
            // off keeps the base period, and IsRefreshEnabledByWindowState then blocks refresh
            // while minimized.
            if (WorklistMainClass.I.MainForm.WindowState == FormWindowState.Minimized || IsPlayerOrCorrectionWindowOpen)
            {
                if (ApplicationInfo.I.Role != Role.Transcriptionist ||
                    Worklist.Controllers.UserSettController.QuickAccess.SR_Dragon_SpeechLiveAutoQueueDictations)
                {
                    return refreshPeriod * 2;
                }
            }            
            return refreshPeriod;
        }

        public bool IsPlayerOrCorrectionWindowOpen
        {
            get
            {
                // This is true only for transcriptionists who enabled refresh while working and
                // have a recorder-player or correction window open; for other roles it is false.
                if (RoleInfo.IsTranscriptionist &&
                    ObjectFactory.GetInstance<WebDriveSettingsController>().IsRefreshWhileWorkingEnabled)
                {
                    if (Worklist.Forms.FormManager.I.CurrentlyOpenFormTypes.HasFlag(Worklist.Forms.OpenFormTypes.DigitalRecorderPlayer) ||
                        Worklist.Forms.FormManager.I.CurrentlyOpenFormTypes.HasFlag(Worklist.Forms.OpenFormTypes.CorrectionWindow))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public int RefreshPeriod
        {
            get
            {
                return OverrideRefreshPeriodByWindowState(GetStoredRefreshPeriod());
            }
        }

        public bool IsRefreshEnabledByClientState
        {
            get
            {
                // The aggregated client state must be WebDriveActive, and either the main form is
                // topmost or a player or correction window is open.
                return ((Worklist.Forms.FormManager.I.TopMostForm == WorklistMainClass.I.MainForm) || IsPlayerOrCorrectionWindowOpen) &&
                       ObjectFactory.GetInstance<ClientStateController>().ClientState == AggregatedClientState.WebDriveActive;
            }
        }

        private bool IsRefreshEnabledByWindowState
        {
            get
            {
                // This blocks refresh only for a minimized main form when the role is
                // Transcriptionist and SR_Dragon_SpeechLiveAutoQueueDictations is off.
                return WorklistMainClass.I.MainForm.WindowState != FormWindowState.Minimized ||
                       ApplicationInfo.I.Role != Role.Transcriptionist ||
                       Worklist.Controllers.UserSettController.QuickAccess.SR_Dragon_SpeechLiveAutoQueueDictations;
            }
        }

        public bool IsRefreshEnabled
        {
            get
            {
                // Both parts are evaluated again on every read, so window and client-state changes
                // take effect at the next timer tick.
                return IsRefreshEnabledByClientState && IsRefreshEnabledByWindowState;
            }
        }
    }
}
