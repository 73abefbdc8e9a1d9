using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;

// W7-W12 on the merged code: a dictation as the recorder writes it goes through the codec's file work.
public class DictationFlowTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "df" + Guid.NewGuid().ToString("N"));

    public DictationFlowTests()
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

    private static int lengthOf(string file) => DictContWrapper.getDictationAudioInfoObject(file).Length;

    // A DSS dictation recorded by the recorder is split, converted and encrypted by the codec:
    // the parts keep the dictation format and add up to its length, the conversion keeps the
    // length in the new format, and the format's encryption gives back the recorded file.
    [Fact]
    public void RecordedDssIsSplitConvertedAndEncrypted()
    {
        string dss = Path.Combine(_dir, "rec.dss");
        PlayRecController.I.createNewDictationFile(dss, SupportedAudioFormats.STANDARDPLAY.WaveFormatEx, "");
        PlayRecController.I.openFile(dss, null, null, true);
        PlayRecController.I.prRecStopDictToggle();
        Thread.Sleep(600);
        PlayRecController.I.prSuspend();
        int length = lengthOf(dss);
        Assert.InRange(length, 600, 2000);

        string[] parts = Directory.GetFiles(DictContWrapper.DictFileMan.SplitDictation(dss, "rec_part", "", 2, 0)).OrderBy(p => p).ToArray();
        Assert.Equal(new[] { "rec_part001.dss", "rec_part002.dss" }, parts.Select(Path.GetFileName));
        Assert.All(parts, p => Assert.Equal(SupportedAudioFormats.DICTATION_FORMAT_TAG, DictContWrapper.getDictationAudioInfoObject(p).FormatTag));
        Assert.InRange(parts.Sum(lengthOf), length - 1, length + 1);

        string wav = null;
        ConvertHelper.ConvertDictationAsynchronously(dss, null, SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx, ref wav, false, null);
        Assert.Equal(Path.Combine(_dir, "rec.wav"), wav);
        Assert.Equal(1, DictContWrapper.getDictationAudioInfoObject(wav).FormatTag);
        Assert.InRange(lengthOf(wav), length - 1, length + 1);

        byte[] recorded = File.ReadAllBytes(dss);
        new EncryptionPerformer(dss, dss, "pw", enEncryptMode.Encrypt, null).Encrypt();
        Assert.True(DictContWrapper.DictFileMan.IsFileDSSEncrypted(dss));
        new EncryptionPerformer(dss, dss, "pw", enEncryptMode.Encrypt, null).Decrypt();
        Assert.Equal(recorded, File.ReadAllBytes(dss));
        PlayRecController.I.openFile(dss, null, null, false);
        Assert.Equal(length, PlayRecController.I.Length);
        PlayRecController.I.close();
    }
}
