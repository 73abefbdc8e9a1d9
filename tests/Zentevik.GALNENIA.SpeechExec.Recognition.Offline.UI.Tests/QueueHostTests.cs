/*
 * Tests how a QueueManager hands its content to a host through the SaveQueue event and restores it
 * with Load, and how the host can block a start. Add returns null on success and a rejection
 * object for a path that is already queued or missing.
 */
using System.IO;
using System.Linq;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests
{
    /// <summary>The queue as the Worklist hosts it (its content kept in the settings, its say before a start).</summary>
    public class QueueHostTests
    {
        [Fact]
        public void QueueContentIsSavedAndLoadedAndTheHostMayRefuseTheStart()
        {
            using (var data = new TestData())
            {
                string dictation = Path.Combine(data.Root, "memo.wav");
                File.WriteAllText(dictation, "the patient was seen");
                string saved = null;
                var queue = new QueueManager();
                queue.SaveQueue += content => saved = content;

                Assert.Null(queue.Add(dictation));
                Assert.Equal(RejectionCode.REJECTION_DICTATION_ALREADY_QUEUED, queue.Add(dictation).RejectionCode);
                Assert.Equal(RejectionCode.REJECTION_DICTATION_NOT_FOUND, queue.Add(dictation + ".gone").RejectionCode);

                var restored = new QueueManager();
                // Load takes the string last given to SaveQueue and rebuilds the same queue.
                restored.Load(saved);
                Assert.Equal(new[] { dictation }, restored.Queue.Select(r => r.DictationPath));

                // A denied queue does not start and raises no error.
                restored.IsQueueProcessingDenied = true;
                restored.Start();
                Assert.False(restored.IsQueueRunning);

                restored.IsQueueProcessingDenied = false;
                // A QueueStartingPreview handler that sets Cancel also keeps the queue from
                // running.
                restored.QueueStartingPreview += e => e.Cancel = true;
                restored.Start();
                Assert.False(restored.IsQueueRunning);
            }
        }
    }
}
