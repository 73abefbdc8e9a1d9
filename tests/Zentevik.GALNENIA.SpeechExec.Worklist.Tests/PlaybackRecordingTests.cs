using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;

public class PlaybackRecordingTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "pr" + Guid.NewGuid().ToString("N"));
    private static PlayRecController Player => PlayRecController.I;

    public PlaybackRecordingTests()
    {
        Directory.CreateDirectory(_dir);
        SpeechExecEnvironment.I.ApplicationDirectory = _dir;
        SpeechExecEnvironment.I.UserDataDirectory = Path.Combine(_dir, "user");
        new DictationPropertyConfiguration().Save(SpeechExecEnvironment.I.DictationPropertyConfigurationFilePath);
        DictContWrapper.loadConfiguration();
    }

    public void Dispose()
    {
        PlayRecController.deinitialize();
        Directory.Delete(_dir, true);
    }

    private static int audioLength(string file) => DictContWrapper.getDictationAudioInfoObject(file).Length;

    private static void waitFor(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 5000) { Thread.Sleep(20); }
        Assert.True(condition());
    }

    // W7: the recorder creates the new dictation in the chosen format, records the dictation and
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
        Assert.InRange(audioLength(file), 400, 1000);
        Assert.Equal(SupportedAudioFormats.STANDARDPLAY.SamplesPerSec, DictContWrapper.getDictationAudioInfoObject(file).SamplesPerSec);
        Assert.InRange(audioLength(Path.Combine(_dir, "newi.dss")), 200, 800);
    }

    // W9: quick play runs over the dictation's real length, then stops and closes by itself.
    [Fact]
    public void QuickPlayRunsToTheEndAndCloses()
    {
        string file = Path.Combine(_dir, "play.wav");
        Player.createNewDictationFile(file, SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx, "");
        Player.openFile(file, null, null, true);
        Player.prRecStopDictToggle();
        Thread.Sleep(500);
        Player.prSuspend();
        int length = audioLength(file);

        PlayStopToggleHelper.playSelectedDictation(file, false);
        Assert.True(Player.IsFileOpen);
        Assert.Equal(AudioControls.enAudioState.Play, Player.Dictation.State);
        Thread.Sleep(200);
        Assert.InRange(Player.Position, 100, length - 1);
        waitFor(() => !Player.IsFileOpen);
        Assert.Equal(AudioControls.enAudioState.Stop, Player.Dictation.State);
    }
}
