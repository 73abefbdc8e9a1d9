using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Audio;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

// A new dictation and dictating on an existing one, on the program's shipped default settings and in its shipped folders. The workflow
// methods createNewDictationInner and processExistingDictationInner do not load under Mono (they
// create the WPF-holding PlayRecStartingInfo), so the methods they call are taken in their order.
public class ShippedSettingsWorkflowTests : IDisposable
{
    private readonly string _dir = TestEnvironment.NewTempFolder("ss");
    private static PlayRecController Player => PlayRecController.I;

    public ShippedSettingsWorkflowTests()
    {
        TestEnvironment.UseFolderAsAuthor(_dir);
        TestEnvironment.LoadConfiguration();
        TestEnvironment.LoadShippedSettings(_dir);
    }

    public void Dispose()
    {
        PlayRecController.deinitialize();
        TestEnvironment.End();
        Directory.Delete(_dir, true);
    }

    private static string folder(FolderType type)
    {
        string path = UserSettController.QuickAccess.GetAppropriateFolderPathForDictation(false, type);
        Assert.True(Directory.Exists(path));
        return path;
    }

    // The new dictation is created in the Suspended folder in the shipped recording format,
    // recorded, and finished into the Finished folder in the author's finished state, which is
    // not one the author and transcriptionist may only listen to.
    [Fact]
    public void NewDictationIsRecordedAndFinishedForTranscription()
    {
        string suspended = folder(FolderType.AUTH_SUSPENDED_FOLDER), finished = folder(FolderType.AUTH_FINISH_FOLDER);
        WAVEFORMATEX format = UserSettController.QuickAccess.NewDict_WAVAudioFormatBinary.WaveFormatEX;
        string xml = suspended + WorkflowManager.generateTempDictationName(AudioFormatHelper.getFileExtensionByAudioFormat(format).ToLower(), false);
        WorkflowManager.createDictationXML(xml);
        string audio = xml.getFullFileNameWithoutExtension();
        Player.createNewDictationFile(audio, format, "");
        Assert.Equal(new[] { Path.GetFileName(audio), Path.GetFileName(xml) }, Directory.GetFiles(suspended).Select(Path.GetFileName).OrderBy(n => n));

        Player.openFile(audio, null, DictContWrapper.getDictationPropertyObject(audio), true);
        Player.prRecStopDictToggle();
        Thread.Sleep(300);
        Player.prFinish();
        WorkflowManager.updateXMLFromSoundFile(xml, audio, true, null);
        string final = WorkflowManager.copyFile(audio, finished, true, true, enFileOpDialogResult.NO, false).DestinationFileInfo.FullName;
        WorkflowManager.setDictationState(final, enDictationState.stateTranscribed, true, "tester", false);

        Assert.Equal(Path.GetFileName(audio), Path.GetFileName(final));
        Assert.True(File.Exists(finished + Path.GetFileName(final)));
        IDictationProperty props = DictContWrapper.getDictationPropertyObject(final);
        Assert.InRange(props.DictationLength, 300, 1500);
        Assert.NotEqual(WorkflowAction.PlayerLimited, WorkflowHelper.GetWorkflowDetails(props).Action);
    }

    // An existing dictation in the Finished folder is opened through the workflow's file specs
    // (DictFiles, as processExistingDictationInner makes them), dictated on at its end, and its
    // properties take the new length.
    [Fact]
    public void ExistingDictationIsDictatedOnInTheShippedFolder()
    {
        string file = folder(FolderType.AUTH_FINISH_FOLDER) + "Report.wav";
        WorklistCoreTests.writeWav(file, 500);
        DictContWrapper.getDictationPropertyObject(file).SaveDictationProperties();

        var working = new WorkflowManager.DictFiles(new WorkflowManager.DictFiles(file, "").OrigDictFileSpec);
        Player.openFile(working.OrigDictFileSpec, working.OrigSpecInstrFileSpec, DictContWrapper.getDictationPropertyObject(working.OrigDictFileSpec), true);
        Player.prGoToEndOfDict();
        Player.prRecStopDictToggle();
        Thread.Sleep(300);
        Player.prFinish();
        WorkflowManager.updateXMLFromSoundFile(working.OrigXmlFileSpec, working.OrigDictFileSpec, false, null);

        Assert.InRange(DictContWrapper.getDictationPropertyObject(file).DictationLength, 800, 2000);
    }
}
