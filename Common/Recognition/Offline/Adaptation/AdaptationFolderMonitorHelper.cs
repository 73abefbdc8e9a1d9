namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
    /// <summary>
    /// Holds the adaptation folder watch while an adaptation changes the folder, and starts it
    /// again afterwards if it had been running.
    /// </summary>
    public class AdaptationFolderMonitorHelper
    {
        private bool _stoppedRunningMonitor;

        public void StopAdaptationFolderMonitor(AdaptationFolderMonitor monitor)
        {
            _stoppedRunningMonitor = monitor != null && monitor.IsRunning;
            if (_stoppedRunningMonitor)
            {
                monitor.Stop();
            }
        }

        public void StartAdaptationFolderMonitor(AdaptationFolderMonitor monitor)
        {
            if (_stoppedRunningMonitor && monitor != null)
            {
                monitor.Start();
            }
            _stoppedRunningMonitor = false;
        }
    }
}
