/*
 * Supplies the texts of the online recognition and correction windows as static properties, each a
 * lookup of its own key through one ResourceManager with this class's Culture. FrmRecognition
 * reads its button captions once, when its controls are created.
 */
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources
{
    /// <summary>
    /// The localizable texts of SRUIStrings.resx (the windows of online recognition and correction).
    /// </summary>
    public static class SRUIStrings
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(SRUIStrings));

        /// <summary>
        /// Setting this after a FrmRecognition is built does not relabel its buttons, because their
        /// Text was copied at construction.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string TEXT_RECOGNITION_STATUSBAR_PROFILE => ResourceManager.GetString("TEXT_RECOGNITION_STATUSBAR_PROFILE", Culture);

        public static string MESSAGE_TITLE_CANCEL_CORRECTION_FORM => ResourceManager.GetString("MESSAGE_TITLE_CANCEL_CORRECTION_FORM", Culture);

        public static string MESSAGE_CONFIRM_CANCEL_CORRECTION_FORM => ResourceManager.GetString("MESSAGE_CONFIRM_CANCEL_CORRECTION_FORM", Culture);

        public static string MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_IN_WORKFLOW => ResourceManager.GetString("MESSAGE_CONFIRM_CANCEL_PLAYER_RECORDER_IN_WORKFLOW", Culture);

        /// <summary>
        /// Returns null when the key is missing for the culture and its fallbacks, which leaves the
        /// button caption empty.
        /// </summary>
        public static string TEXT_BUTTON_RECORD => ResourceManager.GetString("TEXT_BUTTON_RECORD", Culture);

        public static string TEXT_BUTTON_FINISH => ResourceManager.GetString("TEXT_BUTTON_FINISH", Culture);

        public static string TEXT_BUTTON_SUSPEND => ResourceManager.GetString("TEXT_BUTTON_SUSPEND", Culture);

        public static string TEXT_BUTTON_CANCEL => ResourceManager.GetString("TEXT_BUTTON_CANCEL", Culture);

        public static string ERROR_DICTATION_STATE_CHANGE_DURING_OFFLINE => ResourceManager.GetString("ERROR_DICTATION_STATE_CHANGE_DURING_OFFLINE", Culture);
    }
}
