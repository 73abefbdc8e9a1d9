using System.Windows.Forms;
using SpExec.Core.UI;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// Base of the program's dialogs and windows.
    /// </summary>
    /// <summary>Called for a control found by <see cref="FrmBase.enumerateControls"/>.</summary>
    public delegate void DelControlEnumerate(Control control);

    public class FrmBase : Form, IWindow
    {
        public string Title => Text;

        public Cursor FormCursor { get => Cursor; set => Cursor = value; }

        public bool IsInvokeRequired => InvokeRequired;

        public void ActivateForm() => Activate();

        /// <summary>Calls each handler for every control in the collection and in their children.</summary>
        protected void enumerateControls(Control.ControlCollection controls, DelControlEnumerate[] handlers)
        {
            foreach (Control control in controls)
            {
                foreach (DelControlEnumerate handler in handlers)
                {
                    handler(control);
                }
                enumerateControls(control.Controls, handlers);
            }
        }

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
