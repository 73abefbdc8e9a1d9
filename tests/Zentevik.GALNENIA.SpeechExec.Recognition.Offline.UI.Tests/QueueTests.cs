/*
 * Queue tests write dictations as small files under a Queue folder of the TestData root and add
 * them to a QueueManager. The queue is started either through the RecognitionQueuePanel's action
 * or directly. Recognition does not finish inside the start call, so WaitUntilStopped pumps the
 * message loop until IsQueueRunning turns false. Rows are then found by path to check their
 * RecognitionState, the recognized text file, and which tab of the panel shows them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls;
using QueueRow = Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data.DSRecognitionQueue.QueueRow;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests
{
    public class QueueTests
    {
        private static string Dictation(TestData data, string name, string spoken)
        {
            string path = Path.Combine(data.Root, "Queue", name + ".wav");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, spoken);
            return path;
        }

        private static void WaitUntilStopped(QueueManager queue)
        {
            // The 30-second limit keeps a queue that never stops from hanging the test.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (queue.IsQueueRunning && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // A few more pumped rounds after the stop let events posted at the end of the run
            // reach the grid and the rows.
            for (int i = 0; i < 5; i++)
            {
                System.Threading.Thread.Sleep(20);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// First throws if the path is not in the queue.
        /// </summary>
        private static QueueRow Row(QueueManager queue, string path) => queue.Queue.First(r => r.DictationPath == path);

        [Fact]
        public void QueuePanelRecognizesTheQueueAndShowsProgressInTheActiveView()
        {
            using (var data = new TestData())
            using (var form = new Form())
            {
                string letter = Dictation(data, "letter1", "the patiant was seen todai");
                string lost = Dictation(data, "lost", "lost words");
                var queue = new QueueManager();
                queue.Add(letter);
                queue.Add(lost);
                // The file is deleted after it is queued, so that item is rejected when its turn
                // comes.
                File.Delete(lost);

                var panel = new RecognitionQueuePanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                panel.QueueManager = queue;
                panel.IsSrAvailableAndEnabled = true;
                var grid = TestData.Field<RecognitionGrid>(panel, "griRecognition");
                var tabs = TestData.Field<UltraTabControl>(panel, "tabRecognition");
                var actions = TestData.Field<UltraExplorerBar>(panel, "explActions");
                UltraGridColumn progress = grid.DisplayLayout.Bands["Queue"].Columns["ProgressDisplay"];
                Assert.Equal(2, grid.Rows.Count);
                // The progress column shows only on the active tab.
                Assert.False(progress.Hidden);
                tabs.SelectedTab = tabs.Tabs["ITEM_TAB_FINISHED"];
                Assert.True(progress.Hidden);
                tabs.SelectedTab = tabs.Tabs["ITEM_TAB_ACTIVE"];
                Assert.False(progress.Hidden);

                actions.PerformClick(actions.Groups[0].Items["ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION"]);
                WaitUntilStopped(queue);

                // The expected text has the misspelled words of the dictation file corrected.
                Assert.Equal("the patient was seen today", File.ReadAllText(QueueManager.GetRecognizedTextPath(letter)));
                Assert.Equal(OfflineRecognitionState.Finished, Row(queue, letter).RecognitionState);
                Assert.Equal(OfflineRecognitionState.Rejected, Row(queue, lost).RecognitionState);
                // Both items have left the active view, so the grid stays empty until the rejected
                // tab is chosen.
                Assert.Equal(0, grid.Rows.Count);
                tabs.SelectedTab = tabs.Tabs["ITEM_TAB_REJECTED"];
                Assert.Equal(lost, grid.Rows[0].Cells["DictationPath"].Value);
            }
        }

        [Fact]
        public void QueueRemovesItemsOnlyFromTheirViewAndRequeuesOnlyRejectedOnes()
        {
            using (var data = new TestData())
            {
                string letter = Dictation(data, "letter1", "the patient");
                string lost = Dictation(data, "lost", "lost");
                var queue = new QueueManager();
                queue.Add(letter);
                queue.Add(lost);
                // Adding a path already queued returns a rejection instead of null.
                Assert.NotNull(queue.Add(letter));
                File.Delete(lost);
                queue.Start();
                WaitUntilStopped(queue);
                string waiting = Dictation(data, "waiting", "today");
                queue.Add(waiting);
                // Remove and RequeueRejectedItem take each item's last state change date along
                // with its path.
                Func<string, List<DateTime>> date = p => new List<DateTime> { Row(queue, p).LastStateChangeDate };

                // letter is finished, not rejected, so removing it from the rejected view leaves
                // all three rows.
                queue.Remove(new List<string> { letter }, OfflineRecognitionView.Rejected, date(letter), false);
                Assert.Equal(3, queue.Queue.Rows.Count);
                // Only lost is requeued because waiting is not rejected. With waiting already
                // queued, the active count becomes 2.
                queue.RequeueRejectedItem(new[] { waiting, lost }, new[] { date(waiting)[0], date(lost)[0] });
                Assert.Equal(OfflineRecognitionState.Queued, Row(queue, lost).RecognitionState);
                Assert.Equal(2, queue.ActiveCount);

                // waiting is marked Recognizing, and the final check shows it stays in the queue
                // after Remove on the active view with the true flag. letter goes when removed
                // from the finished view.
                Row(queue, waiting).RecognitionState = OfflineRecognitionState.Recognizing;
                queue.Remove(new List<string> { waiting }, OfflineRecognitionView.Active, date(waiting), true);
                queue.Remove(new List<string> { letter }, OfflineRecognitionView.Finished, date(letter), false);
                Assert.Equal(new[] { lost, waiting }, queue.Queue.Select(r => r.DictationPath).OrderBy(p => p));
            }
        }

        [Fact]
        public void StoppingTheQueueFollowsTheAnswerToTheStopQuestion()
        {
            using (var data = new TestData())
            {
                // A hundred thousand repetitions keep recognition running long enough for Stop to
                // arrive during it.
                string longOne = Dictation(data, "long", string.Join(" ", Enumerable.Repeat("the patiant was seen todai", 100000)));
                var queue = new QueueManager();
                queue.Add(longOne);
                var answer = OfflineRecognitionQueueStopType.Cancel;
                // The QueueStopping handler answers the stop question. Cancel leaves the queue
                // running and is kept as StopType.
                queue.QueueStopping += () => answer;
                var states = new List<OfflineRecognitionQueueState>();
                queue.QueueStateChange += s => states.Add(s);

                queue.Start();
                queue.Stop();
                Assert.True(queue.IsQueueRunning);
                Assert.Equal(OfflineRecognitionQueueStopType.Cancel, queue.StopType);
                // Abort ends the run: the item goes back to Queued and no recognized text file is
                // written.
                answer = OfflineRecognitionQueueStopType.Abort;
                queue.Stop();
                WaitUntilStopped(queue);

                Assert.Equal(OfflineRecognitionQueueState.Aborted, states.Last());
                Assert.Equal(OfflineRecognitionState.Queued, Row(queue, longOne).RecognitionState);
                Assert.False(File.Exists(QueueManager.GetRecognizedTextPath(longOne)));
            }
        }
    }
}
