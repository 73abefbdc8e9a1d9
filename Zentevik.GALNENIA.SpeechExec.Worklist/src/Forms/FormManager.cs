using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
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

        /// <summary>
        /// The last opened visible window of the program (its WPF windows come after its forms,
        /// as they open over them), else the main window.
        /// </summary>
        internal IWindow TopMostForm
        {
            get
            {
                IWindow top = OpenWindows().LastOrDefault();
                return top ?? m_MainForm as IWindow;
            }
        }

        internal bool IsAModalDialogOpen => Application.OpenForms.Cast<Form>().Any(f => f.Modal) || WpfModalWindows().Any();

        internal IWindow LastOpenedModalDialog
        {
            get
            {
                IWindow wpfDialog = WpfModalWindows().LastOrDefault();
                return wpfDialog ?? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f is IWindow) as IWindow;
            }
        }

        private static IEnumerable<IWindow> OpenWindows()
        {
            return Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed).OfType<IWindow>().Concat(WpfWindows(false));
        }

        private static IEnumerable<IWindow> WpfModalWindows()
        {
            return WpfWindows(true);
        }

        /// <summary>
        /// The visible WPF windows of the program (only those shown modally when
        /// <paramref name="modalOnly"/>); none where WPF cannot be loaded.
        /// </summary>
        private static IEnumerable<IWindow> WpfWindows(bool modalOnly)
        {
            try
            {
                return WpfWindowsOfThisProcess.Get(modalOnly);
            }
            catch (Exception ex) when (ex is TypeLoadException || ex is System.IO.FileNotFoundException || ex is MissingMethodException)
            {
                return Enumerable.Empty<IWindow>();
            }
        }

        /// <summary>Kept apart, with no lambdas, so that nothing else of this class needs WPF to load.</summary>
        private static class WpfWindowsOfThisProcess
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static List<IWindow> Get(bool modalOnly)
            {
                List<IWindow> windows = new List<IWindow>();
                if (modalOnly && !System.Windows.Interop.ComponentDispatcher.IsThreadModal)
                {
                    return windows;
                }
                foreach (System.Windows.PresentationSource source in System.Windows.PresentationSource.CurrentSources)
                {
                    System.Windows.Window window = source.RootVisual as System.Windows.Window;
                    if (window != null && window.IsVisible && window is IWindow)
                    {
                        windows.Add((IWindow)window);
                    }
                }
                return windows;
            }
        }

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
