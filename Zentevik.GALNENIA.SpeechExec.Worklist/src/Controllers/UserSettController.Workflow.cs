using System;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal partial class UserSettController
    {
        /// <summary>
        /// Counts up the number that names the next new dictation.
        /// </summary>
        internal void increaseFileCounter()
        {
            setIntItemValue(SettingIDs.NewDict_FileCounterValue, getIntItem(SettingIDs.NewDict_FileCounterValue).IntValue + 1);
        }

        /// <summary>
        /// Gives back the number of a new dictation that was not kept.
        /// </summary>
        internal void decreaseFileCounter()
        {
            setIntItemValue(SettingIDs.NewDict_FileCounterValue, getIntItem(SettingIDs.NewDict_FileCounterValue).IntValue - 1);
        }

        /// <summary>Raised when the general settings dialog closes.</summary>
        internal event Action GeneralSettingsDialogInProgressPassedAway;

        internal bool IsGeneralSettingsDialogInProgress { get; private set; }

        /// <summary>Whether the priority counts as urgent.</summary>
        internal bool IsPriorityUrgent(int priority)
        {
            return DictContWrapper.isUrgent(priority);
        }

        /// <summary>
        /// Opens the general settings dialog on the page; while it is open the flag is set, and
        /// closing it raises <see cref="GeneralSettingsDialogInProgressPassedAway"/>.
        /// </summary>
        internal void showGeneralSettingsDialog(enGeneralSettingsNode node = enGeneralSettingsNode.Default)
        {
            IsGeneralSettingsDialogInProgress = true;
            try
            {
                using (var frm = new Forms.FrmGeneralSettings(node))
                {
                    frm.ShowDialog(Forms.FormManager.I.TopMostForm);
                }
            }
            finally
            {
                IsGeneralSettingsDialogInProgress = false;
                GeneralSettingsDialogInProgressPassedAway?.Invoke();
            }
        }

        internal string getFileNamePrefixFromActiveAuthorProfile()
        {
            var profile = getAuthorProfile(getStringItem(SettingIDs.Rules_ActiveAuthorProfileName).Value);
            return profile != null ? profile.FileNamePrefix ?? "" : "";
        }

        /// <summary>The counter width of the active author profile (0 without a profile: no padding).</summary>
        internal int getFileCounterWidthFromActiveAuthorProfile()
        {
            var profile = getAuthorProfile(getStringItem(SettingIDs.Rules_ActiveAuthorProfileName).Value);
            return profile != null ? profile.FileCounterWidth : 0;
        }

        /// <summary>The folder the author's profile sends finished dictations to, or "".</summary>
        internal string getDestinationFolderFromAuthorProfile(string authorName)
        {
            var profile = getAuthorProfile(authorName);
            return profile != null ? profile.DestinationFolder ?? "" : "";
        }

        /// <summary>
        /// The password that encrypts the author's dictations without asking: none while the
        /// settings want it asked each time; else the author profile's password when profile
        /// passwords are on and the profile has one, else the master password when that is on.
        /// </summary>
        internal string getActivePasswordFromSettings(string authorName, bool isDPMDownload = false)
        {
            Trace.LogEnter("UserSettController", "getActivePasswordFromSettings", "{0}, {1}", authorName, isDPMDownload);
            if (QuickAccess.Encr_AlwaysAskPwd)
            {
                return "";
            }
            var profile = QuickAccess.Encr_UseAuthorProfilePwd ? getAuthorProfile(authorName) : null;
            if (profile != null && !string.IsNullOrEmpty(profile.Password))
            {
                return profile.Password;
            }
            return QuickAccess.Encr_UseMasterPwd ? QuickAccess.Encr_MasterPassword : "";
        }

        /// <summary>
        /// Reads whether the recognition licence is held - it comes with a web licence (a logon
        /// to SpeechLive or to a speech profile) - and keeps it for the settings that depend on
        /// it, and gives it; without it, a running offline queue is stopped.
        /// </summary>
        internal bool UpdateAndReturnSrLicenseState()
        {
            Trace.LogEnter("UserSettController", "UpdateAndReturnSrLicenseState");
            SpeechExecLicenseType licenseType = Licensing.LicenseChecker.I.LicenseType;
            QuickAccess.IsSrLicenseAvailable = licenseType == SpeechExecLicenseType.SpeechLive || licenseType == SpeechExecLicenseType.SpeechProfile;
            if (!QuickAccess.IsSrLicenseAvailable)
            {
                SRController.I.SRLicenseRevoked();
            }
            return QuickAccess.IsSrLicenseAvailable;
        }

        /// <summary>
        /// The user's hotkeys: no setting holds any (no settings page defines them), so none.
        /// </summary>
        internal object getAllHotkeyItems() => new object[0];

        /// <summary>
        /// The recogniser's command bindings: no setting holds any, so none.
        /// </summary>
        internal object getDragonCommandBindings() => new object[0];
    }
}
