/*
 * Exposes the general recognition texts, including the labels of the recognition tab, as static
 * properties. Each property reads its key through one shared ResourceManager with the current
 * Culture on every access. Nothing is cached, so a changed Culture takes effect on the next read,
 * and a missing key yields null rather than an exception.
 */
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Resources
{
    /// <summary>
    /// The localizable texts of Strings.resx.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Created on first use of the class from the type, so the resource set must be embedded
        /// under this class's full name; if it is not, the first GetString call throws
        /// MissingManifestResourceException.
        /// </summary>
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(Strings));

        /// <summary>
        /// Leave this null to follow the thread's CurrentUICulture. Setting it switches every
        /// property in this class, but not those of RecognitionErrorStrings or SRUIStrings, which
        /// keep their own Culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property name equals its resource key, so renaming a property or a key on only one
        /// side breaks the lookup silently by returning null.
        /// </summary>
        public static string VOCABULARY_EXTENSION_FAILED => ResourceManager.GetString("VOCABULARY_EXTENSION_FAILED", Culture);

        public static string VOCABULARY_EXTENSION_DRAGONCRASHED => ResourceManager.GetString("VOCABULARY_EXTENSION_DRAGONCRASHED", Culture);

        public static string VOCABULARY_EXTENSION_COMPLETED => ResourceManager.GetString("VOCABULARY_EXTENSION_COMPLETED", Culture);

        public static string VOCABULARY_EXTENSION_USER_CANCELED => ResourceManager.GetString("VOCABULARY_EXTENSION_USER_CANCELED", Culture);

        public static string VOCABULARY_EXTENSION_COLLECT_UNKNOWN_WORDS_USER_CANCELED => ResourceManager.GetString("VOCABULARY_EXTENSION_COLLECT_UNKNOWN_WORDS_USER_CANCELED", Culture);

        public static string ACOUSTIC_ADAPTATION_USER_CANCELED => ResourceManager.GetString("ACOUSTIC_ADAPTATION_USER_CANCELED", Culture);

        public static string ACOUSTIC_ADAPTATION_USER_FAILED => ResourceManager.GetString("ACOUSTIC_ADAPTATION_USER_FAILED", Culture);

        public static string ACOUSTIC_ADAPTATION_USER_DRAGONCRASHED => ResourceManager.GetString("ACOUSTIC_ADAPTATION_USER_DRAGONCRASHED", Culture);

        public static string ADAPTATION_COLLECTING_DICTATIONS => ResourceManager.GetString("ADAPTATION_COLLECTING_DICTATIONS", Culture);

        public static string ADAPTATION_DICTATIONS_COLLECTED => ResourceManager.GetString("ADAPTATION_DICTATIONS_COLLECTED", Culture);

        public static string ADAPTATION_DICTATION_SKIPPED_NO_PROFILE => ResourceManager.GetString("ADAPTATION_DICTATION_SKIPPED_NO_PROFILE", Culture);

        public static string ADAPTATION_DICTATION_SKIPPED_NO_AUDIO => ResourceManager.GetString("ADAPTATION_DICTATION_SKIPPED_NO_AUDIO", Culture);

        public static string ADAPTATION_COLLECTING_UNKNOWN_WORDS => ResourceManager.GetString("ADAPTATION_COLLECTING_UNKNOWN_WORDS", Culture);

        public static string ADAPTATION_UNKNOWN_WORDS_COLLECTED => ResourceManager.GetString("ADAPTATION_UNKNOWN_WORDS_COLLECTED", Culture);

        public static string ADAPTATION_ADDING_WORDS => ResourceManager.GetString("ADAPTATION_ADDING_WORDS", Culture);

        public static string ADAPTATION_WORDS_ADDED => ResourceManager.GetString("ADAPTATION_WORDS_ADDED", Culture);

        public static string ADAPTATION_ACOUSTIC_ADAPTING => ResourceManager.GetString("ADAPTATION_ACOUSTIC_ADAPTING", Culture);

        public static string ADAPTATION_ACOUSTIC_ADAPTED => ResourceManager.GetString("ADAPTATION_ACOUSTIC_ADAPTED", Culture);

        public static string ADAPTATION_PROFILE_SAVED => ResourceManager.GetString("ADAPTATION_PROFILE_SAVED", Culture);

        public static string ADAPTATION_PROFILE_RESTORED => ResourceManager.GetString("ADAPTATION_PROFILE_RESTORED", Culture);

        public static string ADAPTATION_PROFILE_RESTORE_FAILED => ResourceManager.GetString("ADAPTATION_PROFILE_RESTORE_FAILED", Culture);

        public static string ADAPTATION_PROFILE_CLEANED_UP => ResourceManager.GetString("ADAPTATION_PROFILE_CLEANED_UP", Culture);

        public static string ADAPTATION_DICTATION_STATE_RESET => ResourceManager.GetString("ADAPTATION_DICTATION_STATE_RESET", Culture);

        public static string ADAPTATION_OPERATION_FAILED => ResourceManager.GetString("ADAPTATION_OPERATION_FAILED", Culture);

        /// <summary>
        /// The QUEUE_ keys work like all the others here: each access is a fresh lookup, so reading
        /// one repeatedly in a loop repeats the resource search.
        /// </summary>
        public static string QUEUE_DICTATION_NOT_FOUND => ResourceManager.GetString("QUEUE_DICTATION_NOT_FOUND", Culture);

        public static string QUEUE_DICTATION_ALREADY_QUEUED => ResourceManager.GetString("QUEUE_DICTATION_ALREADY_QUEUED", Culture);

        public static string QUEUE_RECOGNIZER_NOT_RESPONDING => ResourceManager.GetString("QUEUE_RECOGNIZER_NOT_RESPONDING", Culture);

        public static string QUEUE_PROFILE_NOT_FOUND => ResourceManager.GetString("QUEUE_PROFILE_NOT_FOUND", Culture);

        public static string TEXT_REMOVING_ACTIVE_ITEMS_FROM_QUEUE => ResourceManager.GetString("TEXT_REMOVING_ACTIVE_ITEMS_FROM_QUEUE", Culture);

        /// <summary>
        /// The caption of the tab on which RecognitionProperties are shown.
        /// </summary>
        public static string RECOGNITION_TABNAME => ResourceManager.GetString("RECOGNITION_TABNAME", Culture);

        /// <summary>
        /// These four SR_PROPERTY_ labels are returned in this order by
        /// DragonRecognitionProperties.GetRecognitionPropertiesNames, paired by index with
        /// UserName, Topic, DictationSource and RoamingDirectoryPath.
        /// </summary>
        public static string SR_PROPERTY_USER_NAME => ResourceManager.GetString("SR_PROPERTY_USER_NAME", Culture);

        public static string SR_PROPERTY_TOPIC => ResourceManager.GetString("SR_PROPERTY_TOPIC", Culture);

        public static string SR_PROPERTY_DICTATION_SOURCE => ResourceManager.GetString("SR_PROPERTY_DICTATION_SOURCE", Culture);

        public static string SR_PROPERTY_ROAMING_DIRECTORY => ResourceManager.GetString("SR_PROPERTY_ROAMING_DIRECTORY", Culture);

        public static string TEXT_GO_TO_SR_SETTINGS_PAGE => ResourceManager.GetString("TEXT_GO_TO_SR_SETTINGS_PAGE", Culture);

        public static string TEXT_SHOW_RECOGNITION_SETTINGS => ResourceManager.GetString("TEXT_SHOW_RECOGNITION_SETTINGS", Culture);

        /// <summary>
        /// Titles and texts come in singular and plural pairs (ITEM and ITEMS); the caller decides
        /// which one is read.
        /// </summary>
        public static string MESSAGE_TITLE_NEW_ITEM_IN_RECOGNITION_QUEUE => ResourceManager.GetString("MESSAGE_TITLE_NEW_ITEM_IN_RECOGNITION_QUEUE", Culture);

        public static string MESSAGE_TITLE_NEW_ITEMS_IN_RECOGNITION_QUEUE => ResourceManager.GetString("MESSAGE_TITLE_NEW_ITEMS_IN_RECOGNITION_QUEUE", Culture);

        public static string MESSAGE_TEXT_NEW_ITEM_IN_RECOGNITION_QUEUE => ResourceManager.GetString("MESSAGE_TEXT_NEW_ITEM_IN_RECOGNITION_QUEUE", Culture);

        public static string MESSAGE_TEXT_NEW_ITEMS_IN_RECOGNITION_QUEUE => ResourceManager.GetString("MESSAGE_TEXT_NEW_ITEMS_IN_RECOGNITION_QUEUE", Culture);
    }
}
