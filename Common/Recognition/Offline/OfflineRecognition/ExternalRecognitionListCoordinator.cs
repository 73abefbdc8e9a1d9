using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
    /// <summary>
    /// Puts each dictation that the source finds into the offline recognition queue, on the
    /// UI thread of the given control.
    /// </summary>
    public class ExternalRecognitionListCoordinator
    {
        private readonly QueueManager _queueManager;
        private readonly Control _invoker;

        public ExternalRecognitionListCoordinator(ExternalRecognitionListSource source, QueueManager queueManager, Control invoker)
        {
            _queueManager = queueManager;
            _invoker = invoker;
            source.DictationFound += path => _invoker.BeginInvoke(new Action<string>(AddToQueue), path);
        }

        public event Action DictationAddedToQueue;

        private void AddToQueue(string dictationPath)
        {
            _queueManager.Add(dictationPath);
            DictationAddedToQueue?.Invoke();
        }
    }
}
