using System;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;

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
                throw new NotImplementedException("W: general settings dialog");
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

        // Counter width and target folder of author profiles (W7), passwords (W11),
        // hotkeys (W9) and recognition (W16) come with those jobs.
        internal int getFileCounterWidthFromActiveAuthorProfile() { throw new NotImplementedException(); }
        /// <summary>The folder the author's profile sends his dictations to, "" when none.</summary>
        internal string getDestinationFolderFromAuthorProfile(string authorName)
        {
            var profile = getAuthorProfile(authorName);
            return profile != null ? profile.DestinationFolder ?? "" : "";
        }
        internal string getActivePasswordFromSettings(string authorName, bool isDPMDownload = false) { throw new NotImplementedException(); }
        internal object getAllHotkeyItems() { throw new NotImplementedException(); }
        internal object getDragonCommandBindings() { throw new NotImplementedException(); }
        internal bool UpdateAndReturnSrLicenseState() { throw new NotImplementedException(); }
    }
}
