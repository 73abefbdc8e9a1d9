/*
 * Progress window that binds a ProgressVM, hides the control box and filters native messages: a
 * WM_CLOSE is swallowed while the view model shows neither its Close nor its Retry option, so the
 * user cannot dismiss it until one of those appears.
 */
using System;
using System.Windows.Interop;

using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndProgress : WndBase
    {
        private const int WM_CLOSE = 0x0010;
        private ProgressVM _viewModel;
        public WndProgress(ProgressVM viewModel)
        {
            Trace.LogEnter("WndProgress", "WndProgress");
            Initialize(viewModel);
        }
        /// <summary>
        /// Virtual so a subclass can extend setup; the view model is kept in a field because
        /// WndProc reads it on every close request.
        /// </summary>
        protected virtual void Initialize(ProgressVM viewModel)
        {
            Trace.LogEnter("WndProgress", "Initialize");
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            ShowControlBox = false;
        }
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_CLOSE)
            {
                Trace.LogDebug("WndProgress.WndProc({0})", msg);
                // Handle window closing by user to prevent WM_CLOSE
                if (!_viewModel.IsCloseVisible && !_viewModel.IsRetryVisible)
                {
                    handled = true;
                }
            }
            return IntPtr.Zero;
        }
    }
}
