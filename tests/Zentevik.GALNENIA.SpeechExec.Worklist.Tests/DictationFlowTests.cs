/*
 * Runs recorded dictations through the recorder controller, the codec wrappers, the workflow
 * manager and simulated hand microphones, all inside a temporary folder. The constructor points
 * the environment at that folder, sets the author role and loads a configuration with two custom
 * string properties, Ref and Dept; Dispose tears the recorder controller down and deletes the
 * folder. The helper recorded makes real audio by toggling recording on the shared
 * PlayRecController singleton and sleeping, so recorded lengths are asserted as ranges. The helper
 * workflow reaches WorkflowManager's private static members by reflection. Because the controller
 * is a singleton, each test opens and closes it in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using SpExec.Common.Environment;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;

// A dictation as the recorder writes it goes through the codec's file work.
public class DictationFlowTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own folder, which Dispose
    /// deletes.
    /// </summary>
    private readonly string _dir = TestEnvironment.NewTempFolder("df");

    public DictationFlowTests()
    {
        TestEnvironment.UseFolder(_dir);
        // Role is a process-wide value; it is set before the configuration and settings load.
        ApplicationInfo.I.Role = Role.Author;
        var config = new DictationPropertyConfiguration();
        // These are the properties the barcode test lists in BarCode_ScanToPropertyIDs, in that
        // order: both are custom, string-typed and editable by the author.
        foreach (string id in new[] { "Ref", "Dept" })
            config.Properties.Add(new DictationPropertyInformation { PropertyIdentifier = id, DisplayName = id, Type = enBasicTypes.String, CustomProperty = true, EditableByAuthor = true });
        TestEnvironment.LoadConfiguration(config);
        TestEnvironment.LoadSettings();
    }

    /// <summary>
    /// Creates an empty dictation in the given format with an empty third argument (the DS2
    /// recording passes an encrypted password there), opens it for recording, starts recording,
    /// waits and suspends. The length follows the wait: 600 ms is asserted to land between 600 and
    /// 2000.
    /// </summary>
    private string recorded(string name, WAVEFORMATEX format, int milliseconds)
    {
        string file = Path.Combine(_dir, name);
        PlayRecController.I.createNewDictationFile(file, format, "");
        PlayRecController.I.openFile(file, null, null, true);
        PlayRecController.I.prRecStopDictToggle();
        Thread.Sleep(milliseconds);
        PlayRecController.I.prSuspend();
        return file;
    }

    /// <summary>
    /// Does two jobs: with a value it sets the named private static field and returns null; without
    /// one it calls the named parameterless private static method. A null value means a call, so a
    /// field cannot be cleared to null through here and the tests reset with an empty string.
    /// </summary>
    private static object workflow(string member, object value = null)
    {
        const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        if (value != null)
        {
            typeof(WorkflowManager).GetField(member, flags).SetValue(null, value);
            return null;
        }
        return typeof(WorkflowManager).GetMethod(member, flags).Invoke(null, null);
    }

    /// <summary>
    /// The controller is deinitialized before the folder and everything the tests wrote are deleted
    /// recursively.
    /// </summary>
    public void Dispose()
    {
        PlayRecController.deinitialize();
        Directory.Delete(_dir, true);
    }

    /// <summary>
    /// Lengths here are compared with sleep times in milliseconds and with the lengths writeWav is
    /// given.
    /// </summary>
    private static int lengthOf(string file) => DictContWrapper.getDictationAudioInfoObject(file).Length;

    // A DSS dictation recorded by the recorder is split, converted and encrypted by the codec:
    // the parts keep the dictation format and add up to its length, the conversion keeps the
    // length in the new format, the format's encryption keeps the length readable and gives back
    // the recorded file; a DS2 recorded with a password is written in that encryption.
    [Fact]
    public void RecordedDssIsSplitConvertedAndEncrypted()
    {
        string dss = recorded("rec.dss", SupportedAudioFormats.STANDARDPLAY.WaveFormatEx, 600);
        int length = lengthOf(dss);
        Assert.InRange(length, 600, 2000);

        // SplitDictation returns the folder holding the parts. Sorting by path puts them in
        // numbered order: two parts with three-digit suffixes.
        string[] parts = Directory.GetFiles(DictContWrapper.DictFileMan.SplitDictation(dss, "rec_part", "", 2, 0)).OrderBy(p => p).ToArray();
        Assert.Equal(new[] { "rec_part001.dss", "rec_part002.dss" }, parts.Select(Path.GetFileName));
        Assert.All(parts, p => Assert.Equal(SupportedAudioFormats.DICTATION_FORMAT_TAG, DictContWrapper.getDictationAudioInfoObject(p).FormatTag));
        // One unit of slack either way allows for rounding when the length is divided between the
        // parts.
        Assert.InRange(parts.Sum(lengthOf), length - 1, length + 1);

        string wav = null;
        // wav goes in as null and comes back by ref as the output path: the source name with a
        // .wav extension in the same folder.
        ConvertHelper.ConvertDictationAsynchronously(dss, null, SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx, ref wav, false, null);
        Assert.Equal(Path.Combine(_dir, "rec.wav"), wav);
        // Format tag 1 is the WAVE format tag for PCM.
        Assert.Equal(1, DictContWrapper.getDictationAudioInfoObject(wav).FormatTag);
        Assert.InRange(lengthOf(wav), length - 1, length + 1);

        // The bytes are kept so the decrypt round trip can be compared byte for byte.
        byte[] written = File.ReadAllBytes(dss);
        // Source and destination are the same path, so encryption happens in place. The Decrypt
        // calls below use a performer that is also built with Encrypt mode.
        new EncryptionPerformer(dss, dss, "pw", enEncryptMode.Encrypt, null).Encrypt();
        Assert.True(DictContWrapper.DictFileMan.IsFileDSSEncrypted(dss));
        Assert.Equal(length, lengthOf(dss));
        new EncryptionPerformer(dss, dss, "pw", enEncryptMode.Encrypt, null).Decrypt();
        Assert.Equal(written, File.ReadAllBytes(dss));
        // Opening without recording (false) checks that the player reads the same length from the
        // restored file.
        PlayRecController.I.openFile(dss, null, null, false);
        Assert.Equal(length, PlayRecController.I.Length);
        PlayRecController.I.close();

        // A DS2 recorded with a password is written in the format's encryption, marked so.
        string ds2 = Path.Combine(_dir, "pro.ds2");
        // The properties file exists before recording so the encryption flag has a file to be
        // saved to.
        DictContWrapper.DictFileMan.CreateXMLFile(ds2 + ".xml");
        // The password goes to the recorder already encrypted through the password dialog's
        // encryption object.
        PlayRecController.I.createNewDictationFile(ds2, SupportedAudioFormats.QUALITYPLAY.WaveFormatEx, Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmPwdDlg.EncryptionObject.EncryptString("pw"));
        PlayRecController.I.openFile(ds2, null, null, true);
        PlayRecController.I.prRecStopDictToggle();
        Thread.Sleep(300);
        // This recording ends with prFinish, where the DSS recording ends with prSuspend.
        PlayRecController.I.prFinish();
        Assert.True(DictContWrapper.DictFileMan.IsFileDSSEncrypted(ds2));
        Assert.True(DictContWrapper.getDictationPropertyObject(ds2).Encrypted);
        int recordedLength = lengthOf(ds2);
        Assert.InRange(recordedLength, 300, 1500);
        // Decrypting must leave the length the encrypted file reported.
        new EncryptionPerformer(ds2, ds2, "pw", enEncryptMode.Encrypt, null).Decrypt();
        Assert.Equal(recordedLength, lengthOf(ds2));
    }

    // Barcode scan: the hand microphone's scan button reads a barcode into the dictation open
    // in the recorder, through the new-dictation workflow's handler: each scan fills the next
    // property of the configured list; another button reads nothing.
    [Fact]
    public void DeviceScanFillsTheRecordedDictationsProperties()
    {
        // Scans are accepted only when event-triggered scanning is on; the ID list fixes the order
        // in which properties are filled.
        UserSettController.I.setBoolItemValue(SettingIDs.BarCode_EnableEventTriggeredScan, true);
        UserSettController.I.setStringItemValue(SettingIDs.BarCode_ScanToPropertyIDs, "Ref,Dept");
        string file = recorded("scan.wav", SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx, 50);
        // Saving writes the .xml properties file that the workflow's temporary-file field is
        // pointed at below.
        DictContWrapper.getDictationPropertyObject(file).SaveDictationProperties();
        // Connects a simulated device; its InstanceId identifies it in every later press and in
        // the Disconnect call.
        var device = SpeechMikeDevice.ConnectedDevices.Connect(new SpeechMikeDevice.Device { LFHNumber = 3300 });
        try
        {
            // Only the command button is enabled as a barcode trigger.
            Zentevik.GALNENIA.SpeechExec.AudioManager.SpeechMikeManager.I.EnableBarcodeTriggerForButton(device.InstanceId, SpeechMikeButton.ButtonCommand, true);
            // The private field is set to this dictation's properties file before the recorder
            // events are registered, which is the order the handler needs to find the file.
            workflow("m_sTmpDictXMLFullFileSpec", file + ".xml");
            workflow("registerNewDictationRecorderEvents");
            PlayRecController.I.openFile(file, null, DictContWrapper.getDictationPropertyObject(file), true);
            // Three scans fill only two properties: 111 goes to Ref and 222 to Dept. Nothing is
            // left for 333, and no assertion reads it.
            foreach (string code in new[] { "111", "222", "333" })
                SpeechMikeDevice.ConnectedDevices.PressBarcodeTrigger(device.InstanceId, SpeechMikeButton.ButtonCommand.ToString(), code);
            // Play is not enabled as a trigger, so 444 must not be stored.
            SpeechMikeDevice.ConnectedDevices.PressBarcodeTrigger(device.InstanceId, SpeechMikeButton.ButtonPlay.ToString(), "444");
        }
        finally
        {
            // The finally block undoes the setup in reverse order, so the static workflow state
            // and the simulated device do not leak into other tests.
            workflow("unregisterNewDictationRecorderEvents");
            workflow("m_sTmpDictXMLFullFileSpec", "");
            SpeechMikeDevice.ConnectedDevices.Disconnect(device);
            PlayRecController.I.close();
        }
        // A fresh DictationProperty is read from the saved file, so the assertions see what the
        // handler wrote to disk.
        IDictationProperty dict = new DictationProperty(file, null);
        object reference = null, dept = null;
        dict.GetCustomProperty("Ref", ref reference);
        dict.GetCustomProperty("Dept", ref dept);
        Assert.Equal("111", reference);
        Assert.Equal("222", dept);
    }

    // Author mail notification: the transcriptionist's notification (the dictation's
    // properties file without audio, a document named after it) come into the author's inbox;
    // send/receive hands it on to the author's notification with its state and attachment, and
    // moves the sent dictation into the archive as set.
    [Fact]
    public void AuthorNotificationIsHandedOnAndTheSentDictationArchived()
    {
        string inbox = Path.Combine(_dir, "in"), sent = Path.Combine(_dir, "sent");
        // Registers the inbox, sent items and author archive folders in the user settings and
        // creates each one on disk.
        foreach (var folder in new[] { new FolderItem("in", FolderType.INBOX_FOLDER, inbox, "In"), new FolderItem("sent", FolderType.SENT_FOLDER, sent, "Sent"),
            new FolderItem("arch", FolderType.AUTH_ARCHIVE_FOLDER, Path.Combine(_dir, "arch"), "Archive") })
        {
            Directory.CreateDirectory(folder.Path);
            UserSettController.I.setFolderItem(folder);
        }
        // With this on, receiving a notification moves the matching dictation out of sent items
        // into the archive.
        UserSettController.I.setBoolItemValue(SettingIDs.Dict_AuthorNotifReceivedMoveToArchiveFromSentItems, true);
        string sentDictation = Path.Combine(sent, "rep.wav");
        WorklistCoreTests.writeWav(sentDictation, 100);
        IDictationProperty dict = DictContWrapper.getDictationPropertyObject(sentDictation);
        dict.SaveDictationProperties();
        // A notification is the properties file in the inbox without its audio; its name,
        // rep.wav.xml, matches the sent dictation.
        File.Copy(sentDictation + ".xml", Path.Combine(inbox, "rep.wav.xml"));
        dict = new DictationProperty(Path.Combine(inbox, "rep.wav"), null);
        // Only the inbox copy is marked Finished; the handed-on state has to come from this file.
        dict.State = enDictationState.Finished;
        dict.SaveDictationProperties();
        // The document shares the dictation's base name, rep, which is how it becomes the
        // attachment.
        File.WriteAllText(Path.Combine(inbox, "rep.txt"), "transcript");

        var received = new System.Collections.Generic.List<AuthorMailNotifParam>();
        AuthorMailNotifHelper.receiveNotifications(received.Add);

        AuthorMailNotifParam notification = Assert.Single(received);
        Assert.Equal("rep.wav", notification.DictationName);
        Assert.Equal(enDictationState.Finished, notification.DictationState);
        Assert.True(notification.SaveAttachmentsEnabled);
        Assert.Equal(new[] { Path.Combine(inbox, "rep.txt") }, notification.Attachments);
        // Both the inbox properties file and the sent audio are gone after the hand-on.
        Assert.False(File.Exists(Path.Combine(inbox, "rep.wav.xml")) || File.Exists(sentDictation));
        // The archived dictation lands in today's archive folder, with the false argument passed
        // to createTodaysArchiveFolder.
        Assert.True(File.Exists(Path.Combine(ArchiveHelper.createTodaysArchiveFolder(false), "rep.wav")));
        // A second pass finds nothing: the first one used up the notification.
        AuthorMailNotifHelper.receiveNotifications(received.Add);
        Assert.Single(received);
    }

    // A second start of processing while a dictation runs returns at once and leaves the
    // running one's guard in place.
    [Fact]
    public void SecondProcessingStartLeavesTheRunningGuard()
    {
        const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        // The running flag is a private static field, so it is shared with every test. The finally
        // block clears it.
        var running = typeof(WorkflowManager).GetField("m_bIsDictationRunning", flags);
        running.SetValue(null, true);
        try
        {
            // The type list selects the overload that takes these five parameters.
            typeof(WorkflowManager).GetMethod("processExistingDictation", flags, null,
                new[] { typeof(string), typeof(bool), typeof(IDictationProperty), typeof(bool), typeof(bool) }, null)
                .Invoke(null, new object[] { Path.Combine(_dir, "x.wav"), true, null, false, false });
            // The flag stays true, so the call returned without touching the running dictation's
            // guard.
            Assert.True((bool)running.GetValue(null));
        }
        finally
        {
            running.SetValue(null, false);
        }
    }

    // Copy/move to folder (WorkflowManager.copyFile, as the commands call it): a name taken
    // by another dictation is resolved automatically; a move takes the source away.
    [Fact]
    public void CopyToFolderRenamesOnAConflict()
    {
        // With automatic resolution on, a name clash produces a new name and no dialog;
        // enFileOpDialogResult.NONE is passed as the dialog answer.
        UserSettController.I.setBoolItemValue(SettingIDs.WL_AutoResolveFilenameConflicts, true);
        string target = Path.Combine(_dir, "target");
        Directory.CreateDirectory(target);
        // The target already holds an a.wav of length 200. The recorded source has the same name
        // and a different length.
        WorklistCoreTests.writeWav(Path.Combine(target, "a.wav"), 200);
        string source = recorded("a.wav", SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx, 50);
        DictContWrapper.getDictationPropertyObject(source).SaveDictationProperties();

        // The fourth argument picks copy (false) or move (true). The assertion message carries any
        // exception the operation caught.
        FileOperationResult copied = WorkflowManager.copyFile(source, target, true, false, enFileOpDialogResult.NONE, false);
        Assert.True(copied.OperationHappened, copied.LastException?.ToString());
        Assert.NotEqual(Path.Combine(target, "a.wav"), copied.DestinationFileInfo.FullName);
        Assert.Equal(lengthOf(source), lengthOf(copied.DestinationFileInfo.FullName));
        // The existing file keeps its length of 200, so the copy did not overwrite it.
        Assert.Equal(200, lengthOf(Path.Combine(target, "a.wav")));

        FileOperationResult moved = WorkflowManager.copyFile(source, target, true, true, enFileOpDialogResult.NONE, false);
        Assert.True(moved.OperationHappened && !File.Exists(source));
        // Three files remain in the target: the original, the renamed copy and the renamed moved
        // file.
        Assert.Equal(3, Directory.GetFiles(target, "*.wav").Length);
    }

    // Device control: the hand microphone's buttons, as set up on the device, record into and
    // play the dictation open in the player window; a button set to nothing does nothing.
    [Fact]
    public void HandMicrophoneButtonsDriveTheOpenPlayer()
    {
        string file = recorded("mike.wav", SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx, 50);
        var device = SpeechMikeDevice.ConnectedDevices.Connect(new SpeechMikeDevice.Device { LFHNumber = 3500 });
        // Only Record and Play are mapped. ButtonEol has no mapping, so pressing it must change
        // nothing.
        device.ButtonEvents["ButtonRecord"] = "Record";
        device.ButtonEvents["ButtonPlay"] = "Play";
        // IsPlayerVisible is a private instance property, set by reflection to make the controller
        // treat the player as shown. The finally block sets it back.
        var visible = typeof(PlayRecController).GetProperty("IsPlayerVisible", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Action<string> press = button => SpeechMikeDevice.ConnectedDevices.PressButton(device.InstanceId, button);
        try
        {
            PlayRecController.I.openFile(file, null, null, true);
            visible.SetValue(PlayRecController.I, true);
            PlayRecController.I.activateDeviceControl();
            int length = PlayRecController.I.Length;
            // The first Record press starts recording and the second stops it. After 300 ms the
            // length must grow by 250 to 1200.
            press("ButtonRecord");
            Thread.Sleep(300);
            press("ButtonRecord");
            Assert.InRange(PlayRecController.I.Length, length + 250, length + 1200);
            press("ButtonEol");
            Assert.Equal(AudioControls.enAudioState.Stop, PlayRecController.I.Dictation.State);
            // Rewinding first gives Play some audio to play from the beginning.
            PlayRecController.I.prGoToBeginningOfDict();
            press("ButtonPlay");
            Assert.Equal(AudioControls.enAudioState.Play, PlayRecController.I.Dictation.State);
        }
        finally
        {
            PlayRecController.I.deactivateDeviceControl();
            visible.SetValue(PlayRecController.I, false);
            SpeechMikeDevice.ConnectedDevices.Disconnect(device);
            PlayRecController.I.close();
        }
    }
}
