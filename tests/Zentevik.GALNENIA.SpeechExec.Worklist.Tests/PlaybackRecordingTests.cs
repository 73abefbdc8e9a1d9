using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

public class PlaybackRecordingTests : IDisposable
{
    private readonly string _dir = TestEnvironment.NewTempFolder("pr");
    private static PlayRecController Player => PlayRecController.I;

    public PlaybackRecordingTests()
    {
        TestEnvironment.UseFolder(_dir);
        TestEnvironment.LoadConfiguration();
    }

    public void Dispose()
    {
        PlayRecController.deinitialize();
        Directory.Delete(_dir, true);
    }

    private static int audioLength(string file) => DictContWrapper.getDictationAudioInfoObject(file).Length;

    // A dictation recorded for the test (the recorder's own path, as the recording test checks it).
    private string recorded(string name, int milliseconds)
    {
        string file = Path.Combine(_dir, name);
        Player.createNewDictationFile(file, SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx, "");
        Player.openFile(file, null, null, true);
        Player.prRecStopDictToggle();
        Thread.Sleep(milliseconds);
        Player.prSuspend();
        return file;
    }

    private static void waitFor(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 5000) { Thread.Sleep(20); }
        Assert.True(condition());
    }

    // The recorder creates the new dictation in the chosen format, records the dictation and
    // its special instruction, and finish writes both with the length recorded.
    [Fact]
    public void NewDictationIsRecordedAndFinished()
    {
        string file = Path.Combine(_dir, "new.dss");
        Player.createNewDictationFile(file, SupportedAudioFormats.STANDARDPLAY.WaveFormatEx, "");
        Assert.Equal(0, audioLength(file));
        int finished = 0;
        PlayRecCancelEventHandler onFinish = e => finished++;
        Player.FinishClicked += onFinish;
        try
        {
            Player.openFile(file, null, DictContWrapper.getDictationPropertyObject(file), true);
            Player.prRecStopDictToggle();
            Thread.Sleep(400);
            Player.prRecStopDictToggle();
            Player.prRecStopSpecInstrToggle();
            Thread.Sleep(200);
            Player.prFinish();
        }
        finally
        {
            Player.FinishClicked -= onFinish;
        }

        Assert.Equal(1, finished);
        Assert.False(Player.IsFileOpen);
        Assert.InRange(audioLength(file), 400, 1500);
        Assert.Equal(SupportedAudioFormats.STANDARDPLAY.SamplesPerSec, DictContWrapper.getDictationAudioInfoObject(file).SamplesPerSec);
        Assert.InRange(audioLength(Path.Combine(_dir, "newi.dss")), 200, 1200);
    }

    // Quick play runs over the dictation's real length, then stops and closes by itself; the
    // quick play of the special instruction plays its file, and stops when asked.
    [Fact]
    public void QuickPlayRunsToTheEndAndCloses()
    {
        string file = recorded("play.wav", 800);
        int length = audioLength(file);

        PlayStopToggleHelper.playSelectedDictation(file, false);
        Assert.True(Player.IsFileOpen);
        Assert.Equal(AudioControls.enAudioState.Play, Player.Dictation.State);
        Thread.Sleep(200);
        Assert.InRange(Player.Position, 100, length - 1);
        waitFor(() => !Player.IsFileOpen);
        Assert.Equal(AudioControls.enAudioState.Stop, Player.Dictation.State);

        // The special instruction plays from its own file; without one nothing plays.
        PlayStopToggleHelper.playSelectedDictation(file, true);
        Assert.False(Player.IsFileOpen);
        File.Copy(file, Path.Combine(_dir, "playi.wav"));
        PlayStopToggleHelper.playSelectedDictation(file, true);
        Assert.Equal(AudioControls.enAudioState.Play, Player.Dictation.State);
        PlayStopToggleHelper.stop();
        waitFor(() => !Player.IsFileOpen);
    }

    // Sequenced recording: each new sequence saves the part recorded and goes on in the next part; the
    // parts become dictations of their own and are joined into the full dictation.
    [Fact]
    public void SequencedRecordingMakesPartsAndTheirJoin()
    {
        string first = Path.Combine(_dir, "AB0001_part001.dss");
        DictContWrapper.DictFileMan.CreateXMLFile(first + ".xml");
        Player.createNewDictationFile(first, SupportedAudioFormats.STANDARDPLAY.WaveFormatEx, "");
        Player.Dictation.SequencedRecording = true;
        Player.openFile(first, null, null, true);
        Player.prRecStopDictToggle();
        Thread.Sleep(200);
        Player.prStartNewSequence();
        Thread.Sleep(300);
        Player.prFinish();
        var parts = new System.Collections.Generic.List<string> { first };
        parts.AddRange(Player.SequenceFileSpecs);
        Player.SequenceFileSpecs.Clear();
        Player.Dictation.SequencedRecording = false;
        Assert.Equal(new[] { first, Path.Combine(_dir, "AB0001_part002.dss") }, parts);

        SequencedRecordingManager.I.CreateFullDictationFromParts = true;
        SequencedRecordingManager.I.finishParts(first + ".xml", parts, enDictationState.stateTranscribed, new PlayRecResult());
        SequencedRecordingManager.I.CreateFullDictationFromParts = false;
        int part1 = audioLength(first), part2 = audioLength(parts[1]);
        Assert.InRange(part1, 200, 1000);
        Assert.InRange(part2, 300, 1100);
        string full = Path.Combine(_dir, "AB0001.dss");
        Assert.InRange(audioLength(full), part1 + part2 - 1, part1 + part2 + 1);
        Assert.Equal(enDictationState.stateTranscribed, DictContWrapper.getDictationPropertyObject(full).State);
    }

    // An existing dictation opens in the recorder to dictate on (appended at its end,
    // overwritten at its start); a refused suspend keeps it open; closing without finishing
    // leaves the file as it was; the transcription player cannot record.
    [Fact]
    public void ExistingDictationIsDictatedOnOrLeftAsItWas()
    {
        string file = recorded("exist.wav", 600);
        int length = audioLength(file);
        bool refuse = true;
        PlayRecCancelEventHandler onSuspend = e => e.Cancel = refuse;
        Player.SuspendClicked += onSuspend;
        try
        {
            Player.openFile(file, null, DictContWrapper.getDictationPropertyObject(file), true);
            Player.prGoToEndOfDict();
            Player.prRecStopDictToggle();
            Thread.Sleep(300);
            Player.prStop();
            Player.prGoToBeginningOfDict();
            Player.prInsOverwriteToggle();
            Player.prRecStopDictToggle();
            Thread.Sleep(200);
            Player.prRecStopDictToggle();
            Player.prSuspend();
            Assert.True(Player.IsFileOpen);
            refuse = false;
            Player.prSuspend();
        }
        finally
        {
            Player.SuspendClicked -= onSuspend;
        }
        int dictated = audioLength(file);
        Assert.InRange(dictated, length + 300, length + 1200);

        Player.openFile(file, null, null, true);
        Player.prRecStopDictToggle();
        Thread.Sleep(200);
        Player.prCancel();
        Assert.Equal(dictated, audioLength(file));

        Player.openFile(file, null, null, false);
        Player.prRecStopDictToggle();
        Assert.Equal(AudioControls.enAudioState.Stop, Player.Dictation.State);
        Player.close();

        // After an audio extract the workflow points the dictation at another file: its
        // properties file follows.
        var files = new Zentevik.GALNENIA.SpeechExec.Worklist.Workflow.WorkflowManager.DictFiles(file);
        files.OrigDictFileSpec = Path.Combine(_dir, "extract.wav");
        Assert.Equal(Path.Combine(_dir, "extract.wav") + ".xml", files.OrigXmlFileSpec);
    }

    // Recorder commands: a marked passage is deleted and the deletion undone; spoken
    // instructions are found again; speed stays within its range.
    [Fact]
    public void RecorderCommandsEditAndFindPassages()
    {
        string file = recorded("edit.wav", 1000);
        int length = audioLength(file);
        var states = new System.Collections.Generic.List<AudioControls.enAudioState>();
        AudioControls.AudioStateEventHandler onState = states.Add;
        Player.StateEvent += onState;
        try
        {
            Player.openFile(file, null, null, true);
            Player.prMarkBeginningOfSelection();
            Player.prPlay();
            Thread.Sleep(400);
            Player.prStop();
            Player.prMarkEndOfSelection();
            int marked = Player.Position;
            Player.prDeleteMarkedSelection();
            Assert.InRange(Player.Length, length - marked - 5, length - marked + 5);
            Assert.Contains(AudioControls.enAudioState.StopAfterDelete, states);
            Player.prUndoDeleteSelection();
            Assert.Equal(length, Player.Length);

            Player.prGoToEndOfDict();
            Player.prRecStopSpokenInstrToggle();
            Thread.Sleep(100);
            Player.prRecStopSpokenInstrToggle();
            Player.prGoToBeginningOfDict();
            Player.prGoToNextSpokenInstr();
            Assert.Equal(length, Player.Position);

            Player.adjustSpeed(1000);
            Player.prGoToBeginningOfDict();
            Player.prPlay();
            Thread.Sleep(300);
            Assert.InRange(Player.Position, 500, Player.Length);
            Player.prFinish();
        }
        finally
        {
            Player.StateEvent -= onState;
        }
        Assert.InRange(audioLength(file), length + 100, length + 800);
    }

    // Finish destinations: plain finish and what is available, the transcription services for
    // authors only; no dialog when there is nothing to choose or a choice is remembered.
    [Fact]
    public void FinishOptionsOfferWhatIsAvailable()
    {
        int sendLater = (int)DictFinishOption.SendLater, offline = (int)DictFinishOption.SendToOfflineVoiceRecognition;
        Assert.Equal(new[] { sendLater, offline, (int)DictFinishOption.SendForTranscriptionAndOfflineVoiceRecognition, (int)DictFinishOption.SendForTranscriptionAndVoiceRecognition },
            DictationFinishHelper.GetAvailableFinishOptions(true, true, true, true, -1).Select(o => o.OptionId));
        Assert.Equal(new[] { sendLater, offline }, DictationFinishHelper.GetAvailableFinishOptions(false, true, true, true, -1).Select(o => o.OptionId));
        Assert.Empty(DictationFinishHelper.GetAvailableFinishOptions(false, false, true, true, -1));
        Assert.Empty(DictationFinishHelper.GetAvailableFinishOptions(true, true, false, false, offline));
    }

    // Renaming by properties: the configured values joined by the separator, a taken name
    // numbered, all files of the dictation moved; nothing when the rule is off.
    [Fact]
    public void FinishedDictationIsRenamedByItsProperties()
    {
        TestEnvironment.LoadSettings();
        string first = recorded("d1.wav", 50), second = recorded("d2.wav", 50);
        foreach (string file in new[] { first, second })
        {
            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(file);
            dict.Author = "Smith";
            dict.SetCustomProperty("Ref", "A/7");
            dict.SaveDictationProperties();
        }
        Assert.False(RenameByDictPropsHelper.I.renameByDictProps(first).OperationHappened);

        UserSettController.I.setBoolItemValue(SettingIDs.Dict_RenameNewDictFilenameUsingDictProps, true);
        UserSettController.I.setStringItemValue(SettingIDs.Dict_RenameNewDictFilenameDictPropIDs, "Author,Missing,Ref");
        UserSettController.I.setStringItemValue(SettingIDs.Dict_RenameNewDictFilenameSeparator, "-");
        FileOperationResult result = RenameByDictPropsHelper.I.renameByDictProps(first);
        Assert.Equal(Path.Combine(_dir, "Smith-A7.wav"), result.DestinationFileInfo.FullName);
        Assert.True(File.Exists(Path.Combine(_dir, "Smith-A7.wav.xml")) && !File.Exists(first));
        Assert.Equal(Path.Combine(_dir, "Smith-A7_1.wav"), RenameByDictPropsHelper.I.renameByDictProps(second).DestinationFileInfo.FullName);
    }
}
