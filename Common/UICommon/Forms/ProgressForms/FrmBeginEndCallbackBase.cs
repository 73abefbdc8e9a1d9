using System;
using System.Threading;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms
{
    /// <summary>
    /// A progress window that a worker thread tells when its operation begins and ends. Begin
    /// and End wait until the window is shown, then run DoBegin/DoEnd on the window's thread.
    /// </summary>
    public class FrmBeginEndCallbackBase : FrmBase, IBeginEndCallback
    {
        private const int ShownTimeoutMs = 30000;
        private readonly ManualResetEvent _shown = new ManualResetEvent(false);

        public void Begin() => RunShown(DoBegin);

        public void End() => RunShown(DoEnd);

        private void RunShown(Action action)
        {
            if (InvokeRequired || !IsHandleCreated)
            {
                if (!_shown.WaitOne(ShownTimeoutMs) || IsDisposed)
                {
                    return;
                }
                Invoke(action);
                return;
            }
            action();
        }

        protected virtual void DoBegin() { }

        protected virtual void DoEnd() { }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _shown.Set();
        }
    }
}
