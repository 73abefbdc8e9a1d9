/*
 * Builds, on first use, a table mapping each toolbar functionality to its menu functionality ID
 * and handler, and answers lookups in that table by ID. The application role decides which entries
 * the table gets. ToolbarSettings stores the toolbar layout in user settings as a Base64 string
 * holding the XML-serialized layout text. The setting key depends on the application level, and
 * the default layout is written on the first read that finds no value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SpExec.Functionality.Main;
using SpExec.Common.Environment;
using SpExec.Common.Tools;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Functionality;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Properties;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement 
{
    public static class ToolbarFunctionalityBindings
    {
      /// <summary>
      /// Public and readonly: the reference cannot be replaced, but any caller can still add or
      /// remove entries in the dictionary.
      /// </summary>
      public static readonly Dictionary<MainFunctionality, FunctionalityBinding> FunctionalityBindings;

      /// <summary>
      /// Runs once, before the first use of the class, so the role is read a single time and later
      /// role changes do not alter the table. Dictionary.Add throws on a duplicate key. An
      /// exception here becomes a TypeInitializationException, and the class is then unusable for
      /// the rest of the process.
      /// </summary>
      static ToolbarFunctionalityBindings()
      {
        FunctionalityBindings = new Dictionary<MainFunctionality, FunctionalityBinding>();

        // The Author role gets the entries for creating, dictating, SR training, splitting, device
        // settings and FTP upload. Every other role gets only Transcribe and Carousel from this
        // branch.
        if (ApplicationInfo.I.Role == Role.Author)
        {
          FunctionalityBindings.Add(MainFunctionality.CreateDictation, new FunctionalityBinding(FunctionalityID.MNU_FILE_CREATE_DICTATION.ID, FunctionalityHandlers.createNewDictation));
          FunctionalityBindings.Add(MainFunctionality.CreateDictationWithSR, new FunctionalityBinding(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR.ID, FunctionalityHandlers.CreateNewDictationWithSR));
          // processExistingDictation is also bound to Transcribe in the other branch under a
          // different functionality ID. Only one of the two entries exists at a time, because the
          // branches exclude each other.
          FunctionalityBindings.Add(MainFunctionality.Dictate, new FunctionalityBinding(FunctionalityID.MNU_FILE_AUTHOR_DICTATE.ID, FunctionalityHandlers.processExistingDictation));
          FunctionalityBindings.Add(MainFunctionality.CreateSequencedDictation, new FunctionalityBinding(FunctionalityID.MNU_FILE_CREATE_SEQUENCED_DICTATION.ID, FunctionalityHandlers.createNewSequencedDictation));
          FunctionalityBindings.Add(MainFunctionality.StartAdaptation, new FunctionalityBinding(FunctionalityID.MNU_SR_START_ADAPTATION.ID, FunctionalityHandlers.StartAdaptation));
          FunctionalityBindings.Add(MainFunctionality.TrainUser, new FunctionalityBinding(FunctionalityID.MNU_SR_TRAIN_USER.ID, FunctionalityHandlers.TrainUser));
          FunctionalityBindings.Add(MainFunctionality.SplitDictation, new FunctionalityBinding(FunctionalityID.MNU_EDIT_SPLIT_DICT.ID, FunctionalityHandlers.SplitDictation));
          FunctionalityBindings.Add(MainFunctionality.SpeechMikeSettings, new FunctionalityBinding(FunctionalityID.MNU_SETT_SPEECHMIKE_SETTINGS.ID, FunctionalityHandlers.ShowSpeechMikeSettings));
          FunctionalityBindings.Add(MainFunctionality.SpeechOneSettings, new FunctionalityBinding(FunctionalityID.MNU_SETT_SPEECHONE_DEVICE_SETTINGS.ID, FunctionalityHandlers.ShowSpeechOneSettings));
          FunctionalityBindings.Add(MainFunctionality.UploadFtp, new FunctionalityBinding(FunctionalityID.MNU_FILE_UPLOAD_FTP.ID, FunctionalityHandlers.manualFTPDictationIfPossible));
        }
        else
        {
          FunctionalityBindings.Add(MainFunctionality.Transcribe, new FunctionalityBinding(FunctionalityID.MNU_FILE_TRANS_TRANSCRIBE.ID, FunctionalityHandlers.processExistingDictation));
          FunctionalityBindings.Add(MainFunctionality.Carousel, new FunctionalityBinding(FunctionalityID.MNU_VIEW_CAROUSEL.ID, FunctionalityHandlers.DisplayCarousel));
        }

        // Entries from here on are added for every role.
        FunctionalityBindings.Add(MainFunctionality.SendEmail, new FunctionalityBinding(FunctionalityID.MNU_FILE_SEND_EMAIL.ID, FunctionalityHandlers.manualEMailDictationIfPossible));
        FunctionalityBindings.Add(MainFunctionality.AddToSpeechRecognitionQueue, new FunctionalityBinding(FunctionalityID.MNU_FILE_ADD_TO_SPEECH_RECOGNITION_QUEUE.ID, FunctionalityHandlers.SendSelectedDictationsToInternalSrQueue));
        FunctionalityBindings.Add(MainFunctionality.OpenDocument, new FunctionalityBinding(FunctionalityID.MNU_EDIT_OPEN_DOCUMENT.ID, FunctionalityHandlers.openDocument));
        FunctionalityBindings.Add(MainFunctionality.AttachDocument, new FunctionalityBinding(FunctionalityID.MNU_EDIT_ATTACH_DOCUMENT.ID, FunctionalityHandlers.attachDocument));
        FunctionalityBindings.Add(MainFunctionality.Encrypt, new FunctionalityBinding(FunctionalityID.MNU_FILE_ENCRYPT_SELECTED.ID, FunctionalityHandlers.encryptSelectedDictations));
        FunctionalityBindings.Add(MainFunctionality.Decrypt, new FunctionalityBinding(FunctionalityID.MNU_FILE_DECRYPT_SELECTED.ID, FunctionalityHandlers.decryptSelectedDictations));
        FunctionalityBindings.Add(MainFunctionality.DetachDocument, new FunctionalityBinding(FunctionalityID.MNU_EDIT_DETACH_DOCUMENT.ID, FunctionalityHandlers.detachDocument));
        FunctionalityBindings.Add(MainFunctionality.SpeechRecognitionSettings, new FunctionalityBinding(FunctionalityID.MNU_SR_SETTINGS.ID, FunctionalityHandlers.ShowGenSettSRPage));
        FunctionalityBindings.Add(MainFunctionality.SendReceiveNow, new FunctionalityBinding(FunctionalityID.MNU_FILE_SEND_RECEIVE_NOW.ID, FunctionalityHandlers.sendNow));
        FunctionalityBindings.Add(MainFunctionality.PlaySpecialInstruction, new FunctionalityBinding(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID, FunctionalityHandlers.hiddenPlaySelectedDictationSpecialInstruction));
        FunctionalityBindings.Add(MainFunctionality.Convert, new FunctionalityBinding(FunctionalityID.MNU_FILE_CONVERT.ID, FunctionalityHandlers.convertSelectedDictations));
        FunctionalityBindings.Add(MainFunctionality.DpmSettings, new FunctionalityBinding(FunctionalityID.MNU_SETT_DPM_SETTINGS.ID, FunctionalityHandlers.ShowDpmSettings));
        FunctionalityBindings.Add(MainFunctionality.DpmDownload, new FunctionalityBinding(FunctionalityID.MNU_FILE_START_DPM_DOWNLOAD.ID, FunctionalityHandlers.performDPMManualDownload));
        FunctionalityBindings.Add(MainFunctionality.SpeechAirSettings, new FunctionalityBinding(FunctionalityID.MNU_SETT_SPEECHAIR_SETTINGS.ID, FunctionalityHandlers.ShowSpeechAirSettings));
        FunctionalityBindings.Add(MainFunctionality.FootControlSettings, new FunctionalityBinding(FunctionalityID.MNU_SETT_FOOTCONTROL_SETTINGS.ID, FunctionalityHandlers.ShowFootControlSettings));
        FunctionalityBindings.Add(MainFunctionality.PlayStop, new FunctionalityBinding(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID, FunctionalityHandlers.hiddenPlaySelectedDictation));
        FunctionalityBindings.Add(MainFunctionality.Properties, new FunctionalityBinding(FunctionalityID.MNU_EDIT_DICT_PROPERTIES.ID, FunctionalityHandlers.showDictationPropertiesDialog));
        FunctionalityBindings.Add(MainFunctionality.Delete, new FunctionalityBinding(FunctionalityID.MNU_EDIT_DELETE_DICT.ID, FunctionalityHandlers.deleteSelectedDictations));
        FunctionalityBindings.Add(MainFunctionality.Rename, new FunctionalityBinding(FunctionalityID.MNU_EDIT_RENAME_DICT.ID, FunctionalityHandlers.renameSelectedDictation));
        FunctionalityBindings.Add(MainFunctionality.CopyToFolder, new FunctionalityBinding(FunctionalityID.MNU_EDIT_COPY_TO_FOLDER.ID, FunctionalityHandlers.copySelectedDictations));
        FunctionalityBindings.Add(MainFunctionality.MoveToFolder, new FunctionalityBinding(FunctionalityID.MNU_EDIT_MOVE_TO_FOLDER.ID, FunctionalityHandlers.moveSelectedDictations));
        FunctionalityBindings.Add(MainFunctionality.ChangeState, new FunctionalityBinding(FunctionalityID.MNU_EDIT_CHANGE_STATE.ID, FunctionalityHandlers.changeSelectedDictationState));
        FunctionalityBindings.Add(MainFunctionality.GeneralSettings, new FunctionalityBinding(FunctionalityID.MNU_SETT_GENERAL.ID, FunctionalityHandlers.showGeneralSettingsDialog));
        FunctionalityBindings.Add(MainFunctionality.Refresh, new FunctionalityBinding(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER.ID, FunctionalityHandlers.synchronize));
        FunctionalityBindings.Add(MainFunctionality.HelpContents, new FunctionalityBinding(FunctionalityID.MNU_HELP_CONTENTS.ID, FunctionalityHandlers.showHelpContents));
        FunctionalityBindings.Add(MainFunctionality.ImportDictation, new FunctionalityBinding(FunctionalityID.MNU_FILE_IMPORT_DICT.ID, FunctionalityHandlers.showImportDictationDialog));
        FunctionalityBindings.Add(MainFunctionality.Search, new FunctionalityBinding(FunctionalityID.MNU_VIEW_SEARCH.ID, FunctionalityHandlers.showSearchPanel));
        FunctionalityBindings.Add(MainFunctionality.WebDriveStart, new FunctionalityBinding(FunctionalityID.FUNC_WEBDRIVE_START.ID, FunctionalityHandlers.StartWebDrive));
        FunctionalityBindings.Add(MainFunctionality.WebDriveSettings, new FunctionalityBinding(FunctionalityID.FUNC_WEBDRIVE_SETTINGS.ID, FunctionalityHandlers.ShowWebDriveSettings));
        FunctionalityBindings.Add(MainFunctionality.WebDriveConnect, new FunctionalityBinding(FunctionalityID.FUNC_WEBDRIVE_CONNECT.ID, FunctionalityHandlers.GoOnline));
        FunctionalityBindings.Add(MainFunctionality.WebDriveUploads, new FunctionalityBinding(FunctionalityID.FUNC_WEBDRIVE_UPLOADS.ID, FunctionalityHandlers.toggleShowUploadQueue));
        FunctionalityBindings.Add(MainFunctionality.SendForTranscriptionService, new FunctionalityBinding(FunctionalityID.MNU_EDIT_SEND_FOR_TRANSCRIPTION_SERVICE.ID, FunctionalityHandlers.SendSelectedDictationsForTranscriptionService));
        FunctionalityBindings.Add(MainFunctionality.RecallFromTranscriptionService, new FunctionalityBinding(FunctionalityID.MNU_EDIT_RECALL_FROM_TRANSCRIPTION_SERVICE.ID, FunctionalityHandlers.PerformRecallFromTS));
        FunctionalityBindings.Add(MainFunctionality.SendForSpeechRecognition, new FunctionalityBinding(FunctionalityID.MNU_EDIT_SEND_FOR_SPEECHLIVE_SPEECH_RECOGNITION.ID, FunctionalityHandlers.SendSelectedDictationsForVoiceRecognition));
        FunctionalityBindings.Add(MainFunctionality.GoToSpeechLive, new FunctionalityBinding(FunctionalityID.FUNC_WEBDRIVE_GO_TO_SPEECHLIVE.ID, FunctionalityHandlers.ShowGoToSpeechLive));
        FunctionalityBindings.Add(MainFunctionality.DiscoverMore, new FunctionalityBinding(FunctionalityID.MNU_DISCOVER_MORE_SELIVE.ID, FunctionalityHandlers.ShowDiscoverMore));
      }

      /// <summary>
      /// Searches the values linearly by functionality ID, because the dictionary is keyed by
      /// MainFunctionality rather than by ID. Returns false for an ID with no entry, including
      /// null.
      /// </summary>
      public static bool HasFunctionalityBinding(string functionalityID)
      {
        Trace.LogEnter("ToolbarFunctionalityBindings", "HasFunctionalityBinding", "{0}", functionalityID);
        return FunctionalityBindings.Where(x => x.Value.FunctionalityID == functionalityID).Count() > 0;
      }

      /// <summary>
      /// First() throws InvalidOperationException when no entry has the given ID, so callers should
      /// check HasFunctionalityBinding first. Each ID in the table appears only once, so the match
      /// is unique.
      /// </summary>
      public static MainFunctionality GetFunctionality(string functionalityID)
      {
        Trace.LogEnter("ToolbarFunctionalityBindings", "GetFunctionality", "{0}", functionalityID);
        return FunctionalityBindings.Where(x => x.Value.FunctionalityID == functionalityID).First().Key;
      }
    }

    class ToolbarSettings
    {
      /// <summary>
      /// Returns the layout XML text. The stored value goes through two encodings: XML
      /// serialization of the string, then Base64. For example, an empty setting is filled with the
      /// Base64 of the serialized DefaultToolbarXml, saved, and then decoded back into
      /// DefaultToolbarXml itself.
      /// </summary>
      internal string GetToolbarSettings()
      {
        Trace.LogEnter("ToolbarSettings", "GetToolbarSettings");
        // Throws if the application level has no setting key (see GetAppSpecificSettingID).
        string settingValue = UserSettController.I.getStringItem(GetAppSpecificSettingID()).Value;
        // Both null and empty count as "never set", so a cleared setting is also reset to the
        // default layout.
        if (string.IsNullOrEmpty(settingValue))
        {
          settingValue = Base64Helper.ToBase64WithXmlSerializer(AppSpecificResources.DefaultToolbarXml);
          UserSettController.I.setStringItemValue(GetAppSpecificSettingID(), settingValue, false);
        }
        // The decode uses the same serializer and type as the encode, so a value saved by
        // SetToolbarSettings reads back unchanged.
        return Base64Helper.FromBase64WithXmlSerializer<string>(settingValue);
      }

      /// <summary>
      /// Turns the group descriptors into layout XML and encodes it exactly as the getter expects.
      /// It writes to the settings object it is given, not through UserSettController.I as
      /// GetToolbarSettings does.
      /// </summary>
      internal void SetToolbarSettings(Common.UserSettings.UserSettings settings, IEnumerable<Group> descriptors)
      {
        Trace.LogEnter("ToolbarSettings", "SetToolbarSettings");
        settings.setItem(GetAppSpecificSettingID(), Base64Helper.ToBase64WithXmlSerializer(new SpExec.Functionality.Main.ToolbarXml.ToolbarXml().GetXml(descriptors)));
      }

      /// <summary>
      /// Standard, Pro and Enterprise each use their own setting key, so their toolbar layouts are
      /// stored separately. Any other level throws InvalidOperationException, which reaches the
      /// callers of both the getter and the setter.
      /// </summary>
      private SettingID GetAppSpecificSettingID()
      {
        Trace.LogEnter("ToolbarSettings", "GetAppSpecificSettingID");
        if (ApplicationInfo.I.Level == ApplicationLevel.Standard)
        {
          return SettingIDs.WL_ToolbarItemsVisibilityStandard;
        }
        if (ApplicationInfo.I.Level == ApplicationLevel.Pro)
        {
          return SettingIDs.WL_ToolbarItemsVisibilityPro;
        }
        if (ApplicationInfo.I.Level == ApplicationLevel.Enterprise)
        {
          return SettingIDs.WL_ToolbarItemsVisibilityEnterprise;
        }
        throw new InvalidOperationException("Unknown application type");
      }
    }
}
