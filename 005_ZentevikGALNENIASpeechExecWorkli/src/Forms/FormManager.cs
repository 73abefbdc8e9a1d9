using System;
using System.Linq;
using System.Windows.Forms;
using SpExec.Core.UI;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Knows the worklist's main window and its open windows: the top-most one (owner of message
    /// boxes), the open modal dialog and the kinds of window open. Created by the start with the
    /// main window; null before.
    /// </summary>
    internal sealed class FormManager
    {
        #region Fields

        // Held as Form so that this class loads without the main window's type.
        private readonly Form m_MainForm;
        private OpenFormTypes m_CurrentlyOpenFormTypes = OpenFormTypes.None;

        #endregion

        #region Construction

        internal static FormManager I { get; private set; }

        private FormManager(Form mainForm)
        {
            m_MainForm = mainForm;
        }

        internal static void initialize(Form mainForm)
        {
            Trace.LogEnter("FormManager", "initialize");
            I = new FormManager(mainForm);
        }

        #endregion

        #region Events

        /// <summary>Raised when one of the program's windows is gone.</summary>
        internal event Action WindowRemoved;

        internal event EventHandler CurrentlyOpenFormTypesChanged;

        #endregion

        #region Properties

        internal FrmWorkListMain WLMain => m_MainForm as FrmWorkListMain;

        /// <summary>The last opened visible window of the program, else the main window.</summary>
        internal IWindow TopMostForm
        {
            get
            {
                IWindow top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !f.IsDisposed && f is IWindow) as IWindow;
                return top ?? m_MainForm as IWindow;
            }
        }

        internal bool IsAModalDialogOpen => Application.OpenForms.Cast<Form>().Any(f => f.Modal);

        internal IWindow LastOpenedModalDialog => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f is IWindow) as IWindow;

        internal OpenFormTypes CurrentlyOpenFormTypes
        {
            get { return m_CurrentlyOpenFormTypes; }
            set
            {
                if (m_CurrentlyOpenFormTypes != value)
                {
                    m_CurrentlyOpenFormTypes = value;
                    CurrentlyOpenFormTypesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Message boxes

        /// <summary>An error message with its details below it.</summary>
        internal void ShowErrorMessage(string message, string details)
        {
            MsgBox(message + Environment.NewLine + details, SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        internal static DialogResult MsgBoxError(string message)
        {
            return MsgBox(message, SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        internal static DialogResult MsgBox(string message)
        {
            return MsgBox(message, Resources.WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC);
        }

        internal static DialogResult MsgBox(string message, string caption)
        {
            return MsgBox(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        internal static DialogResult MsgBox(string message, string caption, MessageBoxButtons buttons)
        {
            return MsgBox(message, caption, buttons, MessageBoxIcon.None);
        }

        internal static DialogResult MsgBox(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MsgBox(message, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        internal static DialogResult MsgBox(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Trace.LogEnter("FormManager", "MsgBox", "{0}", message);
            IWindow owner = I?.TopMostForm;
            return owner == null ? MessageBox.Show(message, caption, buttons, icon, defaultButton) : MessageBox.Show(owner, message, caption, buttons, icon, defaultButton);
        }

        #endregion
    }
}
