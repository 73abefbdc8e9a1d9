// README example of 006: opens the offline recognition queue panel in a form. The folder given
// on the command line holds the recognizer's user profiles (Profiles/<name>/vocabulary.txt),
// the dictations to recognize (Queue/*.wav: their spoken words as text) and the adaptation
// folder (Adaptation/<name>.wav, .txt corrected text, .adp adaptation data). "Start adaptation"
// in the panel opens the adaptation dialog.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpeechRecognitionEngine;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls;

internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
        RecognitionEngine.Instance.ProfilesRoot = Path.Combine(folder, "Profiles");
        AdaptationManager.I.AdaptationFolderPath = Path.Combine(folder, "Adaptation");

        var queueManager = new QueueManager();
        string queueFolder = Path.Combine(folder, "Queue");
        if (Directory.Exists(queueFolder))
        {
            foreach (string dictation in Directory.GetFiles(queueFolder, "*.wav"))
            {
                queueManager.Add(dictation);
            }
        }

        Application.EnableVisualStyles();
        using (var form = new Form { Text = "Recognition queue", ClientSize = new Size(860, 520) })
        {
            var panel = new RecognitionQueuePanel { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            form.Shown += (s, e) =>
            {
                panel.QueueManager = queueManager;
                panel.IsSrAvailableAndEnabled = RecognitionEngine.Instance.Ping();
                panel.StartAdaptationFolderMonitoring();
            };
            Application.Run(form);
        }
    }
}
