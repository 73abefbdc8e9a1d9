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
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Scheduling;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Licensing;

// The speech recognition jobs on the recognition engine stand-in, whose "audio" is the text
// of the spoken words and whose profiles are folders with a vocabulary.
public class SpeechRecognitionTests : IDisposable
{
    private readonly string _dir = TestEnvironment.NewTempFolder("sr");
    private readonly string _oldProfilesRoot = RecognitionEngine.Instance.ProfilesRoot;

    public SpeechRecognitionTests()
    {
        Directory.CreateDirectory(Path.Combine(_dir, "profiles", "Ann"));
        File.WriteAllLines(Path.Combine(_dir, "profiles", "Ann", "vocabulary.txt"), new[] { "the", "patient", "was", "seen", "today" });
        File.WriteAllText(Path.Combine(_dir, "profiles", "Ann", "sources.txt"), "Microphone");
        RecognitionEngine.Instance.ProfilesRoot = Path.Combine(_dir, "profiles");
        TestEnvironment.UseFolderAsAuthor(_dir);
        TestEnvironment.LoadConfiguration();
        TestEnvironment.LoadSettings();
        UserSettController.I.setBoolItemValue(SettingIDs.SR_UseDragonRecognition, true);
        FormManager.initialize(new Form());
        // Behind the licence check: a logon whose web licence carries the recognition licence.
        LicenseChecker.Initialize(SpeechExecLicenseType.SpeechLive, null);
    }

    public void Dispose()
    {
        LicenseChecker.Initialize(SpeechExecLicenseType.None, null);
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

    /// <summary>The main window the controller's progress windows and queue watcher use (a plain form here).</summary>
    private static Form MainForm()
    {
        var form = new Form();
        IntPtr handle = form.Handle;
        var main = (WorklistMainClass)Activator.CreateInstance(typeof(WorklistMainClass), true);
        typeof(WorklistMainClass).GetField("m_MainForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, form);
        typeof(WorklistMainClass).GetProperty("I", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, main);
        return form;
    }

    private static bool Until(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return done();
    }

    /// <summary>Answers the engine's dialog (new profile, training) with the text, once it shows.</summary>
    private static void AnswerEngineDialog(string text)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form dialog = Application.OpenForms["EngineDialog"];
            if (dialog == null) return;
            timer.Dispose();
            dialog.Controls["txtInput"].Text = text;
            ((Button)dialog.Controls["btnOK"]).PerformClick();
        };
        timer.Start();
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

    // Offline queue: queued through the controller, recognised into the text beside the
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
        IDictationProperty recognised = DictContWrapper.getDictationPropertyObject(letter);
        Assert.Equal(enDictationState.FOR_TRANSCRIPTION, recognised.State);
        Assert.Equal("letter.wav.txt", recognised.MainDocumentFileName);
        Assert.Contains("letter.wav", UserSettController.QuickAccess.SR_Offline_Queue_Content);
        SRController.deinitialize();
        var reloaded = new QueueManager();
        reloaded.Load(UserSettController.QuickAccess.SR_Offline_Queue_Content);
        Assert.Equal(OfflineRecognitionState.Finished, reloaded.Queue.Single().RecognitionState);
    }

    // Rules of the queue: a missing dictation and one already waiting are refused with their
    // reason, a recognised one may be queued again; removing from the pane goes through the
    // controller's removal (progress window) and leaves the other views alone; without a
    // recognition licence the queue does not start; an aborted recognition leaves its item queued.
    [Fact]
    public void QueueRefusesAndRemovesThroughTheController()
    {
        MainForm();
        QueueManager queue = Queue();
        string a = Dictation("a", "the patient"), b = Dictation("b", "seen today");
        Assert.Equal(RejectionCode.REJECTION_DICTATION_NOT_FOUND, queue.Add(Path.Combine(_dir, "none.wav")).RejectionCode);
        Assert.Null(queue.Add(a));
        Assert.Equal(RejectionCode.REJECTION_DICTATION_ALREADY_QUEUED, queue.Add(a).RejectionCode);
        queue.Start();
        WaitUntilStopped(queue);
        Assert.Null(queue.Add(b));

        var active = queue.Queue.Where(r => r.RecognitionState == OfflineRecognitionState.Queued).ToList();
        queue.Remove(active.Select(r => r.DictationPath).ToList(), OfflineRecognitionView.Active, active.Select(r => r.LastStateChangeDate).ToList(), true);
        Assert.Equal(0, queue.ActiveCount);
        Assert.Equal(OfflineRecognitionState.Finished, queue.Queue.Single().RecognitionState);
        Assert.DoesNotContain("b.wav", UserSettController.QuickAccess.SR_Offline_Queue_Content);
        Assert.Null(queue.Add(a));

        // Without a recognition licence the start is refused with a message; the item waits.
        LicenseChecker.Initialize(SpeechExecLicenseType.None, null);
        var closer = new System.Windows.Forms.Timer { Interval = 50 };
        closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList().ForEach(f => f.Close());
        closer.Start();
        try
        {
            queue.Start();
        }
        finally
        {
            closer.Dispose();
            LicenseChecker.Initialize(SpeechExecLicenseType.SpeechLive, null);
        }
        Assert.False(queue.IsQueueRunning);
        Assert.Equal(1, queue.ActiveCount);

        // Stopped with abort while recognising: the item waits in the queue again, no text is written.
        string longer = Dictation("long", string.Join(" ", Enumerable.Repeat("the patiant", 200000)));
        queue.QueueStopping += () => OfflineRecognitionQueueStopType.Abort;
        queue.Add(longer);
        queue.Start();
        Assert.True(Until(() => queue.Queue.Any(r => r.RecognitionState == OfflineRecognitionState.Recognizing)));
        queue.Stop();
        WaitUntilStopped(queue);
        Assert.False(queue.IsQueueRunning);
        Assert.Equal(OfflineRecognitionState.Queued, queue.Queue.Single(r => r.DictationPath == longer).RecognitionState);
        Assert.False(File.Exists(QueueManager.GetRecognizedTextPath(longer)));
    }

    // Scheduled adaptation: a run postponed while the program was busy stays when the settings
    // are applied again while its schedule is unchanged (read afresh, it is
    // another object) and drops it when the schedule changed or scheduling was turned off.
    [Fact]
    public void ScheduledAdaptationIsPostponedAndKeptWhileItsScheduleIsUnchanged()
    {
        var schedule = new Schedule { Start = DateTime.Now.AddHours(2), Recurrence = ScheduleRecurrence.Daily };
        UserSettController.QuickAccess.SR_VocabularyExtensionSchedule = schedule;
        UserSettController.I.setBoolItemValue(SettingIDs.SR_VocabularyExtensionSchedulingEnabled, true);
        SRController sr = SRController.I;
        Type infoType = typeof(SRController).GetNestedType("AdaptationScheduleInformation", BindingFlags.NonPublic);
        object info = Activator.CreateInstance(infoType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { AdaptationMode.VocabularyExtension, UserSettController.QuickAccess.SR_VocabularyExtensionSchedule, schedule.Start }, null);
        Func<bool> postponed = () =>
        {
            var list = (System.Collections.IDictionary)typeof(SRController).GetField("_postponedScheduledAdaptations", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sr);
            return list != null && list.Contains(AdaptationMode.VocabularyExtension);
        };

        // As the timer leaves it when the program is busy.
        var postponedRuns = (System.Collections.IDictionary)Activator.CreateInstance(typeof(SRController).GetField("_postponedScheduledAdaptations", BindingFlags.Instance | BindingFlags.NonPublic).FieldType);
        postponedRuns[AdaptationMode.VocabularyExtension] = info;
        typeof(SRController).GetField("_postponedScheduledAdaptations", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sr, postponedRuns);
        sr.InitializeVocabularyExtensionSchedulingIfRequired();
        Assert.True(postponed());
        UserSettController.QuickAccess.SR_VocabularyExtensionSchedule = new Schedule { Start = schedule.Start, Recurrence = ScheduleRecurrence.Weekly };
        try
        {
            sr.InitializeVocabularyExtensionSchedulingIfRequired();
        }
        catch (TypeLoadException)
        {
            // Dropping it unhooks the command handlers' events, which cannot load under Mono.
        }
        Assert.False(postponed());
    }

    // Automatic transcription queue: a dictation that arrives in the watched folder is queued;
    // its properties file and the recognised texts are not.
    [Fact]
    public void AutomaticTranscriptionQueueTakesDictationsArrivingInItsFolder()
    {
        MainForm();
        ApplicationInfo.I.Id = AppId.SEProW;
        string watched = Path.Combine(_dir, "enterprise");
        Directory.CreateDirectory(watched);
        UserSettController.I.setStringItemValue(SettingIDs.SR_QueueForEnterpriseFolder, watched);
        QueueManager queue = Queue();
        SRController.I.InitializeAutomaticTranscriptionQueueIfRequired();

        File.WriteAllText(Path.Combine(watched, "memo.wav.xml"), "<x/>");
        File.WriteAllText(Path.Combine(watched, "memo.wav.txt"), "text");
        File.WriteAllText(Path.Combine(watched, "memo.wav"), "the patient");
        Assert.True(Until(() => queue.Queue.Rows.Count > 0));
        Thread.Sleep(300);
        Application.DoEvents();
        Assert.Equal(Path.Combine(watched, "memo.wav"), queue.Queue.Single().DictationPath);
        SRController.I.StopWatchingAutomaticTranscriptionQueue();
    }

    // Profiles: the engine's new-profile dialog makes a profile and tells it closed; its
    // training (the text read out) teaches the profile its words.
    [Fact]
    public void NewProfileIsMadeAndTrained()
    {
        Queue();
        var closed = new System.Collections.Generic.List<RecognitionState>();
        SingletonManager.DragonWrapper.DialogClosed += closed.Add;
        AnswerEngineDialog("Bob");
        SingletonManager.DragonWrapper.CreateDragonProfile(null);
        SingletonManager.DragonWrapper.DialogClosed -= closed.Add;
        Assert.Equal(RecognitionState.Unavailable, closed.Single());
        Assert.Contains("Bob", RecognitionEngine.Instance.GetProfileNames());

        Assert.False(TrainManager.I.IsProfileTrained("", "Bob", 0));
        AnswerEngineDialog("the patient has a fever");
        TrainManager.I.TrainUser(null, new DragonProfile("Bob"));
        Assert.True(TrainManager.I.IsProfileTrained("", "Bob", 0));
        Assert.Contains("fever", RecognitionEngine.Instance.GetVocabulary("Bob"));
        Assert.Throws<Zentevik.GALNENIA.SpeechExec.Recognition.DragonCallException>(() => TrainManager.I.TrainUser(null, new DragonProfile("Nobody")));
    }

    // Online recognition: the window dictates into the open session with the opened profile;
    // finishing keeps the text, the session saves it, extracts its audio and exports the text.
    [Fact]
    public void OnlineRecognitionWindowDictatesSavesExtractsAndExports()
    {
        Assert.False(RecognitionHelper.InitializeDragonWithProgress(new DragonProfile("Nobody"), RecognitionHelper.InitializingFor.Record));
        Assert.NotNull(RecognitionHelper.LastException);
        Assert.True(RecognitionHelper.InitializeDragonWithProgress(new DragonProfile("Ann"), RecognitionHelper.InitializingFor.Record));
        string dra = Path.Combine(_dir, "online.dra");
        using (var frm = new FrmRecognition("en"))
        {
            frm.OnlineViewModel.OpenDictation(dra, dra + ".rtf", null);
            frm.OnlineViewModel.SaveDictation();
            frm.Show();
            Application.DoEvents();
            ((CheckBox)frm.Controls.Find("chkRecord", true)[0]).Checked = true;
            var microphone = (TextBox)frm.Controls.Find("txtMicrophone", true)[0];
            microphone.Text = "the patiant was seen";
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(microphone, new object[] { new KeyEventArgs(Keys.Enter) });
            ((Button)frm.Controls.Find("btnFinish", true)[0]).PerformClick();
            Assert.Equal(FormFinishReason.FinishAsFinished, frm.FinishReason);
            Assert.Equal("the patient was seen", frm.PlainText);

            frm.OnlineViewModel.SaveDictation();
            Assert.Equal("the patient was seen", File.ReadAllText(dra + ".rtf"));
            frm.OnlineViewModel.ExtractDictation(dra, Path.Combine(_dir, "online.wav.rtf"));
            Assert.Equal("the patiant was seen", File.ReadAllText(Path.Combine(_dir, "online.wav")).Trim());
            ExportHelper.Export(SRFinishExportMode.ExportTXT, frm.RTF, frm.PlainText, Path.Combine(_dir, "export.txt"));
            Assert.Equal("the patient was seen", File.ReadAllText(Path.Combine(_dir, "export.txt")));
        }

        // The session plays its spoken words and tells when the playback stopped.
        int stopped = 0;
        Action onStopped = () => stopped++;
        SingletonManager.DragonWrapper.PlaybackStopped += onStopped;
        SingletonManager.DragonWrapper.PreparePlayback();
        RecognitionHelper.OpenDraFileWithProgress(dra);
        OnlineRecognizerModel.I.Play(0, int.MaxValue);
        Assert.Equal(RecognitionState.Play, OnlineRecognizerModel.I.RecognitionState);
        Assert.True(Until(() => stopped == 1));
        SingletonManager.DragonWrapper.PlaybackStopped -= onStopped;
        SingletonManager.DragonWrapper.DeinitializeCustom();
    }

    // Correction: the typist corrects the recognised document; finishing saves it, cancelling not.
    [Fact]
    public void CorrectionWindowSavesTheCorrectedDocument()
    {
        string audio = Dictation("corr", "the patient"), document = audio + ".rtf";
        File.WriteAllText(document, "the patent");
        foreach (string button in new[] { "btnCancel", "btnFinish" })
        {
            using (var frm = new FrmCorrection())
            {
                Assert.True(frm.CorrectionViewModel.Open(audio, document));
                frm.Show();
                Application.DoEvents();
                frm.CorrectionControl.Text = "the patient";
                ((Button)frm.Controls.Find(button, true)[0]).PerformClick();
            }
            Assert.Equal(button == "btnFinish" ? "the patient" : "the patent", File.ReadAllText(document));
        }
    }

    // Adaptation: a corrected dictation is copied with its document into the adaptation folder;
    // the acoustic adaptation then learns its words for the profile of the SR settings.
    [Fact]
    public void CorrectedDictationAdaptsTheProfile()
    {
        string adaptationFolder = Path.Combine(_dir, "adaptation");
        UserSettController.I.setFolderItem(new FolderItem("adaptationfoldidauth23zt5fzu3gpo", FolderType.GENERIC_FOLDER, adaptationFolder, "Adaptation"));
        UserSettController.I.setStringItemValue(SettingIDs.SR_DragonUserName, "Ann");
        string audio = Dictation("adapt", "the patient has a fever");
        IDictationProperty dictation = DictContWrapper.getDictationPropertyObject(audio);
        dictation.MainDocumentFileName = "adapt.wav.rtf";
        dictation.SaveDictationProperties();
        File.WriteAllText(audio + ".rtf", "the patient has a fever");

        DictCopyHelper.copyDictationsForAdaptation(audio);
        AdaptationManager.I.AdaptationFolderPath = adaptationFolder;
        AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation = true;
        using (var owner = new Form())
        {
            AdaptationUIHelper.StartAcousticAdaptation(owner);
        }
        Assert.Contains("fever\t1", File.ReadAllText(Path.Combine(_dir, "profiles", "Ann", "acoustic.txt")));
        // The vocabulary extension is still to do.
        Assert.Contains("Mode=" + (int)AdaptationMode.VocabularyExtension, File.ReadAllText(Path.Combine(adaptationFolder, "adapt.adp")));
    }
}
