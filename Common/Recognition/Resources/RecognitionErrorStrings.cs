/*
 * Gives each error text of the recognition engine as a static property that looks up its key in
 * the resource set on every read, so the texts follow Culture as soon as it changes.
 */
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Resources
{
    /// <summary>
    /// The localizable texts of RecognitionErrorStrings.resx.
    /// </summary>
    public static class RecognitionErrorStrings
    {
        /// <summary>
        /// Built once from the type, which locates the embedded resource set named after this
        /// class; every property in the class shares it.
        /// </summary>
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(RecognitionErrorStrings));

        /// <summary>
        /// Null by default, in which case GetString uses the calling thread's current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString returns null when the key is absent from the resources of the culture and all
        /// its fallbacks, so a caller can receive null here rather than an exception.
        /// </summary>
        public static string ADAPTATION_ERROR_ADAPTATION_FOLDER_NOT_ACCESSIBLE => ResourceManager.GetString("ADAPTATION_ERROR_ADAPTATION_FOLDER_NOT_ACCESSIBLE", Culture);

        public static string DRAGON_CALL_RESET => ResourceManager.GetString("DRAGON_CALL_RESET", Culture);

        public static string DRAGON_CAN_NOT_OPEN_USER_ERROR => ResourceManager.GetString("DRAGON_CAN_NOT_OPEN_USER_ERROR", Culture);

        public static string OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE => ResourceManager.GetString("OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE", Culture);

        public static string OFFLINE_RECOGNITION_REJECT_REASON_WEBDRIVE_SYNCHRONIZATION_FAILED => ResourceManager.GetString("OFFLINE_RECOGNITION_REJECT_REASON_WEBDRIVE_SYNCHRONIZATION_FAILED", Culture);

        public static string OFFLINE_RECOGNITION_REJECT_REASON_WEBDRIVE_UPLOAD_FAILED => ResourceManager.GetString("OFFLINE_RECOGNITION_REJECT_REASON_WEBDRIVE_UPLOAD_FAILED", Culture);

        public static string MESSAGE_DICTATION_SOURCE_IS_NOT_ALLOWED => ResourceManager.GetString("MESSAGE_DICTATION_SOURCE_IS_NOT_ALLOWED", Culture);
    }
}
