using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// Base of the program's dialogs and windows.
    /// </summary>
    public class FrmBase : Form
    {
        /// <summary>Whether the form restores its saved size when first painted.</summary>
        public bool RestoreSizeInFirstPaint { get; set; } = true;

        /// <summary>
        /// The help topic of the window.
        /// </summary>
        public int HelpID { get; set; }

        /// <summary>The help system the window opens its topic with.</summary>
        public object HelpWrapperObject { get; set; }

        /// <summary>Stores the window state, to be restored on the next start.</summary>
        public void storeSizeToUserLocalPreferences()
        {
            UserSettings.LocalPreferencesManager.I?.storeFormState(this);
        }
    }
}
