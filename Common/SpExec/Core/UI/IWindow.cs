using System;
using System.Windows.Forms;

namespace SpExec.Core.UI
{
    /// <summary>
    /// A top-level window of the program, WinForms or WPF, as the worklist handles its top-most and
    /// modal windows: owner handle, title, cursor, cross-thread calls and activation.
    /// </summary>
    public interface IWindow : IWin32Window
    {
        string Title { get; }

        Cursor FormCursor { get; set; }

        bool IsInvokeRequired { get; }

        bool Disposing { get; }

        bool IsDisposed { get; }

        object Invoke(Delegate method, params object[] args);

        void ActivateForm();
    }
}
