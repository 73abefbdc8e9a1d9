/*
 * Gives typed access to the localized strings of the UICommonStrings resource set. Each static
 * property looks up its own key through one shared ResourceManager, passing the culture held in
 * resourceCulture. Only the manager itself is kept, so every read calls GetString again, and a
 * change of Culture takes effect on the next read of any property. The manager is built the first
 * time any property or ResourceManager is read.
 */
namespace Zentevik.GALNENIA.SpeechExec.UICommon.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the UICommonStrings resources.
    /// </summary>
    public class UICommonStrings
    {
        /// <summary>
        /// Stays null until the ResourceManager getter first runs, which then fills it for later
        /// reads.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Culture passed to every lookup; while null, its starting value, GetString uses the
        /// calling thread's CurrentUICulture.
        /// </summary>
        private static CultureInfo resourceCulture;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must equal the embedded resource's full name with its
                    // namespace; the constructor does not check it, so a mismatch shows only when
                    // a lookup throws MissingManifestResourceException.
                    resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.UICommon.Resources.UICommonStrings", typeof(UICommonStrings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Setting this affects only later reads; strings already handed out keep the language they
        /// were read in.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string MESSAGE_ERROR_FOOTCONTROL_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS
        {
            // Each property below works the same way: GetString with its own key and
            // resourceCulture, falling back through parent cultures to the neutral resources, and
            // returning null when the key is in none of them.
            get { return ResourceManager.GetString("MESSAGE_ERROR_FOOTCONTROL_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS", resourceCulture); }
        }

        public static string FILTER_QUICK_FILTER
        {
            get { return ResourceManager.GetString("FILTER_QUICK_FILTER", resourceCulture); }
        }

        public static string NEW_FOLDER_DISPLAY_NAME
        {
            get { return ResourceManager.GetString("NEW_FOLDER_DISPLAY_NAME", resourceCulture); }
        }

        public static string TITLE_CREATING_DRAGON_PROFILE
        {
            get { return ResourceManager.GetString("TITLE_CREATING_DRAGON_PROFILE", resourceCulture); }
        }

        public static string MESSAGE_BEFORE_CREATING_DRAGON_PROFILE
        {
            get { return ResourceManager.GetString("MESSAGE_BEFORE_CREATING_DRAGON_PROFILE", resourceCulture); }
        }

        public static string MESSAGE_UPDATEING_DRAGON_PROFILES
        {
            get { return ResourceManager.GetString("MESSAGE_UPDATEING_DRAGON_PROFILES", resourceCulture); }
        }

        public static string LABEL_USE_LOGGED_IN_USERNAME
        {
            get { return ResourceManager.GetString("LABEL_USE_LOGGED_IN_USERNAME", resourceCulture); }
        }

        public static string TEXT_CANCEL
        {
            get { return ResourceManager.GetString("TEXT_CANCEL", resourceCulture); }
        }

        public static string TEXT_NEVER
        {
            get { return ResourceManager.GetString("TEXT_NEVER", resourceCulture); }
        }

        public static string TEXT_SECOND
        {
            // TEXT_SECOND and TEXT_SECONDS are separate keys, as are the minute and hour pairs
            // below, so choosing between them is up to the caller.
            get { return ResourceManager.GetString("TEXT_SECOND", resourceCulture); }
        }

        public static string TEXT_SECONDS
        {
            get { return ResourceManager.GetString("TEXT_SECONDS", resourceCulture); }
        }

        public static string TEXT_MINUTE
        {
            get { return ResourceManager.GetString("TEXT_MINUTE", resourceCulture); }
        }

        public static string TEXT_MINUTES
        {
            get { return ResourceManager.GetString("TEXT_MINUTES", resourceCulture); }
        }

        public static string TEXT_HOUR
        {
            get { return ResourceManager.GetString("TEXT_HOUR", resourceCulture); }
        }

        public static string TEXT_HOURS
        {
            get { return ResourceManager.GetString("TEXT_HOURS", resourceCulture); }
        }

        public static string TEXT_DO_NOT_SHOW_AGAIN
        {
            get { return ResourceManager.GetString("TEXT_DO_NOT_SHOW_AGAIN", resourceCulture); }
        }

        public static string WARNING_SR_THE_SELECTED_PROFILE_IS_NOT_TRAINED
        {
            get { return ResourceManager.GetString("WARNING_SR_THE_SELECTED_PROFILE_IS_NOT_TRAINED", resourceCulture); }
        }

        public static string DICT_FINISH_OPTIONS_MSGBOX_TITLE
        {
            get { return ResourceManager.GetString("DICT_FINISH_OPTIONS_MSGBOX_TITLE", resourceCulture); }
        }

        public static string TRAN_FINISH_OPTIONS_MSGBOX_TITLE
        {
            get { return ResourceManager.GetString("TRAN_FINISH_OPTIONS_MSGBOX_TITLE", resourceCulture); }
        }

        public static string DICT_FINISH_OPTIONS_MSGBOX_DESCRIPTION_AUTHOR
        {
            get { return ResourceManager.GetString("DICT_FINISH_OPTIONS_MSGBOX_DESCRIPTION_AUTHOR", resourceCulture); }
        }

        public static string DICT_FINISH_OPTIONS_MSGBOX_DESCRIPTION_TRAN
        {
            get { return ResourceManager.GetString("DICT_FINISH_OPTIONS_MSGBOX_DESCRIPTION_TRAN", resourceCulture); }
        }

        public static string DICT_FINISH_DO_NOT_FINISH_TITLE
        {
            get { return ResourceManager.GetString("DICT_FINISH_DO_NOT_FINISH_TITLE", resourceCulture); }
        }

        public static string TRAN_FINISH_DO_NOT_FINISH_TITLE
        {
            get { return ResourceManager.GetString("TRAN_FINISH_DO_NOT_FINISH_TITLE", resourceCulture); }
        }

        public static string TEXT_UPDATE_REGISTRATION_INFORMATION
        {
            get { return ResourceManager.GetString("TEXT_UPDATE_REGISTRATION_INFORMATION", resourceCulture); }
        }

        public static string LINK_TEXT_TROUBLESHOOTING
        {
            get { return ResourceManager.GetString("LINK_TEXT_TROUBLESHOOTING", resourceCulture); }
        }
            public static string MESSAGE_MISSING_REQUIRED_PROPERTIES
        {
            // PropertyHelper.showMissingRequiredPropertiesDialog shows this as the message text,
            // with MESSAGE_TITLE_PROPERTIES as the caption of the box.
            get { return ResourceManager.GetString("MESSAGE_MISSING_REQUIRED_PROPERTIES", resourceCulture); }
        }

        public static string MESSAGE_PROBLEMATIC_DIRECTORY_PROPERTIES
        {
            // Shown by PropertyHelper.showProblematicDirectoryAndFilePropertiesDialog, under the
            // same caption MESSAGE_TITLE_PROPERTIES.
            get { return ResourceManager.GetString("MESSAGE_PROBLEMATIC_DIRECTORY_PROPERTIES", resourceCulture); }
        }

        public static string MESSAGE_TITLE_PROPERTIES
        {
            get { return ResourceManager.GetString("MESSAGE_TITLE_PROPERTIES", resourceCulture); }
        }

        public static string TEXT_NO
        {
            // EnumHelper.getNoLocalized returns this text, and YesNoEnumValues pairs it with the
            // value 0; a null from a missing key would become that entry's display text.
            get { return ResourceManager.GetString("TEXT_NO", resourceCulture); }
        }

        public static string TEXT_YES
        {
            // Paired with the value 1 in EnumHelper.YesNoEnumValues through getYesLocalized.
            get { return ResourceManager.GetString("TEXT_YES", resourceCulture); }
        }

        public static string TEXT_CLOSE
        {
            get { return ResourceManager.GetString("TEXT_CLOSE", resourceCulture); }
        }

        public static string MESSAGE_EULA_FILE_NOT_FOUND
        {
            // Like every property here, this is looked up anew on each read; the class keeps no
            // copy of any string.
            get { return ResourceManager.GetString("MESSAGE_EULA_FILE_NOT_FOUND", resourceCulture); }
        }
    }
}
