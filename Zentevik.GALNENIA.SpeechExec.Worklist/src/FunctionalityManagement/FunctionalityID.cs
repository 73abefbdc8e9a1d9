using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// This class is a container for all functionality ids (strings).
    /// </summary>
    internal class FunctionalityID
    {
        /// <summary>
        /// Full identifier used for equality, hashing and ToString. For every instance built
        /// through the one-argument constructor it ends in a fresh GUID, so it changes on every run
        /// of the process and cannot serve as a stable key outside it.
        /// </summary>
        private string m_ID;
        /// <summary>
        /// The idBase exactly as passed, with no GUID suffix. Several instances can share this
        /// value while their IDs differ, so use it only for looking up localized strings, never to
        /// tell instances apart.
        /// </summary>
        private string m_LocalizationID;
        /// <summary>
        /// Only setType assigns this field. An instance that never calls setType, which is every
        /// plain FunctionalityID here, keeps the enum's default value of zero.
        /// </summary>
        private enFunctionalityType m_Type;

        /// <summary>
        /// Constructor. Sets the id of this functionality item.
        /// </summary>
        internal FunctionalityID(string idBase, bool bAddGuid)
        {
            // The localization key is taken before any suffix is added, so text lookups keep
            // working even though the ID is made unique.
            m_LocalizationID = idBase;
            // With bAddGuid true, "N" formatting appends an underscore and 32 hex digits with no
            // dashes, e.g. "MNU_EDIT_CUT" becomes "MNU_EDIT_CUT_" followed by 32 hex characters.
            // With bAddGuid false, ID equals idBase, so two instances built from the same idBase
            // would compare equal. String concatenation never yields null, so m_ID is never null
            // even if idBase is null.
            m_ID = idBase + (bAddGuid ? "_" + Guid.NewGuid().ToString("N") : "");
        }

        /// <summary>
        /// Every named instance below is created through this path and so gets a GUID suffix. Two
        /// fields built from the same idBase are therefore distinct commands that share one
        /// localization key.
        /// </summary>
        internal FunctionalityID(string idBase) : this(idBase, true)
        {
        }
        /// <summary>
        /// Constructor - standard.
        /// </summary>
        internal FunctionalityID() : this("")
        {
        }

        /// <summary>
        /// returns the id of this functionality item
        /// </summary>
        internal string ID
        {
            // Includes the GUID suffix. Do not persist this value or compare it against a literal
            // like "MNU_EDIT_CUT"; compare against the static field instead.
            get { return m_ID; }
        }  // End of property ID.

        /// <summary>
        /// returns the id of the localized strings for this Funcitonality item
        /// </summary>
        internal string LocalizationID
        {
            // Same as the idBase passed to the constructor, e.g. "PR_CREATE_INDEX_MARKER" for
            // PR_CREATE_NEW_INDEX_MARKER. The resource key is the string, not the field name.
            get { return m_LocalizationID; }
        }

        /// <summary>
        /// Virtual so derived identifiers can report a different type. isStandardType reads the
        /// field directly, so an override here does not change that check.
        /// </summary>
        internal virtual enFunctionalityType FunctionType
        {
            // For instances that never called setType, this returns the enum default.
            get { return m_Type; }
        }

        /// <summary>
        /// Protected so only derived identifier classes, from their constructors, fix the command
        /// type. There is no public way to change it afterwards.
        /// </summary>
        protected void setType(enFunctionalityType type)
        {
            m_Type = type;
        }

        /// <summary>
        /// Throws NullReferenceException when funcID is null, because the field is read without a
        /// check.
        /// </summary>
        internal static bool isStandardType(FunctionalityID funcID)
        {
            // Reads the private field rather than FunctionType, so an overridden FunctionType
            // property is ignored here.
            return funcID.m_Type == enFunctionalityType.Standard;
        }

        /// <summary>
        /// Identity is the full ID alone. Type, localization key and ChangeBy take no part, and an
        /// instance of a derived class equals a base instance with the same ID.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The "as" cast makes null or any non-FunctionalityID argument compare unequal instead
            // of throwing.
            FunctionalityID other = obj as FunctionalityID;
            // Ordinal string comparison. Because IDs carry a per-instance GUID, in practice each
            // instance equals only itself.
            return other != null && m_ID == other.m_ID;
        }

        /// <summary>
        /// Must stay consistent with Equals, since both use only m_ID; instances are likely used as
        /// dictionary or hash set keys. m_ID is never null, so this never throws.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash differs between runs because the GUID differs. Do not store it.
            return m_ID.GetHashCode();
        }

        /// <summary>
        /// Returns the unique ID, not the localization key, so this output is unsuitable as display
        /// text.
        /// </summary>
        public override string ToString()
        {
            // Shows the GUID suffix when written to logs or bound to UI.
            return ID;
        }

        #region New Functionality Id's (ToolBar Buttons)
        /// <summary>
        /// Shares the key "MNU_FILE_SEND_RECEIVE_NOW" with MNU_FILE_SEND_RECEIVE_NOW further down,
        /// so both show the same localized text. Because each gets its own GUID, the toolbar icon
        /// and the menu item are separate, unequal commands.
        /// </summary>
        internal static readonly FunctionalityID ICON_FILE_SEND_RECEIVE_NOW = new FunctionalityID("MNU_FILE_SEND_RECEIVE_NOW");
        #endregion

        /******************************* menus **********************************************************/

        /// <summary>
        /// FormMain, File, button click: create a new dictation
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_CREATE_DICTATION = new FunctionalityID("MNU_FILE_CREATE_DICTATION");

        /// <summary>
        /// FormMain, File, button click: create a new dictation, together with SR profile
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_CREATE_DICTATION_WITH_SR =
            new FunctionalityID("MNU_FILE_CREATE_DICTATION_WITH_SR");

        /// <summary>
        /// FormMain, File, button click: Perform adaptation
        /// </summary>
        internal static readonly FunctionalityID MNU_SR_TRAIN_USER = new FunctionalityID("MNU_SR_TRAIN_USER");

        /// <summary>
        /// FormMain, File, button click: Control SR and SR Settings
        /// </summary>
        internal static readonly FunctionalityID MNU_SR_SETTINGS = new FunctionalityID("MNU_SR_SETTINGS");

        /// <summary>
        /// FormMain, File, button click: Start background recognition queue
        /// </summary>
        internal static readonly FunctionalityID MNU_SR_START_OFFLINE_RECOGNITION_QUEUE =
            new FunctionalityID("MNU_SR_START_OFFLINE_RECOGNITION_QUEUE");

        /// <summary>
        /// FormMain, File, button click: Stop background recognition queue
        /// </summary>
        internal static readonly FunctionalityID MNU_SR_STOP_OFFLINE_RECOGNITION_QUEUE =
            new FunctionalityID("MNU_SR_STOP_OFFLINE_RECOGNITION_QUEUE");

        /// <summary>
        /// FormMain, File, button click: Add selected dictation(s) to speech recognition queue
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_ADD_TO_SPEECH_RECOGNITION_QUEUE =
            new FunctionalityID("MNU_FILE_ADD_TO_SPEECH_RECOGNITION_QUEUE");

        /// <summary>
        /// FormMain, File, button click: Start adaptation
        /// </summary>
        internal static readonly FunctionalityID MNU_SR_START_ADAPTATION =
            new FunctionalityID("MNU_SR_START_ADAPTATION");

        /// <summary>
        /// FormMain, File, button click: create a sequenced dictation
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_CREATE_SEQUENCED_DICTATION =
            new FunctionalityID("MNU_FILE_CREATE_SEQUENCED_DICTATION");

        /// <summary>
        /// FormMain, File, button click: dictate the selected task
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_AUTHOR_DICTATE = new FunctionalityID("MNU_FILE_AUTHOR_DICTATE");

        /// <summary>
        /// FormMain, File, button click: transcribe the selected task
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_TRANS_TRANSCRIBE = new FunctionalityID("MNU_FILE_TRANS_TRANSCRIBE");

        /// <summary>
        /// FormMain, File, button click: send and receive now
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_SEND_RECEIVE_NOW = new FunctionalityID("MNU_FILE_SEND_RECEIVE_NOW");

        /// <summary>
        /// FormMain, File, button click: encrypt dictation file
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_ENCRYPT_SELECTED = new FunctionalityID("MNU_FILE_ENCRYPT_SELECTED");

        /// <summary>
        /// FormMain, File, button click: decrypt dictation file
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_DECRYPT_SELECTED = new FunctionalityID("MNU_FILE_DECRYPT_SELECTED");

        /// <summary>
        /// FormMain, File, button click: send as email with standard email program
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_SEND_EMAIL = new FunctionalityID("MNU_FILE_SEND_EMAIL");

        /// <summary>
        /// FormMain, File, button click: upload via ftp
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_UPLOAD_FTP = new FunctionalityID("MNU_FILE_UPLOAD_FTP");

        /// <summary>
        /// FormMain, File, button click: Do a speech recognition of the selected task with the external application def. in cfg.
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_EXTERNAL_SPEECH_RECOGNITION =
            new FunctionalityID("MNU_FILE_EXTERNAL_SPEECH_RECOGNITION");

        /// <summary>
        /// FormMain, File, button click: play or stop the selected task
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_PLAY_STOP_DICT_TOGGLE =
            new FunctionalityID("MNU_FILE_PLAY_STOP_DICT_TOGGLE");

        /// <summary>
        /// FormMain, File, button click: Open a notepad document containing the hints for the selected file
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_PLAY_SPEC_INSTR =
            new FunctionalityID("MNU_FILE_PLAY_SPEC_INSTR");

        /// <summary>
        /// FormMain, File, button click: Convert selected task to a different format (e.g. to WAV)
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_CONVERT = new FunctionalityID("MNU_FILE_CONVERT");

        /// <summary>
        /// FormMain, File, button click: import dictation(s)
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_IMPORT_DICT = new FunctionalityID("MNU_FILE_IMPORT_DICT");


        /// <summary>
        /// FormMain, File, button click: move selected task and attachments to webdrive folder
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_MOVE_FROM_LOCALWORK =
            new FunctionalityID("MNU_FILE_MOVE_FROM_LOCALWORK");

        /// <summary>
        /// FormMain, File, button click: manual start for downloading of selected dictation
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_START_DPM_DOWNLOAD =
            new FunctionalityID("MNU_FILE_START_DPM_DOWNLOAD");

        /// <summary>
        /// FormMain, File, button click: unpacking of a dictation from zip file
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_UNARCHIVE_DICTATION =
            new FunctionalityID("MNU_FILE_UNARCHIVE_DICTATION");

        /// <summary>
        /// FormMain, File, button click: to tray
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_MINIMIZE_APP = new FunctionalityID("MNU_FILE_MINIMIZE_APP");

        /// <summary>
        /// FormMain, File, button click: exit program
        /// </summary>
        internal static readonly FunctionalityID MNU_FILE_EXIT_APP = new FunctionalityID("MNU_FILE_EXIT_APP");

        /// <summary>
        /// FormMain, Menu Edit, button click: delete the selected item out of the queue
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_DELETE_DICT = new FunctionalityID("MNU_EDIT_DELETE_DICT");

        /// <summary>
        /// FormMain, Menu Edit, button click: rename the selected item
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_RENAME_DICT = new FunctionalityID("MNU_EDIT_RENAME_DICT");

        /// <summary>
        /// FormMain, Menu Edit, button click: cut selected item(s)
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_CUT = new FunctionalityID("MNU_EDIT_CUT");

        /// <summary>
        /// FormMain, Menu Edit, button click: copy selected item(s)
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_COPY = new FunctionalityID("MNU_EDIT_COPY");

        /// <summary>
        /// FormMain, Menu Edit, button click: paste selected item(s)
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_PASTE = new FunctionalityID("MNU_EDIT_PASTE");

        /// <summary>
        /// FormMain, Menu Edit, button click: select all items
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_SELECT_ALL = new FunctionalityID("MNU_EDIT_SELECT_ALL");

        /// <summary>
        /// FormMain, Menu Edit, button click: split dictation item
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_SPLIT_DICT = new FunctionalityID("MNU_EDIT_SPLIT_DICT");

        /// <summary>
        /// FormMain, Menu Edit, button click: Open the document (right button on the document column in work listview)
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_OPEN_DOCUMENT = new FunctionalityID("MNU_EDIT_OPEN_DOCUMENT");

        /// <summary>
        /// FormMain, Menu Edit, button click: Attach a document (right button on the document column in work listview)
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_ATTACH_DOCUMENT = new FunctionalityID("MNU_EDIT_ATTACH_DOCUMENT");

        /// <summary>
        /// FormMain, Menu Edit, button click: Detach a document (right button on the document column in work listview)
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_DETACH_DOCUMENT = new FunctionalityID("MNU_EDIT_DETACH_DOCUMENT");

        /// <summary>
        /// FormMain, Menu Edit, button click: Take over dictation file
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_TAKE_OVER_DICTATION =
            new FunctionalityID("MNU_EDIT_TAKE_OVER_DICTATION");

        /// <summary>
        /// FormMain, Menu Edit, button click: Copy selected item(s) to a different folder
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_COPY_TO_FOLDER = new FunctionalityID("MNU_EDIT_COPY_TO_FOLDER");

        /// <summary>
        /// FormMain, Menu Edit, button click: move selected item(s) to a different folder
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_MOVE_TO_FOLDER = new FunctionalityID("MNU_EDIT_MOVE_TO_FOLDER");

        /// <summary>
        /// FormMain, Menu Edit, button click: change state of selected item
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_CHANGE_STATE = new FunctionalityID("MNU_EDIT_CHANGE_STATE");

        /// <summary>
        /// FormMain, Menu Edit, button click: properties of selected item
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_DICT_PROPERTIES =
            new FunctionalityID("MNU_EDIT_DICT_PROPERTIES");

        /// <summary>
        /// FormMain, Menu Edit, button click: send dictation for transcription service
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_SEND_FOR_TRANSCRIPTION_SERVICE =
            new FunctionalityID("MNU_EDIT_SEND_FOR_TRANSCRIPTION_SERVICE");

        /// <summary>
        /// FormMain, Menu Edit, button click: retrieve a dictation from transcription service
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_RECALL_FROM_TRANSCRIPTION_SERVICE =
            new FunctionalityID("MNU_EDIT_RECALL_FROM_TRANSCRIPTION_SERVICE");
        /// <summary>
        /// FormMain, Menu Edit, button click: send dictation for Speech Recognition in the SpeechLive Context
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_SEND_FOR_SPEECHLIVE_SPEECH_RECOGNITION =
            new FunctionalityID("MNU_EDIT_SEND_FOR_SPEECHLIVE_SPEECH_RECOGNITION");

        /// <summary>
        /// FormMain, Menu Edit, button click: show delivery information for a dictation
        /// </summary>
        internal static readonly FunctionalityID MNU_EDIT_SHOW_DELIVERY_INFO =
            new FunctionalityID("MNU_EDIT_SHOW_DELIVERY_INFO");

        /******************************* folder menus *********************************************************/

        /// <summary>
        /// FormMain, Menu Folder, button click: create a new subfolder in local work
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_CREATE_SUB_FOLDER =
            new FunctionalityID("MNU_FOLDER_CREATE_SUB_FOLDER");


        /// <summary>
        /// FormMain, Menu Folder, button click: remove the selected folder from folder tree (if it is unused)
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_REMOVE_FROM_TREE =
            new FunctionalityID("MNU_FOLDER_REMOVE_FROM_TREE");

        /// <summary>
        /// FormMain, Menu Folder, button click: Delete the selected Work Folder (only localwork subfolders).
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_DELETE = new FunctionalityID("MNU_FOLDER_DELETE");

        /// <summary>
        /// FormMain, Menu Folder, button click: Rename the selected Work Folder (only localwork subfolders).
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_RENAME = new FunctionalityID("MNU_FOLDER_RENAME");

        /// <summary>
        /// FormMain, Menu Folder, button click: Open properties tab form for the selected local work folder
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_PROPERTIES = new FunctionalityID("MNU_FOLDER_PROPERTIES");

        /// <summary>
        /// FormMain, Folder tree button click: show folder properties of selected folder
        /// </summary>
        internal static readonly FunctionalityID MNU_TREE_FOLDER_PROPERTIES =
            new FunctionalityID("MNU_TREE_FOLDER_PROPERTIES");

        /// <summary>
        /// FormMain, Folder tree button click: remove the selected folder from folder tree (if it is unused)
        /// </summary>
        internal static readonly FunctionalityID MNU_TREE_REMOVE_FOLDER_FROM_TREE =
            new FunctionalityID("MNU_TREE_REMOVE_FOLDER_FROM_TREE");

        /// <summary>
        /// FormMain, Menu Folder, button click: make a backup of the entire folder on the webdrive and it all its subfolder
        /// </summary>
        internal static readonly FunctionalityID MNU_FOLDER_BACKUP_ENTIRE_WEBDRIVEFOLDER =
            new FunctionalityID("MNU_FOLDER_BACKUP_ENTIRE_WEBDRIVEFOLDER");

        /******************************* DPM menus *********************************************************/

        /// <summary>
        /// FormMain, DPM Folder tree button click: DPM hardware properties (SpeechMike or other hand mics)
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_CONFIG = new FunctionalityID("MNU_DPM_CONFIG");
        /// <summary>
        /// DPM folder properties wizard
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_WIZARD = new FunctionalityID("MNU_DPM_WIZARD");

        /// <summary>
        /// FormMain, DPM Folder tree button click: DPM settings from CFG file to hardware
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_UPLOAD_SETT_TO_DEVICE =
            new FunctionalityID("MNU_DPM_UPLOAD_SETT_TO_DEVICE");

        /// <summary>
        /// FormMain, DPM Folder tree button click: DPM settings from hardware to CFG file
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE =
            new FunctionalityID("MNU_DPM_DOWNLOAD_SETT_FROM_DEVICE");

        /// <summary>
        /// FormMain, DPM Folder tree button click: Export DPM dictation settings to a zip file
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_EXPORT_DPM_SETTINGS =
            new FunctionalityID("MNU_DPM_EXPORT_DPM_SETTINGS");

        /// <summary>
        /// FormMain, DPM Folder tree button click: Import DPM dictation settings from a zip file
        /// </summary>
        internal static readonly FunctionalityID MNU_DPM_IMPORT_DPM_SETTINGS =
            new FunctionalityID("MNU_DPM_IMPORT_DPM_SETTINGS");


        /// <summary>
        /// FormMain, DPM Folder tree button click: show folder properties of selected DPM folder
        /// </summary>
        internal static readonly FunctionalityID MNU_TREE_DPM_FOLDER_PROPERTIES =
            new FunctionalityID("MNU_TREE_DPM_FOLDER_PROPERTIES");



        /******************************* menus settings *********************************************************/

        /// <summary>
        /// FormMain, Settings, button click: SpeechExec configuration
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_GENERAL = new FunctionalityID("MNU_SETT_GENERAL");

        /// <summary>
        /// FormMain, Settings, button click: Operationg System audio capabilities.
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_OS_AUDIO_PROPERTIES =
            new FunctionalityID("MNU_SETT_OS_AUDIO_PROPERTIES");

        /// <summary>
        /// FormMain, Settings, button click: configuration of foot control devices.
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_FOOTCONTROL_SETTINGS =
            new FunctionalityID("MNU_SETT_FOOTCONTROL_SETTINGS");

        /// <summary>
        /// FormMain, Settings, button click: show the DPM settings dialog
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_DPM_SETTINGS = new FunctionalityID("MNU_SETT_DPM_SETTINGS");

        /// <summary>
        /// FormMain, Settings, button click: show the SpeechMike settings
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_SPEECHMIKE_SETTINGS =
            new FunctionalityID("MNU_SETT_SPEECHMIKE_SETTINGS");

        /// <summary>
        /// FormMain, Settings, button click: change drives and folder settings
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_FOLDER_SETTINGS = new FunctionalityID("MNU_SETT_FOLDER_SETTINGS");

        /// <summary>
        /// FormMain, Settings, button click: SpeechAir settings
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_SPEECHAIR_SETTINGS =
            new FunctionalityID("MNU_SETT_SPEECHAIR_SETTINGS");

        /// <summary>
        /// FormMain, Settings, button click: show the SpeechOne device settings
        /// </summary>
        internal static readonly FunctionalityID MNU_SETT_SPEECHONE_DEVICE_SETTINGS =
            new FunctionalityID("MNU_SETT_SPEECHONE_DEVICE_SETTINGS");

        /******************************* menus View *********************************************************/

        /// <summary>
        /// FormMain, View, button click: Carousel View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_CAROUSEL = new FunctionalityID("MNU_VIEW_CAROUSEL");

        /// <summary>
        /// FormMain, View, button click: Toolbar View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_TOOLBAR = new FunctionalityID("MNU_VIEW_TOOLBAR");

        /// <summary>
        /// FormMain, View, button click: Statusbar View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_STATUSBAR = new FunctionalityID("MNU_VIEW_STATUSBAR");

        /// <summary>
        /// FormMain, View, button click: Local Tree View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_TREE = new FunctionalityID("MNU_VIEW_TREE");

        /// <summary>
        /// FormMain, View, button click: Devices Tree View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_DEVICES_TREE = new FunctionalityID("MNU_VIEW_DEVICES_TREE");
        /// <summary>
        /// FormMain, View, button click: Recognition Panel View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_RECOGNITION_PANEL =
            new FunctionalityID("MNU_VIEW_RECOGNITION_PANEL");
        /// <summary>
        /// FormMain, View, button click: Filter Panel View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_FILTER_PANEL = new FunctionalityID("MNU_VIEW_FILTER_PANEL");
        /// <summary>
        /// FormMain, View, button click: Upload Queue View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_UPLOAD_QUEUE = new FunctionalityID("MNU_VIEW_UPLOAD_QUEUE");

        /// <summary>
        /// FormMain, View, button click: Show/Hide GridLines in the Work List View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_GRIDLINES = new FunctionalityID("MNU_VIEW_GRIDLINES");

        /// <summary>
        /// FormMain, View, button click: Rest User Interface
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_RESET_UI = new FunctionalityID("MNU_VIEW_RESET_UI");

        /// <summary>
        /// FormMain, View, button click: Refresh Actual Folder 
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_REFRESH_ACTUAL_FOLDER =
            new FunctionalityID("MNU_VIEW_REFRESH_ACTUAL_FOLDER");

        /// <summary>
        /// FormMain, View, button click: Refresh Actual Folder Without Cache
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_REFRESH_ACTUAL_FOLDER_WITHOUT_CACHE =
            new FunctionalityID("MNU_VIEW_REFRESH_ACTUAL_FOLDER_WITHOUT_CACHE");

        /// <summary>
        /// FormMain, View, button click: Open/Close Filtered View
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_FILTERED_VIEW = new FunctionalityID("MNU_VIEW_FILTERED_VIEW");

        /// <summary>
        /// FormMain, View, button click: Open Filter Edit Dialog
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_EDIT_FILTER = new FunctionalityID("MNU_VIEW_EDIT_FILTER");

        /// <summary>
        /// FormMain, View, button click: Open/Close Search Panel
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_SEARCH = new FunctionalityID("MNU_VIEW_SEARCH");

        /// <summary>
        /// FormMain, View, button click: Sort Selection(s) to List Top
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_SORT_TOP = new FunctionalityID("MNU_VIEW_SORT_TOP");

        /// <summary>
        /// FormMain, View, button click: Columns Dialog
        /// </summary>
        internal static readonly FunctionalityID MNU_VIEW_COLUMNS_DIALOG = new FunctionalityID("MNU_VIEW_COLUMNS_DIALOG");

        /// <summary>
        /// FormMain, hotkey, button click: show dictation properties
        /// </summary>
        internal static readonly FunctionalityID HOTKEY_SHOW_DICT_PROPERTIES =
            new FunctionalityID("HOTKEY_SHOW_DICT_PROPERTIES");

        /******************************* Help menu *********************************************************/

        /// <summary>
        /// FormMain, Menu Help, button click: show help chapter contents
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_CONTENTS = new FunctionalityID("MNU_HELP_CONTENTS");

        /// <summary>
        /// FormMain, Menu Help, button click: show About Box
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_ABOUT = new FunctionalityID("MNU_HELP_ABOUT");

        /// <summary>
        /// FormMain, Menu Help, button click: show Licensing Text
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_LICENSING = new FunctionalityID("MNU_HELP_LICENSING");

        /// <summary>
        /// FormMain, Menu Help, button click: show Privacy Text
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_PRIVACY = new FunctionalityID("MNU_HELP_PRIVACY");

        /// <summary>
        /// FormMain, Menu Help, button click: show system check
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_SYSTEM_CHECK = new FunctionalityID("MNU_HELP_SYSTEM_CHECK");

        /// <summary>
        /// FormMain, Menu Help, button click: show legal information
        /// </summary>
        internal static readonly FunctionalityID MNU_HELP_LEGAL_INFO = new FunctionalityID("MNU_HELP_LEGAL_INFO");

        /*******************************FormMain Context Menu Only *********************************************************/

        /// <summary>
        /// FormMain, Context Menu, 'Create top fodler'
        /// </summary>
        internal static readonly FunctionalityID MNU_TREE_CREATE_TOP_FOLDER =
            new FunctionalityID("MNU_TREE_CREATE_TOP_FOLDER");
        /// <summary>
        /// FormMain, Discover More Button : Open a pre-determined URL in browser
        /// </summary>
        internal static readonly FunctionalityID MNU_DISCOVER_MORE_SELIVE =
            new FunctionalityID("MNU_DISCOVER_MORE_SELIVE");

        /*****************************FormMain is visible check (not context menu) items ****************************/

        /// <summary>
        /// FormMain: flag internal use DPM
        /// </summary>
        internal static readonly FunctionalityID FUNC_DPM_AUTO_DOWNLOAD = new FunctionalityID("FUNC_DPM_AUTO_DOWNLOAD");

        /// <summary>
        /// FormMain: config DPM options
        /// </summary>
        internal static readonly FunctionalityID FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS =
            new FunctionalityID("FUNC_DPM_CONFIG_DOWNLOAD_SETTINGS");

        /// <summary>
        /// FormMain: internal use - to check if webdrive is started
        /// </summary>
        internal static readonly FunctionalityID FUNC_WEBDRIVE_START = new FunctionalityID("FUNC_WEBDRIVE_START");

        /// <summary>
        /// FormMain: Open Webdrive Settings
        /// </summary>
        internal static readonly FunctionalityID FUNC_WEBDRIVE_SETTINGS = new FunctionalityID("FUNC_WEBDRIVE_SETTINGS");

        /// <summary>
        /// FormMain: Open Webdrive Connect
        /// </summary>
        internal static readonly FunctionalityID FUNC_WEBDRIVE_CONNECT = new FunctionalityID("FUNC_WEBDRIVE_CONNECT");

        /// <summary>
        /// FormMain: Go to the connect screen of SpeechLive
        /// </summary>
        internal static readonly FunctionalityID FUNC_WEBDRIVE_GO_TO_SPEECHLIVE =
            new FunctionalityID("FUNC_WEBDRIVE_GO_TO_SPEECHLIVE");

        /// <summary>
        /// FormMain: Open the registered Webdrive folder in an Explorer
        /// </summary>
        internal static readonly FunctionalityID FUNC_WEBDRIVE_UPLOADS = new FunctionalityID("FUNC_WEBDRIVE_UPLOADS");

        /// <summary>
        /// FormMain: Function to perform auto-purge check
        /// </summary>
        internal static readonly FunctionalityID FUNC_AUTO_PURGE = new FunctionalityID("FUNC_AUTO_PURGE");

        /// <summary>
        /// FormMain: internal use for not customerized functinality: start transcription in workflow
        /// </summary>
        internal static readonly FunctionalityID FUNC_START_NEXT_TRANSCRIPTION =
            new FunctionalityID("FUNC_START_NEXT_TRANSCRIPTION");

        /// <summary>
        /// FormMain: show context sensitive help
        /// </summary>
        internal static readonly FunctionalityID FUNC_SHOW_F1_HELP = new FunctionalityID("FUNC_SHOW_F1_HELP");

        /// <summary>
        /// FormMain: refresh local work list view
        /// </summary>
        internal static readonly FunctionalityID FUNC_REFRESH_BY_HOTKEY = new FunctionalityID("FUNC_REFRESH_BY_HOTKEY");

        /// <summary>
        /// FormMain: work list cut items via ctrl+x hotkey
        /// </summary>
        internal static readonly FunctionalityID FUNC_CUT_BY_HOTKEY = new FunctionalityID("FUNC_CUT_BY_HOTKEY");

        /// <summary>
        /// FormMain: work list copy items via ctrl+c hotkey
        /// </summary>
        internal static readonly FunctionalityID FUNC_COPY_BY_HOTKEY = new FunctionalityID("FUNC_COPY_BY_HOTKEY");

        /// <summary>
        /// FormMain: work list paste items via ctrl+v hotkey
        /// </summary>
        internal static readonly FunctionalityID FUNC_PASTE_BY_HOTKEY = new FunctionalityID("FUNC_PASTE_BY_HOTKEY");

        /// <summary>
        /// Declared as FunctionalityID, but the runtime type is the audio subclass; callers must
        /// cast to reach ChangeBy. A positive step raises the value: +5 per invocation.
        /// </summary>
        internal static readonly FunctionalityID FUNC_VOLUME_UP =
            new AudioFeatureHotkeyableFunctionalityID("FUNC_VOLUME_UP", enFunctionalityType.Volume, 5);

        /// <summary>
        /// The negative step gives the direction: each invocation lowers playback volume by 5,
        /// mirroring FUNC_VOLUME_UP.
        /// </summary>
        internal static readonly FunctionalityID FUNC_VOLUME_DOWN =
            new AudioFeatureHotkeyableFunctionalityID("FUNC_VOLUME_DOWN", enFunctionalityType.Volume, -5);
        /// <summary>
        /// The Speed type with a step of +5; the direction comes from the sign, not from a separate
        /// type.
        /// </summary>
        internal static readonly FunctionalityID FUNC_SPEED_UP =
            new AudioFeatureHotkeyableFunctionalityID("FUNC_SPEED_UP", enFunctionalityType.Speed, 5);
        /// <summary>
        /// The Speed type with a step of −5; it pairs with FUNC_SPEED_UP under the same type.
        /// </summary>
        internal static readonly FunctionalityID FUNC_SPEED_DOWN =
            new AudioFeatureHotkeyableFunctionalityID("FUNC_SPEED_DOWN", enFunctionalityType.Speed, -5);
        /// <summary>
        /// The Tone type with a step of +5.
        /// </summary>
        internal static readonly FunctionalityID FUNC_TONE_UP =
            new AudioFeatureHotkeyableFunctionalityID("FUNC_TONE_UP", enFunctionalityType.Tone, 5);
        /// <summary>
        /// The Tone type with a step of −5.
        /// </summary>
        internal static readonly FunctionalityID FUNC_TONE_DOWN =
            new AudioFeatureHotkeyableFunctionalityID("FUNC_TONE_DOWN", enFunctionalityType.Tone, -5);

        /// <summary>
        /// RecordingVolume is a separate type from Volume, so recording-level and playback-level
        /// changes are told apart by type even though both step by 5.
        /// </summary>
        internal static readonly FunctionalityID FUNC_RECORDING_VOLUME_UP =
            new AudioFeatureHotkeyableFunctionalityID("FUNC_RECORDING_VOLUME_UP", enFunctionalityType.RecordingVolume, 5);
        /// <summary>
        /// The RecordingVolume type with a step of −5; it pairs with FUNC_RECORDING_VOLUME_UP.
        /// </summary>
        internal static readonly FunctionalityID FUNC_RECORDING_VOLUME_DOWN =
            new AudioFeatureHotkeyableFunctionalityID("FUNC_RECORDING_VOLUME_DOWN",
                enFunctionalityType.RecordingVolume, -5);

        /// <summary>
        /// The second argument is the adaptive playback amount in seconds and is stored as
        /// ChangeBy, so PB1 carries 1. All ten share the AdaptivePlayback type and differ only by
        /// this number and their key.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB1 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB1", 1);
        /// <summary>
        /// ChangeBy is 2.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB2 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB2", 2);
        /// <summary>
        /// ChangeBy is 3.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB3 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB3", 3);
        /// <summary>
        /// ChangeBy is 4.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB4 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB4", 4);
        /// <summary>
        /// ChangeBy is 5, which also equals the field default in the base class; the value is still
        /// set explicitly by the constructor.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB5 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB5", 5);
        /// <summary>
        /// ChangeBy is 6.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB6 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB6", 6);
        /// <summary>
        /// ChangeBy is 7.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB7 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB7", 7);
        /// <summary>
        /// ChangeBy is 8.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB8 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB8", 8);
        /// <summary>
        /// ChangeBy is 9.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB9 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB9", 9);
        /// <summary>
        /// ChangeBy is 10, the largest adaptive playback value defined here.
        /// </summary>
        internal static readonly FunctionalityID PR_FUNC_ADAPT_PB10 = new AdaptivePlaybackHotkeyableFunctionalityID("PR_FUNC_ADAPT_PB10", 10);

        /*********************** records only (not in context menu) ****************************************/

        /// <summary>
        /// FormRecorder: toggle between insert and overwrite mode
        /// </summary>
        internal static readonly FunctionalityID PR_INS_OVRWRITE_TOGGLE = new FunctionalityID("PR_INS_OVRWRITE_TOGGLE");

        // hotkey function
        /// <summary>
        /// FormRecorder: stop playback via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_STOP = new FunctionalityID("PR_STOP");

        /// <summary>
        /// FormRecorder: play the selected dictation via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_PLAY = new FunctionalityID("PR_PLAY"); // hotkey function

        /// <summary>
        /// FormRecorder: fastforward via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_FFWD = new FunctionalityID("PR_FFWD"); // hotkey function

        /// <summary>
        /// FormRecorder: playback backward via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_REW = new FunctionalityID("PR_REW"); // hotkey function

        /// <summary>
        /// FormRecorder: stop/start recording in dictation recording mode
        /// </summary>
        internal static readonly FunctionalityID PR_REC_STOP_DICT_TOGGLE = new FunctionalityID("PR_REC_STOP_DICT_TOGGLE");

        /// <summary>
        /// FormRecorder: stop/start recording in specific instructions mode
        /// </summary>
        internal static readonly FunctionalityID PR_REC_STOP_SPEC_INSTR_TOGGLE =
            new FunctionalityID("PR_REC_STOP_SPEC_INSTR_TOGGLE");

        /// <summary>
        /// FormRecorder: stop/start recording in spoken instructions mode
        /// </summary>
        internal static readonly FunctionalityID PR_REC_STOP_SPOKEN_INSTR_TOGGLE =
            new FunctionalityID("PR_REC_STOP_SPOKEN_INSTR_TOGGLE");

        /// <summary>
        /// FormRecorder: goto previous spoken instructions mode
        /// </summary>
        internal static readonly FunctionalityID PR_GOTO_PREV_SPOKEN_INSTR =
            new FunctionalityID("PR_GOTO_PREV_SPOKEN_INSTR");

        /// <summary>
        /// FormRecorder: goto next spoken instructions mode
        /// </summary>
        internal static readonly FunctionalityID PR_GOTO_NEXT_SPOKEN_INSTR =
            new FunctionalityID("PR_GOTO_NEXT_SPOKEN_INSTR");

        //context menu functions
        /// <summary>
        /// FormRecorder: finish dictation process via context menu
        /// </summary>
        internal static readonly FunctionalityID PR_FINISH = new FunctionalityID("PR_FINISH");

        /// <summary>
        /// FormRecorder: suspend dictation process via context menu
        /// </summary>
        internal static readonly FunctionalityID PR_SUSPEND = new FunctionalityID("PR_SUSPEND");

        /// <summary>
        /// FormRecorder: cancel dictation process via context menu
        /// </summary>
        internal static readonly FunctionalityID PR_CANCEL = new FunctionalityID("PR_CANCEL");

        /// <summary>
        /// FormRecorder: start a new sequence in a sequenced dictation utterance
        /// </summary>
        internal static readonly FunctionalityID PR_START_NEW_SEQUENCE = new FunctionalityID("PR_START_NEW_SEQUENCE");

        /// <summary>
        /// FormRecorder: create a index marker at the actual record position
        /// </summary>
        internal static readonly FunctionalityID PR_CREATE_NEW_INDEX_MARKER = new FunctionalityID("PR_CREATE_INDEX_MARKER");

        /// <summary>
        /// FormRecorder: goto the very beginning of a dictation via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_GOTO_BEGINNING_OF_DICTATION =
            new FunctionalityID("PR_GOTO_BEGINNING_OF_DICTATION");

        /// <summary>
        /// FormRecorder: goto the very end of a dictation via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_GOTO_END_OF_DICTATION =
            new FunctionalityID("PR_GOTO_END_OF_DICTATION");

        /// <summary>
        /// FormRecorder: mark as a beginning point of a selection via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_MARK_BEGINNING_OF_SELECTION =
            new FunctionalityID("PR_MARK_BEGINNING_OF_SELECTION");

        /// <summary>
        /// FormRecorder: mark as an end point of a selection via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_MARK_END_OF_SELECTION = new FunctionalityID("PR_MARK_END_OF_SELECTION");

        /// <summary>
        /// FormRecorder: delete the marked selection via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_DELETE_MARKED_SELECTION =
            new FunctionalityID("PR_DELETE_MARKED_SELECTION");

        /// <summary>
        /// FormRecorder: undo within the recording session via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_UNDO_IN_RECORDER = new FunctionalityID("PR_UNDO_IN_RECORDER");

        /// <summary>
        /// FormRecorder: undo a delete marked selection via hotkey
        /// </summary>
        internal static readonly FunctionalityID PR_UNDO_MARKED_SELECTION = new FunctionalityID("PR_UNDO_MARKED_SELECTION");

    }
}
