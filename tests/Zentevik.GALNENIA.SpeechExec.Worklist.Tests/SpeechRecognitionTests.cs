using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SpExec.Common.Environment;
using SpeechRecognitionEngine;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

// W16: the speech recognition jobs on the recognition engine stand-in, whose "audio" is the text
// of the spoken words and whose profiles are folders with a vocabulary.
public class SpeechRecognitionTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "sr" + Guid.NewGuid().ToString("N"));
    private readonly string _oldProfilesRoot = RecognitionEngine.Instance.ProfilesRoot;

    public SpeechRecognitionTests()
    {
        Directory.CreateDirectory(Path.Combine(_dir, "profiles", "Ann"));
        File.WriteAllLines(Path.Combine(_dir, "profiles", "Ann", "vocabulary.txt"), new[] { "the", "patient", "was", "seen", "today" });
        File.WriteAllText(Path.Combine(_dir, "profiles", "Ann", "sources.txt"), "Microphone");
        RecognitionEngine.Instance.ProfilesRoot = Path.Combine(_dir, "profiles");
        SpeechExecEnvironment.I.ApplicationDirectory = _dir;
        SpeechExecEnvironment.I.UserDataDirectory = Path.Combine(_dir, "user");
        SpeechExecEnvironment.I.UserName = "tester";
        ApplicationInfo.I.Role = Role.Author;
        new DictationPropertyConfiguration().Save(SpeechExecEnvironment.I.DictationPropertyConfigurationFilePath);
        DictContWrapper.loadConfiguration();
        new SettingsBase().save(SpeechExecEnvironment.I.SystemDefaultSettingsFilePath);
        UserSettController.initialize();
        UserSettController.I.setBoolItemValue(SettingIDs.SR_UseDragonRecognition, true);
        FormManager.initialize(new Form());
    }

    public void Dispose()
    {
        SRController.deinitialize();
        RecognitionEngine.Instance.ProfilesRoot = _oldProfilesRoot;
        Directory.Delete(_dir, true);
    }

    private string Dictation(string name, string spoken)
    {
        string path = Path.Combine(_dir, name + ".wav");
        File.WriteAllText(path, spoken);
        return path;
    }

    /// <summary>The controller's queue, without the handlers that refresh the main window (it cannot load under Mono).</summary>
    private static QueueManager Queue()
    {
        SRController.I.InitializeOfflineQueue();
        QueueManager queue = SRController.I.QueueManager;
        foreach (string name in new[] { "QueueContentChanged", "QueueStateChange" })
        {
            typeof(QueueManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(queue, null);
        }
        return queue;
    }

    private static void WaitUntilStopped(QueueManager queue)
    {
        DateTime end = DateTime.Now.AddSeconds(30);
        while (queue.IsQueueRunning && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Application.DoEvents();
    }

    // W16 offline queue: queued through the controller, recognised into the text beside the
    // dictation, the queue content kept in the settings for the next start.
    [Fact]
    public void OfflineQueueRecognisesAndIsKeptInTheSettings()
    {
        QueueManager queue = Queue();
        string letter = Dictation("letter", "the patiant was seen todai");
        Assert.Null(queue.Add(letter));
        queue.Start();
        WaitUntilStopped(queue);

        Assert.Equal("the patient was seen today", File.ReadAllText(QueueManager.GetRecognizedTextPath(letter)));
        Assert.Contains("letter.wav", UserSettController.QuickAccess.SR_Offline_Queue_Content);
        SRController.deinitialize();
        var reloaded = new QueueManager();
        reloaded.Load(UserSettController.QuickAccess.SR_Offline_Queue_Content);
        Assert.Equal(OfflineRecognitionState.Finished, reloaded.Queue.Single().RecognitionState);
    }
}
