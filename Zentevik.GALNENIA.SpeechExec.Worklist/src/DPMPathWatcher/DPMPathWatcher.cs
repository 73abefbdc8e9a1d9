/*
 * Polls a directory every two seconds on a thread-pool timer and raises an event each time the
 * directory goes from missing to present. Initialize sets the path and owner before Start. Start
 * does nothing without a path or while already running, and Stop disposes the timer so Start can
 * begin again. With an owner that has a window handle, the event runs on the owner's thread
 * through BeginInvoke; otherwise it runs on the timer thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.DPMPathWatcher
{
    /// <summary>
    /// Watches the manually assigned device path (DPM_ManuallyAssignedPath) and raises
    /// ManualPathAvailableEvent on the owner's thread when the path becomes available.
    /// </summary>
    internal class DPMPathWatcher
    {
        private static readonly DPMPathWatcher s_instance = new DPMPathWatcher();
        private const int PollIntervalMs = 2000;

        private string _path;
        private Control _owner;
        private System.Threading.Timer _timer;
        private bool _wasAvailable;

        internal static DPMPathWatcher I
        {
            get { return s_instance; }
        }

        internal event Action ManualPathAvailableEvent;

        internal void Initialize(string path, Control owner)
        {
            Trace.LogEnter("DPMPathWatcher", "Initialize");
            _path = path;
            _owner = owner;
        }

        internal void Start()
        {
            Trace.LogEnter("DPMPathWatcher", "Start");
            if (_timer != null || string.IsNullOrEmpty(_path))
                return;
            // Reset so a path already present counts as newly available on the first tick, which
            // runs at once.
            _wasAvailable = false;
            _timer = new System.Threading.Timer(OnTimer, null, 0, PollIntervalMs);
        }

        internal void Stop()
        {
            Trace.LogEnter("DPMPathWatcher", "Stop");
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void OnTimer(object state)
        {
            bool available = Directory.Exists(_path);
            bool becameAvailable = available && !_wasAvailable;
            // Stored even without subscribers, so a change seen with none attached is not reported
            // later.
            _wasAvailable = available;
            Action handler = ManualPathAvailableEvent;
            if (!becameAvailable || handler == null)
                return;
            if (_owner != null && _owner.IsHandleCreated)
                _owner.BeginInvoke(handler);
            else
                handler();
        }
    }
}
