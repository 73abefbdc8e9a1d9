using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using SpExec.Core.UI;
using WinFormsCursor = System.Windows.Forms.Cursor;
using WinFormsCursors = System.Windows.Forms.Cursors;

namespace SpExec.Core.UI.Wpf.Windows
{
    /// <summary>
    /// Base of the program's WPF windows. It gives them the handle, cross-thread and dispose state
    /// that the worklist reads from its top-most window, modal display with a Win32 owner or none,
    /// and a window procedure that derived windows override.
    /// </summary>
    public class WndBase : Window, IWindow
    {
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;
        private WinFormsCursor _formCursor = WinFormsCursors.Default;

        /// <summary>The window's Win32 handle; it is created on first use.</summary>
        public IntPtr Handle
        {
            get { return new WindowInteropHelper(this).EnsureHandle(); }
        }

        public WinFormsCursor FormCursor
        {
            get { return _formCursor; }
            set
            {
                _formCursor = value;
                Cursor = value == WinFormsCursors.WaitCursor ? System.Windows.Input.Cursors.Wait : null;
            }
        }

        /// <summary>False hides the title bar's control box (system menu and close button).</summary>
        public bool ShowControlBox { get; set; } = true;

        public bool IsInvokeRequired
        {
            get { return !Dispatcher.CheckAccess(); }
        }

        /// <summary>True while the window runs its closed handlers.</summary>
        public bool Disposing { get; private set; }

        /// <summary>True once the window has closed.</summary>
        public bool IsDisposed { get; private set; }

        public object Invoke(Delegate method, params object[] args)
        {
            return Dispatcher.Invoke(method, args);
        }

        public void ActivateForm()
        {
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
            Activate();
        }

        /// <summary>Shows the window modally, owned by the Win32 window <paramref name="parentHandle"/>.</summary>
        public bool? ShowDialog(IntPtr parentHandle)
        {
            new WindowInteropHelper(this).Owner = parentHandle;
            return ShowDialog();
        }

        /// <summary>Shows the window modally without an owner.</summary>
        public bool? ShowDialogWithNoParent()
        {
            Owner = null;
            return ShowDialog();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            IntPtr handle = new WindowInteropHelper(this).Handle;
            if (!ShowControlBox)
            {
                SetWindowLong(handle, GWL_STYLE, GetWindowLong(handle, GWL_STYLE) & ~WS_SYSMENU);
            }
            HwndSource.FromHwnd(handle).AddHook(WndProc);
        }

        protected override void OnClosed(EventArgs e)
        {
            Disposing = true;
            try
            {
                base.OnClosed(e);
            }
            finally
            {
                Disposing = false;
                IsDisposed = true;
            }
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>Window procedure hook; the base leaves every message unhandled.</summary>
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return IntPtr.Zero;
        }
    }
}
