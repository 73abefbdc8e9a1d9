/*
 * Exposes the per-user settings as typed properties, so callers never handle setting IDs or item
 * types themselves. Almost every member reads from the UserSettController.I singleton again on
 * each access or writes straight to it. Apart from the two license flags kept in fields, nothing
 * here is cached. Some properties combine the stored value with the current RoleInfo role, the
 * application level, the command line or those license flags, and a few ignore the store and
 * return a fixed value. The folder-path members at the end choose between local folders from the
 * store and web drive folders from WebDriveSettingsController, and fall back to the local path
 * when the web drive lookup throws.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Scheduling;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.Shared;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Environment = System.Environment;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary>
	/// The constructor is internal, so only this assembly creates instances. Every instance reads
	/// the same shared store, so two instances answer alike except for their own license flags.
	/// </summary>
	public sealed class UserSettingQuickAccessClass
	{
		/// <summary>
		/// Process-local license flags that are never written to the store. They start true and
		/// stay true until IsSrLicenseAvailable or IsDrLicenseAvailable is assigned. Both feed the
		/// compatibility check in SR_UseDragonRecognition, and the first one also gates
		/// SR_CollectAdaptationEnabled.
		/// </summary>
		bool _isSrLicenseAvailable = true;
		bool _isDrLicenseAvailable = true;

		/// <summary>
		/// Only traces entry and loads nothing. Because every property reads the store at call
		/// time, values changed after construction are seen on the next read without rebuilding
		/// this object.
		/// </summary>
		internal UserSettingQuickAccessClass()
		{
            Trace.LogEnter(nameof(UserSettingQuickAccessClass), nameof(UserSettingQuickAccessClass));
		}
		
		internal int List_PollingInterval
		{
			// Returns the raw stored integer with no unit conversion, clamping or range check.
			// Most getters below follow the same pattern: fetch the item by its SettingIDs entry
			// and return its typed value.
			get { return UserSettController.I.getIntItem(SettingIDs.List_PollingInterval).IntValue; }
		}

		internal bool List_PollingEnabled
		{
			// Read on every access, so a change made through the settings store takes effect at
			// the next read without notifying this class.
			get { return UserSettController.I.getBoolItem(SettingIDs.List_PollingEnabled).BoolValue; }
		}
		
		internal int List_DictationInfoTooltipDisplaySeconds
		{
			// The stored number of seconds is passed through unchanged.
			// List_DictationInfoTooltipEnabled below derives its on/off state from this value.
			get { return UserSettController.I.getIntItem(SettingIDs.List_DictationInfoTooltipDisplaySeconds).IntValue; }
		}

		internal bool List_DictationInfoTooltipEnabled
		{
			// Enabled is derived from the duration rather than from a separate flag. A stored 5
			// gives true, while 0 gives false, and so does any negative value, so setting the
			// duration to zero is how the tooltip is switched off.
			get { return List_DictationInfoTooltipDisplaySeconds > 0; }
		}

		internal bool List_PollingWindowsNetworkFoldersEnabled
		{
			// Plain flag read; it is not combined with List_PollingEnabled here, so callers that
			// need both must check both.
			get { return UserSettController.I.getBoolItem(SettingIDs.List_PollingWindowsNetworkFoldersEnabled).BoolValue; }
		}

		internal bool AutoConv_AtOpenAutoConvEnabled
		{
			// Each automatic conversion point (at open, at finish, after device download) has its
			// own flag and its own audio format item, and they are read independently.
			get { return UserSettController.I.getBoolItem(SettingIDs.AutoConv_AtOpenAutoConvEnabled).BoolValue; }
		}
		
		internal WAVEFORMATEX AutoConv_AtOpenWAVAudioFormatBinary
		{
			// Returns only the WAVEFORMATEX structure held by the audio item, not the item itself.
			// NewDict_WAVAudioFormatBinary further down returns the whole item instead.
			get { return UserSettController.I.getAudioItem(SettingIDs.AutoConv_AtOpenWAVAudioFormatBinary).WaveFormatEX; }
		}
		
		internal bool AutoConv_AtFinishAutoConvEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.AutoConv_AtFinishAutoConvEnabled).BoolValue; }
		}

		internal WAVEFORMATEX AutoConv_AtFinishWAVAudioFormatBinary
		{
			get { return UserSettController.I.getAudioItem(SettingIDs.AutoConv_AtFinishWAVAudioFormatBinary).WaveFormatEX; }
		}
		
		internal bool AutoConv_AtDPMDownloadAutoConvEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.AutoConv_AtDPMDownloadAutoConvEnabled).BoolValue; }
		}
		
		internal WAVEFORMATEX AutoConv_AtDPMDownloadWAVAudioFormatBinary
		{
			get { return UserSettController.I.getAudioItem(SettingIDs.AutoConv_AtDPMDownloadWAVAudioFormatBinary).WaveFormatEX; }
		}
		
		internal bool Dict_ModeDSS
		{
			// Dict_ModeDSS and Dict_ModeDSSPro are separate stored flags. Nothing in this class
			// makes them mutually exclusive or derives one from the other.
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_ModeDSS).BoolValue; }
		}
		
		internal bool Dict_ModeDSSPro
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_ModeDSSPro).BoolValue; }
		}

		internal bool Dict_AutoStartNextDictation
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_AutoStartNextDictation).BoolValue; }
		}

		internal bool Dict_StartNextTransWhenFinishedPrevious
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_StartNextTransWhenFinishedPrevious).BoolValue; }
		}

		internal bool Dict_RemoveSuccessfulDeliveriesFromFinish
		{
			get 
			{ 
				// For any role other than author the answer is false without reading the store. A
				// true value stored earlier therefore has no effect while RoleInfo.IsAuthor is
				// false, and the same gate recurs in several properties below.
				if (!RoleInfo.IsAuthor)
					return false;
				return UserSettController.I.getBoolItem(SettingIDs.Dict_RemoveSuccessfulDeliveriesFromFinish).BoolValue; 
			}
		}
		
		internal bool Dict_BackupWhenDictFinished
		{
			// Plain stored flag. Unlike the removal option above, it is not restricted by role.
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_BackupWhenDictFinished).BoolValue; }
		}

		internal bool Notif_NotificationEnabled
		{
			// The store keeps the negative flag Notif_NotificationDisabled, and this property
			// inverts it. A stored false therefore means notifications are on, and an item that
			// was never changed reads as enabled only if its default is false.
			get { return UserSettController.I.getBoolItem(SettingIDs.Notif_NotificationDisabled).BoolValue == false; }
		}

		internal bool Notif_ForAllDictations
		{ 
			// Notif_ForAllDictations and Notif_ForUrgentDictationsOnly are two independent items.
			// Which one wins when both are true is left to the caller.
			get { return UserSettController.I.getBoolItem(SettingIDs.Notif_ForAllDictations).BoolValue; }
		}

		internal bool Notif_ForUrgentDictationsOnly
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Notif_ForUrgentDictationsOnly).BoolValue; }
		}

		internal bool Notif_ReminderEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Notif_ReminderEnabled).BoolValue; }
		}

		internal bool WL_AutoSendEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_AutoSendEnabled).BoolValue; }
		}
		
		internal int WL_AutoSendMinutes
		{
			get
            {
                // The number of minutes is returned as stored; it is not converted to milliseconds
                // or a TimeSpan here.
                return UserSettController.I.getIntItem(SettingIDs.WL_AutoSendMinutes).IntValue;
            }
		}

		internal bool WL_AutoResolveFilenameConflicts
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_AutoResolveFilenameConflicts).BoolValue; }
		}
		
		internal bool WL_StartupUseAutoStartup
		{
			// WL_StartupUseAutoStartup, WL_StartupDelayAutoStartup and WL_StartupDelaySeconds are
			// separate items. The delay in seconds is returned even when the delay flag is false.
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_StartupUseAutoStartup).BoolValue; }
		}

		internal bool WL_StartupDelayAutoStartup
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_StartupDelayAutoStartup).BoolValue; }
		}
		
		internal int WL_StartupDelaySeconds
		{
			get { return UserSettController.I.getIntItem(SettingIDs.WL_StartupDelaySeconds).IntValue; }
		}

		internal bool WL_StartupAutomaticallyCreateNewDictation
		{
			get
			{
				// Same author-only gate as Dict_RemoveSuccessfulDeliveriesFromFinish: for other
				// roles a new dictation is never reported as automatic at startup.
				if (!RoleInfo.IsAuthor)
				    return false;
                return UserSettController.I.getBoolItem(SettingIDs.WL_StartupAutomaticallyCreateNewDictation).BoolValue;
			}
		}

		internal bool WL_StartupNewUserWizard
		{ 
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_StartupNewUserWizard).BoolValue; }
			// One of the few writable members. The setter goes through setBoolItemValue and does
			// not call save() itself, unlike DisplayM4aRecordingNotSupportedWarning further down.
			set { UserSettController.I.setBoolItemValue(SettingIDs.WL_StartupNewUserWizard, value); }
		}

	    internal bool WL_StartupHiddenMode
	    {
	        get
	        {
                // Either source turns hidden mode on. A hidden mode forced from the command line
                // applies even when the stored setting is false, and the stored setting cannot
                // switch it off.
                return WorklistMainClass.CommandLineInfo.ForcedHiddenMode || UserSettController.I.getBoolItem(SettingIDs.WL_StartupHiddenMode).BoolValue;
	        }
	    }

		internal bool WL_DeleteToRecycleBin
		{
			// Read on each call, so a delete operation that checks it picks up a change made in
			// the same session.
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_DeleteToRecycleBin).BoolValue; }
		}
		
		internal bool WL_AllowToDeleteDictOrFolderManually
		{
			get 
            {
                // Picks the author or the typist variant of the permission from the current role.
                // The same caller gets a different answer after a role switch even though no
                // setting changed.
                return RoleInfo.IsAuthor ? UserSettController.I.getBoolItem(SettingIDs.WL_AllowAuthorToDeleteDictManually).BoolValue : UserSettController.I.getBoolItem(SettingIDs.WL_AllowTypistToDeleteDictManually).BoolValue;
            }
		}

		internal bool WL_AllowToRenameDictManually
		{
			get 
            { 
                // Same role-based choice as the delete permission above, between the author and
                // typist rename items.
                return RoleInfo.IsAuthor ? UserSettController.I.getBoolItem(SettingIDs.WL_AllowAuthorToRenameDictManually).BoolValue : UserSettController.I.getBoolItem(SettingIDs.WL_AllowTypistToRenameDictManually).BoolValue;
            }
		}

		internal bool WL_AllowToDeleteDictManuallyAll
		{
			// The "all" and "only own" delete flags are read independently. No precedence between
			// them is applied here.
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_AllowToDeleteDictManuallyAll).BoolValue; }
		}

		internal bool WL_AllowToDeleteDictManuallyOnlyOwn
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_AllowToDeleteDictManuallyOnlyOwn).BoolValue; }
		}

		internal bool WL_AllowToModifyAllDict
		{
            get
            {
                // Fixed value, not read from the store. This property and the next four ignore
                // stored settings entirely, so changing a related setting has no effect on what
                // they return.
                return true;
            }
		}

		internal bool WL_ProhibitToModifySoundFile
		{
		    get
		    {
		        return false;
		    }
		}

		internal bool WL_ProhibitToModifyAllFile
		{
		    get
		    {
		        return false;
		    }
		}

		internal bool WL_AllowToModifyOwnSoundFile
		{
		    get
		    {
		        return true;
		    }
		}

		internal bool WL_AllowToModifyAllOwnFile
		{
		    get
		    {
		        return true;
		    }
		}

		internal bool WL_AutomaticallyResetDictationPositionsWhenChangingDictationState
		{
			// Plain stored flag. The reset itself happens wherever dictation states are changed,
			// not here.
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_AutomaticallyResetDictationPositionsWhenChangingDictationState).BoolValue; }		
		}

		internal bool Dict_AuthorNotifReceivedMoveToArchiveFromSentItems
		{
			// Three separate flags describe the reaction to the same author notification. Each is
			// read on its own, and nothing here forces exactly one of them to be true.
			get{return UserSettController.I.getBoolItem(SettingIDs.Dict_AuthorNotifReceivedMoveToArchiveFromSentItems).BoolValue;}
		}
		internal bool Dict_AuthorNotifReceivedNoAction
		{
			get{return UserSettController.I.getBoolItem(SettingIDs.Dict_AuthorNotifReceivedNoAction).BoolValue;}
		}
		internal bool Dict_AuthorNotifReceivedDeleteFromSentItems
		{
			get {return UserSettController.I.getBoolItem(SettingIDs.Dict_AuthorNotifReceivedDeleteFromSentItems).BoolValue;}		
		}

		internal bool WL_PurgingEnabled
		{
			// WL_PurgingEnabled, WL_PurgeManuallyEnabled, WL_PurgeByCommonSetts,
			// WL_PurgeByIndiSetts and WL_PurgingAllFoldersEnable are independent flags. How they
			// combine is decided by the purge logic that reads them.
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgingEnabled).BoolValue; }
		}
		
		internal bool WL_PurgeManuallyEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgeManuallyEnabled).BoolValue; }
		}
		
		internal bool WL_PurgeByCommonSetts
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgeByCommonSetts).BoolValue; }
		}
		
		internal bool WL_PurgeByIndiSetts
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgeByIndiSetts).BoolValue; }
		}
		
		internal bool WL_PurgingAllFoldersEnable
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgingAllFoldersEnable).BoolValue; }
		}

		internal int WL_PurgingDays
		{
			// The day counts for general, archive and backup purging are returned as stored
			// integers. No minimum, zero check or conversion to a date is applied here.
			get { return UserSettController.I.getIntItem(SettingIDs.WL_PurgingDays).IntValue; }
		}

		internal bool WL_DoNotPurgeAttachedDocuments
		{
			// Each purge area has its own keep-documents flag, and they are not linked.
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_DoNotPurgeAttachedDocuments).BoolValue; }
		}

		internal bool WL_PurgeArchiveFolder
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgeArchiveFolder).BoolValue; }
		}
		
		internal int WL_PurgeArchiveDays
		{
			get { return UserSettController.I.getIntItem(SettingIDs.WL_PurgeArchiveDays).IntValue; }
		}
		
		internal bool WL_PurgeArchiveKeepDocs
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgeArchiveKeepDocs).BoolValue; }
		}
		
		internal bool WL_PurgeBackupFolder
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgeBackupFolder).BoolValue; }
		}
		
		internal int WL_PurgeBackupDays
		{
			get { return UserSettController.I.getIntItem(SettingIDs.WL_PurgeBackupDays).IntValue; }
		}
		
		internal bool WL_PurgeBackupKeepDocs
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_PurgeBackupKeepDocs).BoolValue; }
		}

		internal bool Dict_RenameNewDictFilenameUsingDictProps
		{
			// True only when the flag is set and the property-ID list is not the empty string.
			// With the flag on but no IDs chosen, the result is false, so renaming is never
			// reported as enabled with zero properties to build a name from.
			get { return (UserSettController.I.getBoolItem(SettingIDs.Dict_RenameNewDictFilenameUsingDictProps).BoolValue && ("" != this.Dict_RenameNewDictFilenameDictPropIDs)); }
		}
		
		internal string Dict_RenameNewDictFilenameDictPropIDs
		{
			// Raw stored string of property IDs. Unlike Dict_AutoReusePreviousDictPropIDs it is
			// not split here, so callers receive the unparsed text.
			get { return UserSettController.I.getStringItem(SettingIDs.Dict_RenameNewDictFilenameDictPropIDs).Value; }
		}
		
		internal string Dict_RenameNewDictFilenameSeparator
		{
			get { return UserSettController.I.getStringItem(SettingIDs.Dict_RenameNewDictFilenameSeparator).Value; }
		}

		internal bool Encr_UseDssProEncryptionWhenRecordingNewDss
		{
			get 			
			{ 
				// Author-only, like the other encryption options below, except the password-source
				// flags, which are read for every role.
				if (!RoleInfo.IsAuthor)
					return false;
				return UserSettController.I.getBoolItem(SettingIDs.Encr_UseDssProEncryptionWhenRecordingNewDss).BoolValue; 
			}
		}

		internal bool Encr_EncryptAllSuspendedFinishedAuth
		{
			get 
			{ 
				if (!RoleInfo.IsAuthor)
					return false;
				return UserSettController.I.getBoolItem(SettingIDs.Encr_EncryptAllSuspendedFinishedAuth).BoolValue; 
			}
		}

		/// <summary>
		/// The store is read only after two checks pass: the role must be author and the
		/// application type must be Live. Any other type returns false even if the stored flag is
		/// true.
		/// </summary>
		internal bool Encr_EncryptSentByMailFtpAuth
		{
			get 			
			{ 
				if (!RoleInfo.IsAuthor)
					return false;
				if (WorklistMainClass.AppType != WorklistAppType.Live)
					return false;			
				return UserSettController.I.getBoolItem(SettingIDs.Encr_EncryptSentByMailFtpAuth).BoolValue; 
			}
		}

		internal string Encr_MasterPassword
		{
			get { return UserSettController.I.getStringItem(SettingIDs.Encr_MasterPassword).Value; }
		}

		internal bool Encr_UseAuthorProfilePwd
		{
			// Encr_UseAuthorProfilePwd, Encr_UseMasterPwd and Encr_AlwaysAskPwd are independent
			// items, and nothing here picks one of them.
			get { return UserSettController.I.getBoolItem(SettingIDs.Encr_UseAuthorProfilePwd).BoolValue; }
		}
		
		internal bool Encr_UseMasterPwd
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Encr_UseMasterPwd).BoolValue; }
		}

		internal bool Encr_AlwaysAskPwd
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Encr_AlwaysAskPwd).BoolValue; }
		}

		internal bool Dict_ArchiveWhenFinishedTrans
		{
			// Dict_ArchiveWhenFinishedTrans and Dict_DeleteWhenFinishedTrans are separate flags
			// read without any precedence rule.
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_ArchiveWhenFinishedTrans).BoolValue; }
		}
		
		internal bool Dict_MoveSuspTransToTransSuspFolderTrans
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_MoveSuspTransToTransSuspFolderTrans).BoolValue; }
		}
		
		internal bool Dict_MoveSuspDictToDictSuspFolder
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_MoveSuspDictToDictSuspFolder).BoolValue; }
		}
		
		internal bool Dict_DeleteWhenFinishedTrans
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_DeleteWhenFinishedTrans).BoolValue; }
		}
		
		internal bool Dict_FinishTransOnlyAtTheEnd
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_FinishTransOnlyAtTheEnd).BoolValue; }
		}
		
		internal bool Dict_AutomaticallyOpenLinkedDocument
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_AutomaticallyOpenLinkedDocument).BoolValue; }
		}

		internal bool Dict_UseWindowsUserName
		{
			// Dict_UseWindowsUserName and Dict_UseCustomUserName are independent. Only the custom
			// flag is consulted by Rules_ActiveAuthorProfileName below.
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_UseWindowsUserName).BoolValue; }
		}

		internal bool Dict_UseCustomUserName
		{ 
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_UseCustomUserName).BoolValue; }
		}

		internal string Dict_DictPropsOrder
		{
			// The order and hidden lists of dictation properties are returned as raw stored
			// strings, with no parsing in this class.
			get { return UserSettController.I.getStringItem(SettingIDs.Dict_DictPropsOrder).Value; }
		}
		
        internal string Dict_HiddenDictPropIDs
        {
            get { return UserSettController.I.getStringItem(SettingIDs.Dict_HiddenDictPropIDs).Value; }
        }

		internal bool WL_DictationListColumnEditPropertiesEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_DictationListColumnEditPropertiesEnabled).BoolValue; }
        }
		
        internal string WL_DictationListColumnsOrder
        {
            // The dictation list column order and hidden-column lists are writable, so the list
            // view can store the layout back as a string. The setters do not call save()
            // themselves.
            get { return UserSettController.I.getStringItem(SettingIDs.WL_DictationListColumnsOrder).Value; }
            set { UserSettController.I.setStringItemValue(SettingIDs.WL_DictationListColumnsOrder, value); }
		}
		
        internal string WL_HiddenDictationListColumnIDs
		{
            get { return UserSettController.I.getStringItem(SettingIDs.WL_HiddenDictationListColumnIDs).Value; }
            set { UserSettController.I.setStringItemValue(SettingIDs.WL_HiddenDictationListColumnIDs, value); }
		}

		internal bool Dict_AutoReusePreviousDictPropAtNewDict
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_AutoReusePreviousDictPropAtNewDict).BoolValue; }
		}
		
        internal string[] Dict_AutoReusePreviousDictPropIDs
        {
            get
            {
                // The stored value is a comma-separated list. An empty string yields an empty
                // array rather than a one-element array holding "". For example, "Author,Topic"
                // yields ["Author","Topic"]. Entries are not trimmed, so "Author, Topic" keeps a
                // leading space in " Topic", and an empty entry between two adjacent commas is
                // kept.
                string IDs = UserSettController.I.getStringItem(SettingIDs.Dict_AutoReusePreviousDictPropIDs).Value;
                return IDs == "" ? new string[] { } : IDs.Split(new char[] { ',' });
            }
		}
		
        internal bool Rules_CreateFinishSubfolderByDictPropertyEnabled
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.Rules_CreateFinishSubfolderByDictPropertyEnabled).BoolValue; }
		}
		
        internal string[] Rules_CreateFinishSubfolderByDictPropertyIDs
        {
            get
            {
                // Same comma-splitting rule as Dict_AutoReusePreviousDictPropIDs, including the
                // empty-string case and untrimmed entries.
                string IDs = UserSettController.I.getStringItem(SettingIDs.Rules_CreateFinishSubfolderByDictPropertyIDs).Value;
                return IDs == "" ? new string[] { } : IDs.Split(new char[] { ',' });
            }
		}
		
		internal AudioSettingItem NewDict_WAVAudioFormatBinary
		{
			// Returns the whole AudioSettingItem rather than only its WAVEFORMATEX, which is what
			// the automatic conversion properties above return.
			get { return UserSettController.I.getAudioItem(SettingIDs.NewDict_WAVAudioFormatBinary); }
		}
		
        internal string User_DisplayedName
        {
            // For authors the displayed name is the active author profile name, and
            // User_DisplayedName is not read. Only other roles get the stored User_DisplayedName.
            get { return RoleInfo.IsAuthor ? UserSettController.I.getStringItem(SettingIDs.Rules_ActiveAuthorProfileName).Value : UserSettController.I.getStringItem(SettingIDs.User_DisplayedName).Value; }
		}
		
        internal string Rules_ActiveAuthorProfileName
        {
            get
            {
                // Authors get the stored profile name directly, regardless of the custom-name flag
                // or the environment user name.
                if (RoleInfo.IsAuthor)
                    return UserSettController.I.getStringItem(SettingIDs.Rules_ActiveAuthorProfileName).Value;

                // Example for another role: with Dict_UseCustomUserName true and
                // User_DisplayedName "Typist 2", the result is "Typist 2". With the flag false, or
                // with an empty name, it falls back to SpeechExecEnvironment.I.UserName. The flag
                // is read through UserSettController.QuickAccess rather than this.
                if (UserSettController.QuickAccess.Dict_UseCustomUserName && User_DisplayedName != "")
                    return User_DisplayedName;
                return SpeechExecEnvironment.I.UserName;
            }
		}

		internal bool WL_ShowAppWhenDPMConnected
		{
			// The three show-application flags are independent and are read at the moment each
			// event happens.
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_ShowAppWhenDPMConnected).BoolValue; }
		}

		internal bool WL_ShowAppWhenFinishingOrSuspendingTranscription
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_ShowAppWhenFinishingOrSuspendingTranscription).BoolValue; }
		}

		internal bool WL_ShowAppWhenFinishingOrSuspendingRecording
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_ShowAppWhenFinishingOrSuspendingRecording).BoolValue; }
		}

		internal bool WL_DragDropDictOutsideWithMetadata
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_DragDropDictOutsideWithMetadata).BoolValue; }
		}

		internal bool WL_DragDropDictOutsideEnforceStateChange
		{
			get 
			{ 
				// Applies only to roles other than author. For authors this is false without the
				// store being read.
				return !RoleInfo.IsAuthor && UserSettController.I.getBoolItem(SettingIDs.WL_DragDropDictFromOutsideEnforceStateChange).BoolValue; 
			}
		}

		internal bool WL_CloseAppWhenClickingX
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_CloseAppWhenClickingX).BoolValue; }
		}

		internal bool WL_UseSoftwareRendererForWPF
		{
			// Plain stored flag. This property does not apply any rendering mode itself.
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_UseSoftwareRendererForWPF).BoolValue; }
		}

		internal int WL_LanguageSettings
		{
			// Returned as a plain integer; any mapping to a language is done by callers.
			get { return UserSettController.I.getIntItem(SettingIDs.WL_LanguageSettings).IntValue; }
		}

		internal bool WL_DoNotShowRecoveryLicenseInfoAgain
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_DoNotShowRecoveryLicenseInfoAgain).BoolValue; }
			// Writable so the flag can be changed from code. The setter goes through
			// setBoolItemValue without an explicit save().
			set { UserSettController.I.setBoolItemValue(SettingIDs.WL_DoNotShowRecoveryLicenseInfoAgain, value); }
		}

		internal bool WL_ToolbarDisplayToolbarItemText
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.WL_ToolbarDisplayToolbarItemText).BoolValue; }
		}

		internal string WL_LogonType
		{
			// Each logon member picks between a Pro and a Standard setting ID from
			// ApplicationInfo.I.Level on every get and every set. Both sets of values are
			// therefore kept side by side in the store, and a change of level switches which one
			// is read and written.
			get { return UserSettController.I.getStringItem(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LogonType : SettingIDs.WL_Standard_LogonType).Value; }
			set { UserSettController.I.setStringItemValue(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LogonType : SettingIDs.WL_Standard_LogonType, value); }
		}

		internal string WL_LogonUserName
		{
			get { return UserSettController.I.getStringItem(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LogonUserName : SettingIDs.WL_Standard_LogonUserName).Value; }
			set { UserSettController.I.setStringItemValue(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LogonUserName : SettingIDs.WL_Standard_LogonUserName, value); }
		}

		internal string WL_LogonPassword
		{
			get { return UserSettController.I.getStringItem(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LogonPassword : SettingIDs.WL_Standard_LogonPassword).Value; }
			set { UserSettController.I.setStringItemValue(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LogonPassword : SettingIDs.WL_Standard_LogonPassword, value); }
		}

		internal string WL_ProductKey
		{
			get { return UserSettController.I.getStringItem(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_ProductKey : SettingIDs.WL_Standard_ProductKey).Value; }
			set { UserSettController.I.setStringItemValue(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_ProductKey : SettingIDs.WL_Standard_ProductKey, value); }
		}

		internal string WL_LastSpeechLiveLogonDate
		{
			// The last logon dates are kept as strings and neither parsed nor formatted here. The
			// caller decides their format on both sides.
			get { return UserSettController.I.getStringItem(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LastSpeechLiveLogonDate : SettingIDs.WL_Standard_LastSpeechLiveLogonDate).Value; }
			set { UserSettController.I.setStringItemValue(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LastSpeechLiveLogonDate : SettingIDs.WL_Standard_LastSpeechLiveLogonDate, value); }
		}

		internal string WL_LastSpeechProfileLogonDate
		{
			get { return UserSettController.I.getStringItem(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LastSpeechProfileLogonDate : SettingIDs.WL_Standard_LastSpeechProfileLogonDate).Value; }
			set { UserSettController.I.setStringItemValue(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_LastSpeechProfileLogonDate : SettingIDs.WL_Standard_LastSpeechProfileLogonDate, value); }
		}

		internal bool WL_AutoLogon
		{
			// Same level-based choice of setting ID as the other logon members, applied to a
			// boolean item.
			get { return UserSettController.I.getBoolItem(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_AutoLogon : SettingIDs.WL_Standard_AutoLogon).BoolValue; }
			set { UserSettController.I.setBoolItemValue(ApplicationInfo.I.Level == ApplicationLevel.SpeechLive ? SettingIDs.WL_Pro_AutoLogon : SettingIDs.WL_Standard_AutoLogon, value); }
		}

        internal ProxySettings WL_Proxy_Settings
        {
            get
            {
                // Builds a fresh ProxySettings on every read. Changing the returned object writes
                // nothing back; it has to be assigned to this property to be stored.
                var proxySettings = new ProxySettings(WL_Proxy_Auth_Username, WL_Proxy_Auth_Password);
                // The stored int is cast to ProxyMode without checking that it names a defined
                // member. The setter stores the enum's numeric value, which keeps the round trip
                // consistent.
                proxySettings.ProxyMode = (ProxyMode)WL_Proxy_Mode;
                proxySettings.ProxyServerAddress = WL_Proxy_Address;
                proxySettings.ProxyServerPort = WL_Proxy_Port;
                proxySettings.UseCustomProxyAuthentication = WL_Proxy_Auth_UseCustomProxyAuthentication;
                return proxySettings;
            }
            set
            {
                // Writes six separate items one after another. Credentials are stored in the form
                // returned by GetCustomAuthenticationUserNameEncrypted and
                // GetCustomAuthenticationPasswordEncrypted. The getter passes those stored strings
                // straight into the ProxySettings constructor, so both sides rely on that same
                // form.
                WL_Proxy_Mode = (int)value.ProxyMode;
                WL_Proxy_Address = value.ProxyServerAddress;
                WL_Proxy_Port = value.ProxyServerPort;
                WL_Proxy_Auth_UseCustomProxyAuthentication = value.UseCustomProxyAuthentication;
                WL_Proxy_Auth_Username = value.GetCustomAuthenticationUserNameEncrypted();
                WL_Proxy_Auth_Password = value.GetCustomAuthenticationPasswordEncrypted();                
            }
        }

        internal int WL_Proxy_Mode
        {
            // The individual proxy items are also reachable on their own. Writing one of them
            // directly changes what WL_Proxy_Settings returns on its next read.
            get { return UserSettController.I.getIntItem(SettingIDs.WL_Proxy_Mode).IntValue; }
            set { UserSettController.I.setIntItemValue(SettingIDs.WL_Proxy_Mode, value); }
        }

        internal string WL_Proxy_Address
        {
            get { return UserSettController.I.getStringItem(SettingIDs.WL_Proxy_Address).Value; }
            set { UserSettController.I.setStringItemValue(SettingIDs.WL_Proxy_Address, value); }
        }

        internal int WL_Proxy_Port
        {
            get { return UserSettController.I.getIntItem(SettingIDs.WL_Proxy_Port).IntValue; }
            set { UserSettController.I.setIntItemValue(SettingIDs.WL_Proxy_Port, value); }
        }

        internal bool WL_Proxy_Auth_UseCustomProxyAuthentication
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.WL_Proxy_Auth_UseCustomProxyAuthentication).BoolValue; }
            set { UserSettController.I.setBoolItemValue(SettingIDs.WL_Proxy_Auth_UseCustomProxyAuthentication, value); }
        }

        internal string WL_Proxy_Auth_Username
        {
            get { return UserSettController.I.getStringItem(SettingIDs.WL_Proxy_Auth_Username).Value; }
            set { UserSettController.I.setStringItemValue(SettingIDs.WL_Proxy_Auth_Username, value); }
        }

        internal string WL_Proxy_Auth_Password
        {
            get { return UserSettController.I.getStringItem(SettingIDs.WL_Proxy_Auth_Password).Value; }
            set { UserSettController.I.setStringItemValue(SettingIDs.WL_Proxy_Auth_Password, value); }
        }

        internal string WL_Proxy_SettingVersion
        {
            // Stored and returned as a string with no comparison or parsing in this class.
            get { return UserSettController.I.getStringItem(SettingIDs.WL_Proxy_SettingVersion).Value; }
            set { UserSettController.I.setStringItemValue(SettingIDs.WL_Proxy_SettingVersion, value); }
        }

        internal bool DPM_LoadDPMSettingsAutomatically
        {
            // Plain stored flags for device handling, read at each access.
            get { return UserSettController.I.getBoolItem(SettingIDs.DPM_LoadDPMSettingsAutomatically).BoolValue; }
        }

        internal bool DPM_SynchronizeTimeEnabled
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.DPM_SynchronizeTimeEnabled).BoolValue; }
        }

		internal bool DPM_AssignPathManuallyEnabled
		{
			// The store keeps the opposite flag, DPM_AssignPathAutomaticallyEnabled, and this
			// property inverts it, so a stored false means manual assignment is on.
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_AssignPathAutomaticallyEnabled).BoolValue == false; }
		}

		internal bool DPM_UseFileSizeLimitDuringDownload
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_UseFileSizeLimitDuringDownload).BoolValue; }
		}

		internal int DPM_MaxFileSizeDuringDownload
		{
			// Converts the stored megabytes to bytes. For example, 50 gives 50 × 1024 × 1024 =
			// 52,428,800. The multiplication is done in int, so the result fits only for stored
			// values up to 2047.
			get { return UserSettController.I.getIntItem(SettingIDs.DPM_MaxFileSizeDuringDownload).IntValue * 1024 * 1024; }
		}

		internal bool DPM_DPMConfigButtonEnabled
		{
			get
			{
				// The enabled state comes from the item's Locked flag, not from its BoolValue. A
				// missing item (null) or an unlocked one gives true, and only a locked item
				// disables the button.
				var setting = UserSettController.I.getBoolItem(SettingIDs.DPM_DPMConfigButtonEnabled);
                return setting == null || !setting.Locked;
			}
		}

        internal bool DPM_DPMWizardButtonEnabled
        {
            get
            {
                // Same rule as the configuration button: only a locked item turns the button off,
                // and a missing item leaves it on.
                var setting = UserSettController.I.getBoolItem(SettingIDs.DPM_DPMWizardButtonEnabled);
                return setting == null || !setting.Locked;
            }
        }

		internal bool DPM_StartExternalAppAfterDownloadEnabled
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.DPM_StartExternalAppAfterDownloadEnabled).BoolValue; }
        }

		internal bool DPM_AutoDownloadEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_AutoDownloadEnabled).BoolValue; }
		}

		internal bool DPM_SrEnabledAfterDpmDownload
		{
			// DPM_SrEnabledAfterDpmDownload, the criteria flag and the criteria property and value
			// are separate items. Combining them into a match is left to the caller.
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_SrEnabledAfterDownload).BoolValue; }
		}

		internal bool DPM_CriteriaEnabledForSrAfterDpmDownload
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_SrAfterDownloadCriteriaEnabled).BoolValue; }
		}

		internal string DPM_CriteriaPropertyForSrAfterDpmDownload
		{
			get { return UserSettController.I.getStringItem(SettingIDs.DPM_SrAfterDownloadCriteriaProperty).Value; }
		}

		internal string DPM_CriteriaValueForSrAfterDpmDownload
		{
			get { return UserSettController.I.getStringItem(SettingIDs.DPM_SrAfterDownloadCriteriaValue).Value; }
		}

		internal bool DPM_ShowDownloadProgress
		{
			// Fixed value, not read from the store.
			get { return true; }	
		}

		internal string DPM_ManuallyAssignedPath
		{
			// Returned as stored. Unlike the folder paths at the end of the class, it is not
			// passed through DirectoryHelper.resolvePath.
			get { return UserSettController.I.getStringItem(SettingIDs.DPM_ManuallyAssignedPath).Value; }
		}

		internal bool DPM_DeleteFilesFromManualPath
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_DeleteFilesFromManualPath).BoolValue; }
		}

		internal bool DPM_CreateDictationPropertiesAfterDownload
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_CreateDictationPropertiesAfterDownload).BoolValue; }
		}

		internal bool DPM_DisplayDictationPropertiesAfterDownload
		{
			get
			{
				// The role selects between the author and the typist variant of the setting, as in
				// DPM_EncryptDownloadedDictations below.
				var id = RoleInfo.IsAuthor ? SettingIDs.DPM_DispDictPropDialogAfterDPMDownloadAuth : SettingIDs.DPM_DispDictPropDialogAfterDPMDownloadTran;
				return UserSettController.I.getBoolItem(id).BoolValue;
			}
		}

		internal bool DPM_EncryptDownloadedDictations
		{
			get
			{
				var id = RoleInfo.IsAuthor ? SettingIDs.DPM_EncryptAfterDPMDownloadAuth : SettingIDs.DPM_EncryptAfterDPMDownloadTrans;
				return UserSettController.I.getBoolItem(id).BoolValue;
			}
		}

		internal bool DPM_BackupAfterDownload
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_BackupAfterDownload).BoolValue; }
		}

		internal bool DPM_EnforceTranPendingStateForDPMDownloadedFiles
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_EnforceTranPendingStateForDPMDownloadedFiles).BoolValue; }
		}

		internal bool DPM_RenameDownloadedDictFilenameUsingDictProps
		{
			// Same rule as Dict_RenameNewDictFilenameUsingDictProps: the flag counts only when the
			// downloaded-file property-ID list is not the empty string.
			get { return (UserSettController.I.getBoolItem(SettingIDs.DPM_RenameDownloadedDictFilenameUsingDictProps).BoolValue && ("" != this.DPM_RenameDownloadedDictFilenameDictPropIDs)); }
		}
		
		internal string DPM_RenameDownloadedDictFilenameDictPropIDs
		{
			get { return UserSettController.I.getStringItem(SettingIDs.DPM_RenameDownloadedDictFilenameDictPropIDs).Value; }
		}

		internal string DPM_RenameDownloadedDictFilenameSeparator
		{
			get { return UserSettController.I.getStringItem(SettingIDs.DPM_RenameDownloadedDictFilenameSeparator).Value; }
		}

		internal enDpmDeviceType DPM_DeviceType
		{
			// The stored int is cast to enDpmDeviceType without validation, so an unknown number
			// becomes an undefined enum value rather than an error.
			get { return (enDpmDeviceType)UserSettController.I.getIntItem(SettingIDs.DPM_DeviceType).IntValue; }
			set
			{
				// Modifies the fetched item in place and hands it back to setItem. The positional
				// false and true match the named sync false and save true used in
				// WL_DisplayArchiveFolderVisibilityWarning. When the item is missing, the
				// assignment is dropped without any error.
				var intSettingItem = UserSettController.I.getIntItem(SettingIDs.DPM_DeviceType);
				if (intSettingItem != null)
				{ 
					intSettingItem.IntValue = (int)value;
					UserSettController.I.setItem(intSettingItem, false, true);
				}
			}
		}

		internal bool DPM_SendByMailAfterDownload
		{
			get 
			{ 
				// Both sending after download by mail and by FTP are author-only. For other roles
				// they are false without the store being read.
				if (!RoleInfo.IsAuthor) 
					return false;
				return UserSettController.I.getBoolItem(SettingIDs.DPM_SendByMailAfterDownload).BoolValue; 
			}
		}

		internal bool DPM_AlwaysDisplayMailDialogAfterDownload
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_AlwaysDisplayMailDialogAfterDownload).BoolValue; }
		}

		internal string DPM_MailContentsXMLAfterDownload
		{
			// Raw XML text for the mail contents, returned unparsed.
			get { return UserSettController.I.getStringItem(SettingIDs.DPM_MailContentsXMLAfterDownload).Value; }
		}

		internal bool DPM_SendByFTPAfterDownload
		{
			get 
			{ 
				if (!RoleInfo.IsAuthor) 
					return false;
				return UserSettController.I.getBoolItem(SettingIDs.DPM_SendByFTPAfterDownload).BoolValue; 
			}
		}
		
		internal bool DPM_RemoveSuccessfulDeliveriesAfterDownload
		{
			get 
			{ 
				// Same author-only gate as the send-after-download options.
				if (!RoleInfo.IsAuthor)
					return false;
				return UserSettController.I.getBoolItem(SettingIDs.DPM_RemoveSuccessfulDeliveriesAfterDownload).BoolValue; 
			}
		}

		internal bool DPM_KeepSourceSubfolderStructure
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.DPM_KeepSourceSubfolderStructure).BoolValue; }
		}

		internal DpmDownloadTargetLocationSettingType DPM_TargetLocationForDownload
		{
			// Cast from the stored int without validation, like DPM_DeviceType.
			get { return (DpmDownloadTargetLocationSettingType)UserSettController.I.getIntItem(SettingIDs.DPM_TargetLocationForDownload).IntValue; }
		}

		internal bool SpeechAir_AutoDownloadEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.SpeechAir_AutoDownloadEnabled).BoolValue; }
		}

		internal enDownloadFilter SpeechAir_DownloadFilterType
		{
			// The filter type is cast from the stored int, and the author match value is a
			// separate string item applied by the caller.
			get { return (enDownloadFilter)UserSettController.I.getIntItem(SettingIDs.SpeechAir_DownloadFilterType).IntValue; }
		}

		internal string SpeechAir_DownloadFilterAuthorMatchValue
		{
			get { return UserSettController.I.getStringItem(SettingIDs.SpeechAir_DownloadFilterAuthorMatchValue).Value; }
		}

		internal bool SpeechAir_DeleteFilesAfterDownload
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.SpeechAir_DeleteFilesAfterDownload).BoolValue; }
		}

		internal bool SpeechAir_DisplayDictationPropertiesAfterDownload
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.SpeechAir_DispDictPropDialogAfterDownload).BoolValue; }
		}

		internal bool SpeechAir_EnforceTranPendingStateForDPMDownloadedFiles
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.SpeechAir_EnforceTranPendingStateForDownloadedFiles).BoolValue; }
		}

		internal bool SpeechAir_BackupAfterDownload
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.SpeechAir_BackupAfterDownload).BoolValue; }
		}

		internal DpmDownloadTargetLocationSettingType SpeechAir_TargetLocationForDownload
		{
			// Same target-location enum and cast as DPM_TargetLocationForDownload, but read from
			// its own item.
			get { return (DpmDownloadTargetLocationSettingType)UserSettController.I.getIntItem(SettingIDs.SpeechAir_TargetLocationForDownload).IntValue; }
		}

		internal bool PR_PlayerAlwaysOnTop
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.PR_PlayerAlwaysOnTop).BoolValue; }
		}
		
		internal bool PR_UserLabelsEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.PR_UserLabelsEnabled).BoolValue; }
		}
		
		internal bool PR_UseTempPathForDictationEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.PR_UseTempPathForDictationEnabled).BoolValue; }
		}

		internal string PR_PlaybackDevice
		{
			// Device selections are returned as stored strings, and no check is made here that the
			// device exists.
			get { return UserSettController.I.getStringItem(SettingIDs.PR_PlaybackDevice).Value; }
		}

		internal string PR_RecordingDevice
		{
			get { return UserSettController.I.getStringItem(SettingIDs.PR_RecordingDevice).Value; }
		}

		internal bool PR_ForceAppendMode
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.PR_ForceAppendMode).BoolValue; }
		}

		internal bool PR_DisplaySpeechOneRecStbyWarning
		{
		    get { return UserSettController.I.getBoolItem(SettingIDs.PR_DisplaySpeechOneRecStbyWarning).BoolValue; }
		    // Writable so the warning flag can be switched from code. The setter does not save
		    // explicitly.
		    set { UserSettController.I.setBoolItemValue(SettingIDs.PR_DisplaySpeechOneRecStbyWarning, value); }
		}

		internal bool PR_CreateIndexMarkerEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.PR_CreateIndexMarkerEnabled).BoolValue; }		
		}

		internal bool PR_EditToolsEnabled
		{
			// The property name speaks of tools being enabled, but the value comes from the
			// PR_EditToolsDisplayed item.
			get { return UserSettController.I.getBoolItem(SettingIDs.PR_EditToolsDisplayed).BoolValue; }		
		}

		internal bool Audio_PushToTalkEnabled
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Audio_PushToTalkEnabled).BoolValue; }
		}
		
		internal bool Audio_IsRecordStandByEnabled
		{
		    get { return UserSettController.I.getBoolItem(SettingIDs.Audio_EnableRecordStandby).BoolValue; }
		    // Writable flag on the Audio_EnableRecordStandby item, written through
		    // setBoolItemValue.
		    set { UserSettController.I.setBoolItemValue(SettingIDs.Audio_EnableRecordStandby, value); }
		}

		internal bool SpeechM_EOLDoubleClickForPriority
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.SpeechM_EOLDoubleClickForPriority).BoolValue; }
		}

		internal bool SpeechM_PremiumAutoStopAfterPutOnDesk
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.SpeechM_PremiumAutoStopAfterPutOnDesk).BoolValue; }
		}

		internal bool BarCode_ConfirmScan
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.BarCode_ConfirmScan).BoolValue; }
		}

		internal bool BarCode_EnableEventTriggeredScan
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.BarCode_EnableEventTriggeredScan).BoolValue; }
		}

        internal string[] BarCode_ScanToPropertyIDs
        {
            get
            {
                // Split on commas like the other ID lists, with "" giving an empty array.
                string IDs = UserSettController.I.getStringItem(SettingIDs.BarCode_ScanToPropertyIDs).Value;
                if (IDs == "")
                    return new string[] { };
                else
                { 
                    string[] propIDs = IDs.Split(new char[] { ',' });
                    for (int i = 0; i < propIDs.Length; ++i)
                    {
                        // Each entry exactly equal to "Barcode" (case-sensitive) is replaced by
                        // "DPMBarcode". For example, "Barcode,Name" becomes ["DPMBarcode","Name"],
                        // while "barcode" is left as it is.
                        if (propIDs[i] == "Barcode") { propIDs[i] = "DPMBarcode"; }
                    }
                    return propIDs;
                }
            }
        }

        internal string BarCode_CreateOrOpenDictationWithPropertyID
        {
            get
            {
                // Returns the first scan-to property ID when that list has any entries, and reads
                // the dedicated BarCode_CreateOrOpenDictationWithPropertyID item only when the
                // list is empty. With "Barcode,Name" stored, the result is "DPMBarcode".
                foreach (string id in this.BarCode_ScanToPropertyIDs)
                {
                    // The loop only takes the first element: it returns on its first pass.
                    return id;
                }
                return UserSettController.I.getStringItem(SettingIDs.BarCode_CreateOrOpenDictationWithPropertyID).Value;
            }
        }

        internal bool BarCode_DoNothingWithScannedBarcode
        {
            // The do-nothing, open, open-or-create and create actions are four independent flags.
            // Which one applies when several are true is decided by the caller.
            get { return UserSettController.I.getBoolItem(SettingIDs.BarCode_DoNothingWithScannedBarcode).BoolValue; }
        }

        internal bool BarCode_OpenDictationWithScannedBarcode
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.BarCode_OpenDictationWithScannedBarcode).BoolValue; }
        }

        internal bool BarCode_OpenOrCreateDictationWithScannedBarcode
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.BarCode_OpenOrCreateDictationWithScannedBarcode).BoolValue; }
        }

        internal bool BarCode_CreateDictationWithScannedBarcode
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.BarCode_CreateDictationWithScannedBarcode).BoolValue; }
        }

        internal bool BarCode_ConfirmOpenDictationWithScannedBarcode
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.BarCode_ConfirmOpenDictationWithScannedBarcode).BoolValue; }
        }

        internal bool BarCode_ConfirmCreateDictationWithScannedBarcode
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.BarCode_ConfirmCreateDictationWithScannedBarcode).BoolValue; }
        }

        internal bool ManDel_FTPEnabled
        {
            // FTP and e-mail delivery each have an enable flag and an active profile ID. The
            // profile IDs are plain strings, and they are not checked here against existing
            // profiles.
            get { return UserSettController.I.getBoolItem(SettingIDs.ManDel_FTPEnabled).BoolValue; }
        }

        internal string WL_FTPActiveProfileID
        {
            get { return UserSettController.I.getStringItem(SettingIDs.WL_FTPActiveProfileID).Value; }
        }

        internal bool Del_EmailUseQuickSend
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.Del_EmailUseQuickSend).BoolValue; }
        }

        internal string ManDel_ActiveMailProfileID
        {
            get { return UserSettController.I.getStringItem(SettingIDs.ManDel_ActiveMailProfileID).Value; }
        }

        internal bool ManDel_EMailEnabled
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.ManDel_EMailEnabled).BoolValue; }
        }

        internal bool ManDel_AlwaysDisplayMailDialog
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.ManDel_AlwaysDisplayMailDialog).BoolValue; }
        }

        internal string ManDel_MailContentsXML
        {
            get { return UserSettController.I.getStringItem(SettingIDs.ManDel_MailContentsXML).Value; }
        }

        internal bool ManDel_LeaveOriginalDict
        {
            // Leave, remove and ask-to-remove are separate flags read without precedence.
            get { return UserSettController.I.getBoolItem(SettingIDs.ManDel_LeaveOriginalDict).BoolValue; }
        }

        internal bool ManDel_RemoveOriginalDict
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.ManDel_RemoveOriginalDict).BoolValue; }
        }

        internal bool ManDel_AskToRemoveOriginalDict
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.ManDel_AskToRemoveOriginalDict).BoolValue; }
        }

		internal bool Dict_SendByMailWhenDictFinished
		{
			// The finish-time delivery options mirror the after-download ones but use their own
			// items. They have no role gate here.
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_SendByMailWhenDictFinished).BoolValue; }
		}

		internal bool Dict_AlwaysDisplayMailDialogWhenDictFinished
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_AlwaysDisplayMailDialogWhenDictFinished).BoolValue; }
		}

		internal string Dict_MailContentsXMLWhenDictFinished
		{
			get { return UserSettController.I.getStringItem(SettingIDs.Dict_MailContentsXMLWhenDictFinished).Value; }
		}

		internal bool Dict_SendByFTPWhenDictFinished
		{
			get { return UserSettController.I.getBoolItem(SettingIDs.Dict_SendByFTPWhenDictFinished).BoolValue; }
		}

        internal bool WL_DialUpUseDialUp
        {
            // Dial-up options are plain reads; connecting and disconnecting are handled elsewhere.
            get { return UserSettController.I.getBoolItem(SettingIDs.WL_DialUpUseDialUp).BoolValue; }
        }

        internal string WL_DialUpProfileName
        {
            get { return UserSettController.I.getStringItem(SettingIDs.WL_DialUpProfileName).Value; }
        }

        internal bool WL_DialUpConfirmBeforeConnecting
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.WL_DialUpConfirmBeforeConnecting).BoolValue; }
        }

        internal bool WL_DialUpConfirmBeforeDisconnecting
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.WL_DialUpConfirmBeforeDisconnecting).BoolValue; }
        }

        internal bool SR_DictFinish_DisplayCorrectionWindow
        {
            // The three finish options are read from three separate items, and nothing here makes
            // sure exactly one is set.
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_DictFinishDisplayCorrectionWindow).BoolValue; }
        }

        internal bool SR_DictFinish_SendToCorrection
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_DictFinishSendToCorrWithoutCorrWindow).BoolValue; }
        }

        internal bool SR_DictFinish_FinishDictationWithoutCorrection
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_DictFinishFinishWithoutCorrWindow).BoolValue; }
        }

        internal string SR_Offline_Queue_Content
        {
            get { return UserSettController.I.getStringItem(SettingIDs.SR_Offline_Queue_Content).Value; }
            // Read and written as one string; this class gives it no structure.
            set { UserSettController.I.setStringItemValue(SettingIDs.SR_Offline_Queue_Content, value); }
        }

        internal bool IsSrLicenseAvailable
        {
            // In-memory only. Assigning it changes the gated speech-recognition getters at once,
            // but the value is lost when the object is discarded.
            get { return _isSrLicenseAvailable; }
            set { _isSrLicenseAvailable = value; }
        }

        internal bool IsDrLicenseAvailable
        {
            get { return _isDrLicenseAvailable; }
            set { _isDrLicenseAvailable = value; }
        }

        internal int SR_Dragon_AutoSaveSeconds_AfterOpen
        {
            // Both auto-save intervals are returned in stored seconds without conversion.
            get { return UserSettController.I.getIntItem(SettingIDs.SR_Dragon_AutoSaveSeconds_AfterOpen).IntValue; }
        }

        internal int SR_Dragon_AutoSaveSeconds_Period
        {
            get { return UserSettController.I.getIntItem(SettingIDs.SR_Dragon_AutoSaveSeconds_Period).IntValue; }
        }

        internal bool SR_UseDragonRecognition
        {
            get
            {
                // Requires both the compatibility check against the two in-memory license flags
                // and the stored flag. The setter writes only the stored flag, so after assigning
                // true the getter can still return false when the check fails.
                return SingletonManager.DragonEnvironment.DragonProductInfo.IsDragonProductCompatibleWithLicense(IsSrLicenseAvailable, IsDrLicenseAvailable) && UserSettController.I.getBoolItem(SettingIDs.SR_UseDragonRecognition).BoolValue;
            }
            set
            {
                UserSettController.I.setBoolItemValue(SettingIDs.SR_UseDragonRecognition, value);
            }
        }

        internal string SR_DragonUserName
        {
            get { return UserSettController.I.getStringItem(SettingIDs.SR_DragonUserName).Value; }
        }

        internal string SR_DragonTopic
        {
            get { return UserSettController.I.getStringItem(SettingIDs.SR_DragonTopic).Value; }
        }

        internal string SR_DragonRoamingDirectory
        {
            get { return UserSettController.I.getStringItem(SettingIDs.SR_DragonRoamingDirectory).Value; }
        }

        internal int SR_DragonSpeaker
        {
            // The speaker values are plain stored integers.
            get { return UserSettController.I.getIntItem(SettingIDs.SR_DragonSpeaker).IntValue; }
        }

        internal int SR_DragonOfflineSpeaker
        {
            get { return UserSettController.I.getIntItem(SettingIDs.SR_DragonOfflineSpeaker).IntValue; }
        }

        internal bool SR_DragonAllowToShutDown
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_DragonAllowToShutDown).BoolValue; }
            set { UserSettController.I.setBoolItemValue(SettingIDs.SR_DragonAllowToShutDown, value); }
        }

        internal int SR_Email_Document
        {
            get { return UserSettController.I.getIntItem(SettingIDs.SR_Email_Document).IntValue; }
            // Writable integer item, stored as it is passed in.
            set { UserSettController.I.setIntItemValue(SettingIDs.SR_Email_Document, value); }
        }

        internal bool SR_ShowDragonAAWarning
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_ShowDragonAAWarning).BoolValue; }
            set { UserSettController.I.setBoolItemValue(SettingIDs.SR_ShowDragonAAWarning, value); }
        }

        internal int SR_DictFinishOptions
        {
            get { return UserSettController.I.getIntItem(SettingIDs.SR_DictFinishOptions).IntValue; }
            set { UserSettController.I.setIntItemValue(SettingIDs.SR_DictFinishOptions, value); }
        }
        
        internal bool Rules_EnableTemplates
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.Rules_EnableTemplates).BoolValue; }
            set { UserSettController.I.setBoolItemValue(SettingIDs.Rules_EnableTemplates, value); }
        }

        internal bool SR_CollectAdaptationEnabled
        {
            // False whenever IsSrLicenseAvailable is false, whatever is stored. The setter writes
            // the stored flag unconditionally.
            get { return IsSrLicenseAvailable && UserSettController.I.getBoolItem(SettingIDs.SR_CollectAdaptationEnabled).BoolValue; }
            set { UserSettController.I.setBoolItemValue(SettingIDs.SR_CollectAdaptationEnabled, value); }
        }
		
		internal bool SR_AdaptationForAllRoamingProfileEnabled
        {
            // Applies only to roles other than author; authors get false without the store being
            // read.
            get { return !RoleInfo.IsAuthor && UserSettController.I.getBoolItem(SettingIDs.SR_AdaptationOfAllRoamingProfileEnabled).BoolValue; }
		}

        internal bool SR_ShowQueueDoesNotRunWarningAfterDictationWasAdded
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_ShowQueueDoesNotRunWarningAfterDictationWasAdded).BoolValue; }
            set { UserSettController.I.setBoolItemValue(SettingIDs.SR_ShowQueueDoesNotRunWarningAfterDictationWasAdded, value); }
        }

        internal bool SR_StartQueueAutomaticallyAfterDictationWasAdded
        {
            // Unlike the warning flag above, this one can only be read.
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_StartQueueAutomaticallyAfterDictationWasAdded).BoolValue; }
        }

        internal bool SR_Dragon_ExcludeSpokenInstructionsBeforeOfflineRecognition
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_Dragon_ExcludeSpokenInstructionsBeforeOfflineRecognition).BoolValue; }
        }

        internal bool SR_Dragon_SpeechLiveAutoQueueDictations
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_Dragon_SpeechLiveAutoQueueDictations).BoolValue; }
        }

        internal int SR_Dragon_SpeechLiveQueueMode
        {
            // Returned as a raw integer; unlike the export actions below, it is not cast to an
            // enum here.
            get { return UserSettController.I.getIntItem(SettingIDs.SR_Dragon_SpeechLiveQueueMode).IntValue; }
        }

        internal GridFilterItem SR_Dragon_SpeechLiveQueueFilterCriteria
        {
            get 
            { 
                // The stored value must be exactly one property and one value separated by ';'.
                // For example, "Department;Sales" gives a filter where property Department is
                // equal to Sales. An empty string splits into one element, and "a;b;c" into three,
                // so both give null.
                string[] propValuePair = UserSettController.I.getStringItem(SettingIDs.SR_Dragon_SpeechLiveQueueFilterCriteria).Value.Split(new char[] { ';' });
                if (propValuePair.Length != 2)
                    return null;

                return new GridFilterItem(SettingIDs.SR_Dragon_SpeechLiveQueueFilterCriteria.ID, propValuePair[0], FilterOperatorEnum.IsEqualTo, propValuePair[1]);
            }
        }

        internal int SR_Dragon_SpeechLiveStateAfterRecognition
        {
            get { return UserSettController.I.getIntItem(SettingIDs.SR_Dragon_SpeechLiveStateAfterRecognition).IntValue; }
        }

        internal int SR_Dragon_SpeechLiveTargetDocumentFormat
        {
            get { return UserSettController.I.getIntItem(SettingIDs.SR_Dragon_SpeechLiveTargetDocumentFormat).IntValue; }
        }

        internal int SR_AdaptationFolderMonitorTimerInterval
        {
            // The timer interval is returned as stored, with no unit conversion.
            get { return UserSettController.I.getIntItem(SettingIDs.SR_AdaptationFolderMonitorTimer).IntValue; }
        }

        internal bool SR_UseRecordingFrameAndBackgroundColor
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_UseRecordingFrameAndBackgroundColor).BoolValue; }
        }

        internal bool SR_IsDragonProcessAffinityMaskUsed
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_IsDragonProcessAffinityMaskUsed).BoolValue; }
        }

	    internal SRFinishExportMode SR_OnlineRecognitionFinishExportAction
	    {
		    // Cast from the stored int without validation. The setter stores the enum's numeric
		    // value, so a value written here reads back as the same member.
		    get { return (SRFinishExportMode)UserSettController.I.getIntItem(SettingIDs.SR_OnlineRecognitionFinishExportAction).IntValue; }
		    set { UserSettController.I.setIntItemValue(SettingIDs.SR_OnlineRecognitionFinishExportAction, (int)value); }
	    }
	    
        internal bool SR_CorrectionUseDigitalTranscriptionWorkflowForPending
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_CorrectionUseDigitalTranscriptionWorkflowForPending).BoolValue; }
        }

	    internal SRFinishExportMode SR_CorrectionFinishExportAction
	    {
		    get { return (SRFinishExportMode)UserSettController.I.getIntItem(SettingIDs.SR_CorrectionFinishExportAction).IntValue; }
		    // Same cast and round trip as the online-recognition export action, but on the
		    // correction item.
		    set { UserSettController.I.setIntItemValue(SettingIDs.SR_CorrectionFinishExportAction, (int)value); }
	    }
	    
        internal string SR_OnlineRecognitionFinishExportPath
        {
            get { return UserSettController.I.getStringItem(SettingIDs.SR_OnlineRecognitionFinishExportPath).Value; }
            // Export paths are stored as given and are not resolved with
            // DirectoryHelper.resolvePath, unlike the folder paths further down.
            set { UserSettController.I.setStringItemValue(SettingIDs.SR_OnlineRecognitionFinishExportPath, value); }
        }

        internal string SR_CorrectionFinishExportPath
        {
            get { return UserSettController.I.getStringItem(SettingIDs.SR_CorrectionFinishExportPath).Value; }
            set { UserSettController.I.setStringItemValue(SettingIDs.SR_CorrectionFinishExportPath, value); }
        }

        internal bool SR_UseSpecificDragonProfileForOfflineRecognition
        {
            get
            {
                // True only when the stored selection mode equals the numeric value of
                // SRDragonProfileSelectionMode.SRManaged; any other stored mode gives false.
                return UserSettController.I.getIntItem(SettingIDs.SR_DragonProfileSelectionModeForOfflineRecognition).IntValue == (int)SRDragonProfileSelectionMode.SRManaged;
            }
        }

        internal bool SR_QueueForEnterpriseEnabled
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_QueueForEnterpriseEnabled).BoolValue; }
        }

        internal string SR_QueueForEnterpriseFolder
        {
            // The enterprise queue folder is returned as stored, without resolving or adding a
            // trailing backslash.
            get { return UserSettController.I.getStringItem(SettingIDs.SR_QueueForEnterpriseFolder).Value; }
        }

        internal bool SR_QueueForEnterpriseWatchFirstLevelSubfolders
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.SR_QueueForEnterpriseWatchFirstLevelSubfolders).BoolValue; }
        }

	    internal bool SR_VocabularyExtensionSchedulingEnabled
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.SR_VocabularyExtensionSchedulingEnabled).BoolValue; }
	    }

	    internal Schedule SR_VocabularyExtensionSchedule
	    {
		    // A schedule is stored as a Base64 string of its XML serialization. Assigning null
		    // stores an empty string, and the getter passes whatever string is stored, that empty
		    // one included, to FromBase64WithXmlSerializer.
		    get { return Base64Helper.FromBase64WithXmlSerializer<Schedule>(UserSettController.I.getStringItem(SettingIDs.SR_VocabularyExtensionSchedule).Value); }
		    set
		    {
		        UserSettController.I.setStringItemValue(SettingIDs.SR_VocabularyExtensionSchedule, value != null ? Base64Helper.ToBase64WithXmlSerializer(value) : "");
		    }
	    }

	    internal DateTime SR_VocabularyExtensionScheduleLastExecTime
	    {
		    get
		    {
			    // Any exception from converting the stored string is swallowed and turned into
			    // DateTime.MinValue. A malformed timestamp therefore reads as the earliest
			    // possible time instead of failing the caller.
			    try
			    {
				    return DateHelper.innerDateTimeStringToDateTime(UserSettController.I.getStringItem(SettingIDs.SR_VocabularyExtensionScheduleLastExecTime).Value);
			    }
			    catch
			    {
				    return DateTime.MinValue;
			    }
		    }
		    // Stored with dateTimeToInnerString, the counterpart of the
		    // innerDateTimeStringToDateTime call in the getter.
		    set { UserSettController.I.setStringItemValue(SettingIDs.SR_VocabularyExtensionScheduleLastExecTime, DateHelper.dateTimeToInnerString(value)); }
	    }

	    internal bool SR_AcousticAdaptationSchedulingEnabled
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.SR_AcousticAdaptationSchedulingEnabled).BoolValue; }
	    }

	    internal Schedule SR_AcousticAdaptationSchedule
	    {
		    // Same Base64 XML storage and null-to-empty rule as SR_VocabularyExtensionSchedule.
		    get { return Base64Helper.FromBase64WithXmlSerializer<Schedule>(UserSettController.I.getStringItem(SettingIDs.SR_AcousticAdaptationSchedule).Value); }
		    set
		    {
			    UserSettController.I.setStringItemValue(SettingIDs.SR_AcousticAdaptationSchedule, value != null ? Base64Helper.ToBase64WithXmlSerializer(value) : "");
		    }
	    }

	    internal DateTime SR_AcousticAdaptationScheduleLastExecTime
	    {
		    get
		    {
			    // Same fallback to DateTime.MinValue as the vocabulary schedule timestamp when
			    // conversion throws.
			    try
			    {
				    return DateHelper.innerDateTimeStringToDateTime(UserSettController.I.getStringItem(SettingIDs.SR_AcousticAdaptationScheduleLastExecTime).Value);
			    }
			    catch
			    {
				    return DateTime.MinValue;
			    }
		    }
		    set { UserSettController.I.setStringItemValue(SettingIDs.SR_AcousticAdaptationScheduleLastExecTime, DateHelper.dateTimeToInnerString(value)); }
	    }

	    internal bool WL_Archive_CopyAttachedDocumentToAnExternalFolder
	    {
		    // The archive copy options are independent flags plus a path that is returned as
		    // stored, without resolving.
		    get { return UserSettController.I.getBoolItem(SettingIDs.WL_Archive_CopyAttachDocumentToExternalFolder).BoolValue; }
	    }

	    internal string WL_Archive_ExternalFolderPath
	    {
		    get { return UserSettController.I.getStringItem(SettingIDs.WL_Archive_ExternalFolderPath).Value; }
	    }

	    internal bool WL_Archive_RenameCopiedDocumentToDocIfRtf
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.WL_Archive_RenameCopiedDocumentIfRtf).BoolValue; }
	    }

	    internal bool WL_Archive_DecryptEncryptedDocument
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.WL_Archive_DecryptEncryptedDocument).BoolValue; }
	    }

	    internal bool WL_UseSrForNewDictationCommand
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.WL_UseSrForNewDictationCommand).BoolValue; }
		    // Unlike the other boolean setters here, it uses the four-argument setBoolItemValue
		    // and passes false for both extra arguments.
		    set { UserSettController.I.setBoolItemValue(SettingIDs.WL_UseSrForNewDictationCommand, value, false, false); }
	    }

	    internal bool WL_DisplayArchiveFolderVisibilityWarning
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.WL_DisplayArchiveFolderVisibilityWarning).BoolValue; }
		    set
		    {
				// Fetches the item once and changes it only when the value differs. It then writes
				// the item back with sync off and save on, so assigning the current value causes
				// no write.
				var setting = UserSettController.I.getBoolItem(SettingIDs.WL_DisplayArchiveFolderVisibilityWarning);
			    if (setting.BoolValue != value)
			    {
				    setting.BoolValue = value;
				    UserSettController.I.setItem(setting, sync: false, save: true);
			    }
		    }
	    }

	    internal bool DisplayM4aRecordingNotSupportedWarning
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.WL_DisplayM4aRecordingNotSupportedWarning).BoolValue; }
		    set
		    {
			    // Compares with the stored value first, so an unchanged assignment causes neither
			    // a write nor a save. A real change is set and then persisted at once with save().
			    if (UserSettController.I.getBoolItem(SettingIDs.WL_DisplayM4aRecordingNotSupportedWarning).BoolValue != value)
			    {
				    UserSettController.I.setBoolItemValue(SettingIDs.WL_DisplayM4aRecordingNotSupportedWarning, value);
				    UserSettController.I.save();
				}
		    }
		}

	    internal bool WL_DisplayLocalWorkWarningAtClose
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.WL_DisplayLocalWorkWarningAtClose).BoolValue; }
	    }

        internal bool SR_RecordingFormat_QualityPlay
	    {
		    // The quality-play and native recording format flags are two separate writable items,
		    // and nothing here keeps them exclusive.
		    get { return UserSettController.I.getBoolItem(SettingIDs.SR_RecordingFormat_QualityPlay).BoolValue; }
		    set { UserSettController.I.setBoolItemValue(SettingIDs.SR_RecordingFormat_QualityPlay, value); }
	    }

	    internal bool SR_RecordingFormat_Native
	    {
		    get { return UserSettController.I.getBoolItem(SettingIDs.SR_RecordingFormat_Native).BoolValue; }
		    set { UserSettController.I.setBoolItemValue(SettingIDs.SR_RecordingFormat_Native, value); }
	    }

	    internal string ChimesDotWavFile
	    {
		    // Builds the path from the system folder plus a relative media segment without
		    // normalizing it, for example C:\Windows\System32\..\media\chimes.wav. The file's
		    // existence is not checked.
		    get { return Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\..\\media\\chimes.wav"; }
	    }

	    internal string DingDotWavFile
	    {
		    // Same path construction as ChimesDotWavFile, pointing to ding.wav.
		    get { return Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\..\\media\\ding.wav"; }
	    }

        internal string WL_LicenseServer
        {
            // The license server name and the flag to use it are read separately; the enterprise
            // server name and port below are separate writable items.
            get { return UserSettController.I.getStringItem(SettingIDs.WL_LicenseServer).Value; }
        }

        internal bool WL_UseLicenseServer
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.WL_UseLicenseServer).BoolValue; }
        }

        internal string Ent_EnterpriseLicenseServerName
        {
            get { return UserSettController.I.getStringItem(SettingIDs.Enterprise_LicenseServerName).Value; }
            set { UserSettController.I.setStringItemValue(SettingIDs.Enterprise_LicenseServerName, value); }
        }

        internal int Ent_EnterpriseLicenseServerPort
        {
            get { return UserSettController.I.getIntItem(SettingIDs.Enterprise_LicenseServerPort).IntValue; }
            set { UserSettController.I.setIntItemValue(SettingIDs.Enterprise_LicenseServerPort, value); }
        }

        internal bool Ent_WaitingListEnabled 
        {
            // The waiting-list flags and folder are plain reads. The folder string is not
            // resolved.
            get { return UserSettController.I.getBoolItem(SettingIDs.Enterprise_WaitingListEnabled).BoolValue; }
        }

        internal string Ent_WaitingListFolder 
        {
            get { return UserSettController.I.getStringItem(SettingIDs.Enterprise_WaitingListFolder).Value; }
        }

        internal bool Ent_WaitingListAutomaticallyStartNewDictation 
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.Enterprise_WaitingListAutomaticallyStartNewDictation).BoolValue; }
        }

        internal bool Ent_WaitingListAutomaticallyStartNewDictationOwnOnly 
        {
            get { return UserSettController.I.getBoolItem(SettingIDs.Enterprise_WaitingListAutomaticallyStartNewDictationOwnOnly).BoolValue; }
        }

        internal bool Ent_DataExchangeFileCreationDuringDictationWorkflowEnabled
        {
            // Fixed value, not read from the store.
            get { return false; }
        }

        internal string Ent_DataExchangeFolderPath
        {
            get
            {
                // Null or empty stored paths are returned unchanged. Only a non-empty path goes
                // through DirectoryHelper.resolvePath, which is handed a second read of the same
                // item.
                var path = UserSettController.I.getStringItem(SettingIDs.Enterprise_DataExchangeFolderPath).Value;
                if(!String.IsNullOrEmpty(path))
                    return DirectoryHelper.resolvePath(UserSettController.I.getStringItem(SettingIDs.Enterprise_DataExchangeFolderPath).Value);
                return path;
            }
        }

        internal string COMMON_ARCHIVE_PATH
        {
            // The role selects AUTH_ARCHIVE_FOLDER or TRAN_ARCHIVE_FOLDER, and the path goes
            // through GetFolderPathForType, so it may be a web drive path.
            // COMMON_LOCAL_ARCHIVE_PATH below always takes the local folder.
            get { return GetFolderPathForType(RoleInfo.IsAuthor ? FolderType.AUTH_ARCHIVE_FOLDER : FolderType.TRAN_ARCHIVE_FOLDER); }
        }

        internal string COMMON_LOCAL_ARCHIVE_PATH
        {
            get { return GetLocalFolderPathForType(RoleInfo.IsAuthor ? FolderType.AUTH_ARCHIVE_FOLDER : FolderType.TRAN_ARCHIVE_FOLDER); }
        }

        internal string USER_TEMP_PATH
        {
            // Uses the TEMP_FOLDER item's Path directly, so it expects that item to exist. The
            // folder properties below resolve an empty path instead when their item is missing.
            get { return DirectoryHelper.resolvePath(UserSettController.I.getFolderItem(FolderType.TEMP_FOLDER).Path); }
        }

        internal string USER_BACKUP_PATH
        {
            get
            {
                // A missing BACKUP_FOLDER item becomes "" before resolvePath. The same
                // null-to-empty step is repeated for the local work, inbox, outbox and sent
                // folders, in USER_ADAPTATION_FOLDER_PATH and in GetLocalFolderPathForType.
                var folderItem = UserSettController.I.getFolderItem(FolderType.BACKUP_FOLDER);
                return DirectoryHelper.resolvePath(folderItem == null ? "" : folderItem.Path);
            }
        }

        internal string USER_LOCALWORK_PATH
        {
            get
            {
                var folderItem = UserSettController.I.getFolderItem(FolderType.LOCAL_WORK_FOLDER);
                return DirectoryHelper.resolvePath(folderItem == null ? "" : folderItem.Path);
            }
        }

        internal string USER_INBOX_PATH
        {
            get
            {
                var folderItem = UserSettController.I.getFolderItem(FolderType.INBOX_FOLDER);
                return DirectoryHelper.resolvePath(folderItem == null ? "" : folderItem.Path);
            }
        }

        internal string USER_OUTBOX_PATH
        {
            get
            {
                var folderItem = UserSettController.I.getFolderItem(FolderType.OUTBOX_FOLDER);
                return DirectoryHelper.resolvePath(folderItem == null ? "" : folderItem.Path);
            }
        }

        internal string USER_SENT_FOLDER_PATH
        {
            get
            {
                var folderItem = UserSettController.I.getFolderItem(FolderType.SENT_FOLDER);
                return DirectoryHelper.resolvePath(folderItem == null ? "" : folderItem.Path);
            }
        }

        internal string TRAN_SUSPENDED_FOLDER_PATH
        {
            // Goes through GetFolderPathForType, so it prefers the web drive folder of the same
            // kind when the web drive is enabled. The same holds for the three paths that follow.
            get { return GetFolderPathForType(FolderType.TRAN_SUSPENDED_FOLDER); }
        }

        internal string TRAN_PENDING_FOLDER_PATH
        {
            get { return GetFolderPathForType(FolderType.TRAN_PENDING_FOLDER); }
        }

        internal string AUTH_SUSPENDED_FOLDER_PATH
        {
            get { return GetFolderPathForType(FolderType.AUTH_SUSPENDED_FOLDER); }
        }

        internal string AUTH_FINISH_FOLDER_PATH
        {
            get { return GetFolderPathForType(FolderType.AUTH_FINISH_FOLDER); }
        }

        internal string USER_ADAPTATION_FOLDER_PATH
        {
            get
            {
                // The adaptation folder is looked up by a fixed string ID rather than a FolderType
                // value. One ID is used for the author role and another for every other role.
                var adaptationFolder = RoleInfo.IsAuthor ? "adaptationfoldidauth23zt5fzu3gpo" : "adaptationfoldidtran8fgh4j75sh16";
                var folderItem = UserSettController.I.getFolderItem(adaptationFolder);
                return DirectoryHelper.resolvePath(folderItem == null ? "" : folderItem.Path);
            }
        }

        private WebDriveFolderTypes GetWebDriveFolderTypeByLocalFolderType(FolderType localFolderType)
        {
            // Both archive types map to Archive, AUTH_FINISH_FOLDER and TRANSCRIBE_FINISHED_FOLDER
            // map to Finished, and both suspended types map to Suspended. Only TRAN_PENDING_FOLDER
            // maps to Pending.
            if (localFolderType == FolderType.AUTH_ARCHIVE_FOLDER || localFolderType == FolderType.TRAN_ARCHIVE_FOLDER)
                return WebDriveFolderTypes.Archive;
            if (localFolderType == FolderType.AUTH_FINISH_FOLDER || localFolderType == FolderType.TRANSCRIBE_FINISHED_FOLDER)
                return WebDriveFolderTypes.Finished;
            if (localFolderType == FolderType.GENERIC_FOLDER)
                return WebDriveFolderTypes.Generic;
            if (localFolderType == FolderType.TRAN_PENDING_FOLDER)
                return WebDriveFolderTypes.Pending;
            if (localFolderType == FolderType.AUTH_SUSPENDED_FOLDER || localFolderType == FolderType.TRAN_SUSPENDED_FOLDER)
                return WebDriveFolderTypes.Suspended;

            // Any other type throws, for example INBOX_FOLDER. GetFolderPathForType catches this,
            // but GetWebDriveFolderPathForType, the web drive branch of
            // GetAppropriateFolderPathForDictation and GetFoldersForType pass it on to their
            // callers.
            throw new Exception("Unsupported folder type: " + localFolderType);
        }

        internal string GetFolderPathForType(FolderType localFolderType)
        {
            // The web drive path is preferred whenever the web drive is enabled. Only an
            // exception, such as an unmapped folder type, sends control to the local folder. An
            // empty web drive path is returned as the empty string and does not fall back.
            if (ObjectFactory.GetInstance<WebDriveSettingsController>().IsWebDriveEnabled)
            {
                try
                {
                    return GetWebDriveFolderPathForType(localFolderType);
                }
                catch
                {
                    // just return the local folder
                }
            }
            return GetLocalFolderPathForType(localFolderType);
        }

        internal string GetWebDriveFolderPathForType(FolderType localFolderType)
        {
            // Returns the web drive path with a trailing backslash added when it is missing. When
            // the controller gives null or an empty path, string.Empty is returned.
            var webDriveFolderPath = ObjectFactory.GetInstance<WebDriveSettingsController>().GetSELiveFolderPath(GetWebDriveFolderTypeByLocalFolderType(localFolderType));
            if (!String.IsNullOrEmpty(webDriveFolderPath))
                return DirectoryHelper.addMissingBackslash(webDriveFolderPath);
            return string.Empty;
        }

        internal string GetLocalFolderPathForType(FolderType localFolderType)
        {
            // A missing item gives "" before resolvePath, so this returns whatever resolvePath
            // makes of an empty path rather than throwing.
            var folderItem = UserSettController.I.getFolderItem(localFolderType);
            return DirectoryHelper.resolvePath(folderItem == null ? "" : folderItem.Path);
        }

        internal string GetAppropriateFolderPathForDictation(string dictationFilePath, FolderType localFolderType)
        {
            // Decides the storage from the dictation's own path, not from whether the web drive is
            // enabled. A local dictation therefore gets the local folder even while the web drive
            // is on.
            return GetAppropriateFolderPathForDictation(ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(dictationFilePath), localFolderType);
        }

        internal string GetAppropriateFolderPathForDictation(bool isWebDrive, FolderType localFolderType)
        {
            // No fallback here: a web drive dictation gets the web drive path or string.Empty, and
            // an unmapped type throws from the mapping helper.
            if (!isWebDrive)
                return GetLocalFolderPathForType(localFolderType);
            else
                return GetWebDriveFolderPathForType(localFolderType);
        }

        internal FolderItem[] GetFoldersForType(FolderType localFolderType, bool isWebDrive)
        {
            // For the web drive, the folder list comes from WebDriveSettingsController for the
            // mapped folder kind. An unmapped local type throws before any list is built.
            if (isWebDrive)
            {
                var virtualFolders = new Dictionary<String, String>();
                virtualFolders = ObjectFactory.GetInstance<WebDriveSettingsController>().GetSELiveFoldersForType(GetWebDriveFolderTypeByLocalFolderType(localFolderType));
                var list = new List<FolderItem>();
                foreach (var virtualFolder in virtualFolders)
                {
                    // Each dictionary entry becomes a FolderItem built from an empty string, the
                    // requested local type, the entry's value and then its key, in that order.
                    list.Add(new FolderItem(
                        "",
                        localFolderType,
                        virtualFolder.Value,
                        virtualFolder.Key
                    ));
                }
                return list.ToArray();
            }
            // Outside the web drive, the store's folder items for the type are returned as they
            // are, without resolving their paths.
            return UserSettController.I.getFolderItems(localFolderType);
        }
    }
}
