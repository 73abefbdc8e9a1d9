/*
 * Tests the file handling of dictations in a fresh temporary folder per test. The constructor
 * creates the folder, makes it the application folder and loads an empty dictation property
 * configuration, which DictContWrapper reads. Dispose deletes the folder. The dictation helper
 * builds a dictation from three files, and the tests move, delete and recover such dictations.
 */
using System;
using System.IO;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;


public class WorkflowFilesTests : IDisposable
{
    private readonly string _dir = TestEnvironment.NewTempFolder("wf");
    private string Folder => Path.Combine(_dir, "dict");

    public WorkflowFilesTests()
    {
        // CreateDirectory also creates _dir, the parent that UseFolder then points the program at.
        Directory.CreateDirectory(Folder);
        TestEnvironment.UseFolder(_dir);
        TestEnvironment.LoadConfiguration();
    }

    public void Dispose()
    {
        Directory.Delete(_dir, true);
    }

    private string dictation(string name)
    {
        string audio = Path.Combine(Folder, name + ".wav");
        File.WriteAllText(audio, "audio " + name);
        // The special instruction's name is the audio name plus "i". The move test expects
        // rec01i.wav to follow the audio as rec02i.wav.
        File.WriteAllText(Path.Combine(Folder, name + "i.wav"), "instruction");
        DictContWrapper.DictFileMan.CreateXMLFile(audio + ".xml");
        return audio;
    }

    // A dictation is its audio, properties and special instruction: moved, made read-only and
    // deleted together.
    [Fact]
    public void DictationFilesMoveAndDeleteTogether()
    {
        string audio = dictation("rec01");
        string target = Path.Combine(Folder, "rec02.wav");

        DictContWrapper.moveDictation(audio, target);
        Assert.False(File.Exists(audio));
        Assert.True(File.Exists(target) && File.Exists(target + ".xml") && File.Exists(Path.Combine(Folder, "rec02i.wav")));

        DictContWrapper.DictFileMan.HandleReadOnlyFlag(target, true);
        Assert.True(DictContWrapper.DictFileMan.IsDictationReadOnly(target));
        // The dictation was just made read-only, so it is deleted only with this flag set.
        DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = true;
        DictContWrapper.deleteDictation(target);
        Assert.Empty(DictContWrapper.DictPropController.GetDictationPaths(Folder, false, false));
        Assert.Empty(Directory.GetFiles(Folder));
    }

    // After an abnormal end the newer working copy goes back to the original, once.
    [Fact]
    public void LostWorkingCopyIsRecoveredOnce()
    {
        string original = dictation("orig");
        string working = Path.Combine(Folder, "work.wav");
        File.WriteAllText(working, "recorded more");
        // Dating the working copy one minute ahead makes it the newer file, which recovery copies
        // back over the original.
        File.SetLastWriteTimeUtc(working, DateTime.UtcNow.AddMinutes(1));
        ErrorRecoveryHelper.storeLastFileInfo(original, working);

        ErrorRecoveryHelper.recoverLostFile(true);
        Assert.Equal("recorded more", File.ReadAllText(original));

        File.WriteAllText(working, "later");
        // The working copy changes again, but a second recovery leaves the original as it was.
        ErrorRecoveryHelper.recoverLostFile(true);
        Assert.Equal("recorded more", File.ReadAllText(original));
    }
}
