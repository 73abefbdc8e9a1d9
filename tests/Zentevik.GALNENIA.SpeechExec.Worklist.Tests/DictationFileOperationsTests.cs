/*
 * Tests the file operations on dictations: split, encryption, document attach and detach, convert,
 * rename, import, state options, the properties dialog, barcode lookup, the notification window
 * and cut and paste. Each test gets a fresh temp folder with a "dict" subfolder, registered as the
 * author's folder, along with a property configuration and settings loaded before FolderDSManager
 * is initialized. The dictation helper writes a WAV file, sets its author and state, saves the
 * properties and stores the sound information, so the tests start from a dictation whose length is
 * known. Dispose undoes the initialization and deletes the whole temp tree.
 */
using System;
using System.IO;
using System.Linq;
using SpExec.Common.Environment;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;


// The dictation file operations the commands call, on WAV dictations made for the test.
public class DictationFileOperationsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own temp folder.
    /// </summary>
    private readonly string _dir = TestEnvironment.NewTempFolder("fo");
    /// <summary>
    /// Files written directly into _dir lie outside the dictation folder; the import, detach and
    /// paste tests use it as the outside location.
    /// </summary>
    private string Folder => Path.Combine(_dir, "dict");

    public DictationFileOperationsTests()
    {
        Directory.CreateDirectory(Folder);
        TestEnvironment.UseFolderAsAuthor(_dir);
        var config = new DictationPropertyConfiguration();
        config.Properties.Add(new DictationPropertyInformation { PropertyIdentifier = "Author", DisplayName = "Author", Type = enBasicTypes.String, EditableByAuthor = true });
        // Worktype is required for authors, and dictation() never sets it, so the properties
        // dialog test sees the required properties as unfilled before the dialog is shown.
        config.Properties.Add(new DictationPropertyInformation { PropertyIdentifier = "Worktype", DisplayName = "Worktype", Type = enBasicTypes.String, EditableByAuthor = true, RequiredByAuthor = true });
        TestEnvironment.LoadConfiguration(config);
        var defaults = new SettingsBase();
        // With conflicts resolved automatically, an import onto a taken name is renamed rather
        // than asked about; the import test expects renamed_0002.dss.
        defaults.setItem(new SettingItemBase(SettingIDs.WL_AutoResolveFilenameConflicts, 0, "true", false));
        TestEnvironment.LoadSettings(defaults);
        FolderDSManager.initialize();
    }

    /// <summary>
    /// The manager is deinitialized before the recursive delete removes every file the tests
    /// created.
    /// </summary>
    public void Dispose()
    {
        FolderDSManager.deinitialize();
        Directory.Delete(_dir, true);
    }

    /// <summary>
    /// Returns the audio path; the properties file is that path plus ".xml".
    /// </summary>
    private string dictation(string name, int milliseconds)
    {
        string audio = Path.Combine(Folder, name);
        WorklistCoreTests.writeWav(audio, milliseconds);
        IDictationProperty dict = DictContWrapper.getDictationPropertyObject(audio);
        dict.Author = "Ann";
        dict.State = enDictationState.Pending;
        dict.SaveDictationProperties();
        // Reads the sound file back into its properties, so the stored DictationLength matches the
        // milliseconds written.
        DictContWrapper.DictFileMan.UpdateDictationPropertiesWithSoundfileInformation(audio + ".xml", audio, true);
        return audio;
    }

    /// <summary>
    /// The length comes from the audio itself, in milliseconds, as the values passed to dictation()
    /// are.
    /// </summary>
    private static int lengthOf(string audio) => DictContWrapper.getDictationAudioInfoObject(audio).Length;

    // Split, through the split wizard: at most one part per minute; three parts of a
    // three-minute dictation (each after the first starting the overlap earlier) join the folder
    // with the original's properties and their own length.
    [Fact]
    public void SplitWizardStoresPartsWithTheirOwnLength()
    {
        // 180000 ms is three minutes, which allows at most three one-minute parts.
        string audio = dictation("long.wav", 180000);
        using (var wizard = new Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FrmDictSplitWiz(audio))
        {
            // Reads the wizard's private controls by field name; if a control is renamed, GetValue
            // fails at run time rather than at compile time.
            Func<string, object> field = name => typeof(Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FrmDictSplitWiz)
                .GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard);
            var next = (System.Windows.Forms.Button)field("btnNext");
            wizard.Show();
            next.PerformClick();
            var parts = (Infragistics.Win.UltraWinEditors.UltraNumericEditor)field("nupdSplitNumber");
            // Asking for 5 parts is clamped to 3 by the one-part-per-minute limit on a 180000 ms
            // dictation.
            parts.Value = 5;
            Assert.Equal(3, parts.Value);
            ((System.Windows.Forms.CheckBox)field("chkEnableOverlap")).Checked = true;
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)field("nupdOverlapTime")).Value = 10;
            next.PerformClick();
            // An empty error box means the split settings were accepted before the last Next
            // performs the split.
            Assert.Equal("", ((System.Windows.Forms.TextBox)field("txtErrorResults")).Text);
            next.PerformClick();
        }

        string[] stored = Enumerable.Range(1, 3).Select(i => Path.Combine(Folder, "long_part00" + i + ".wav")).ToArray();
        // 180000 / 3 = 60000 per part; parts two and three start the 10 overlap earlier, so each
        // is 60000 + 10000 = 70000.
        Assert.Equal(new[] { 60000, 70000, 70000 }, stored.Select(lengthOf));
        IDictationProperty second = DictContWrapper.getDictationPropertyObject(stored[1]);
        Assert.Equal(70000, second.DictationLength);
        Assert.Equal("Ann", second.Author);
        // Four dictations: the original plus its three parts.
        Assert.Equal(4, DictContWrapper.DictPropController.GetDictationPaths(Folder, false, true).Length);
    }

    // An encrypted dictation (marked so in its properties) opens only with its password; DSS
    // files get the format's encryption, others the program's own; decryption gives back the
    // original audio.
    [Fact]
    public void EncryptedDictationOpensOnlyWithItsPassword()
    {
        string audio = dictation("secret.wav", 1000);
        byte[] plain = File.ReadAllBytes(audio);
        // Encrypts in place, since source and target are the same path; a null callback means no
        // progress is reported.
        new EncryptionPerformer(audio, audio, "pw1", enEncryptMode.Encrypt, null).Encrypt();

        // A WAV file gets the program's own encryption, not the DSS one.
        Assert.True(DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(audio));
        Assert.False(DictContWrapper.DictFileMan.IsFileDSSEncrypted(audio));
        Assert.True(DictContWrapper.getDictationPropertyObject(audio).Encrypted);
        // checkPwd is given the password in the form EncryptionObject.EncryptString produces, not
        // in plain text.
        Assert.True(EncryptionHelper.checkPwd(audio, FrmPwdDlg.EncryptionObject.EncryptString("pw1")));
        Assert.False(EncryptionHelper.checkPwd(audio, FrmPwdDlg.EncryptionObject.EncryptString("pw2")));
        // A wrong password makes Decrypt throw ExArgument, and the file stays encrypted for the
        // next step.
        Assert.Throws<ExArgument>(() => new EncryptionPerformer(audio, audio, "pw2", enEncryptMode.Encrypt, null).Decrypt());

        int progress = 0;
        // The callback keeps the last value reported, which must reach 100 when decryption ends.
        new EncryptionPerformer(audio, audio, "pw1", enEncryptMode.Encrypt, p => progress = p).Decrypt();
        Assert.Equal(plain, File.ReadAllBytes(audio));
        Assert.False(DictContWrapper.getDictationPropertyObject(audio).Encrypted);
        Assert.Equal(100, progress);

        // The copy still holds WAV bytes, so only the .dss extension leads to DSS encryption here.
        string dss = Path.Combine(Folder, "secret.dss");
        File.Copy(audio, dss);
        new EncryptionPerformer(dss, dss, "pw1", enEncryptMode.Encrypt, null).Encrypt();
        Assert.True(DictContWrapper.DictFileMan.IsFileDSSEncrypted(dss));
        Assert.True(EncryptionHelper.checkPwd(dss, FrmPwdDlg.EncryptionObject.EncryptString("pw1")));
    }

    // Documents: the attached document lies beside the dictation under its name (encrypted
    // for an encrypted dictation); detaching moves it out, decrypted, and clears the property.
    // Dictations and audio are no documents.
    [Fact]
    public void DocumentAttachAndDetach()
    {
        string audio = dictation("doc.wav", 1000);
        string letter = Path.Combine(_dir, "letter.txt");
        File.WriteAllText(letter, "Dear Sir");
        string ext;
        // Attaching the dictation's own audio as a document is rejected with ExInvalidFile.
        Assert.Throws<ExInvalidFile>(() => DictContWrapper.DictFileManEx.AttachDocument(audio, "MainDocumentFileName", audio, null, out ext));

        // Given a password, the document is stored encrypted beside the dictation, named after it:
        // doc.wav plus letter.txt gives doc.txt.
        DictContWrapper.DictFileManEx.AttachDocument(audio, "MainDocumentFileName", letter, "pw", out ext);
        Assert.Equal(".txt", ext);
        string attached = Path.Combine(Folder, "doc.txt");
        Assert.Equal("doc.txt", DictContWrapper.getDictationPropertyObject(audio).MainDocumentFileName);
        Assert.True(DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(attached));

        string target = Path.Combine(_dir, "out");
        Directory.CreateDirectory(target);
        // Detaching with the same password writes the decrypted text to the target folder and
        // removes the copy beside the dictation.
        DictContWrapper.DictFileMan.DetachDocument(audio, "MainDocumentFileName", target, "pw");
        Assert.False(File.Exists(attached));
        Assert.Equal("Dear Sir", File.ReadAllText(Path.Combine(target, "doc.txt")));
        Assert.Equal("", DictContWrapper.getDictationPropertyObject(audio).MainDocumentFileName);
    }

    // Convert, rename, import: the converted dictation keeps its length and properties; a
    // rename moves all its files; an import copies into the folder, renaming when the name is
    // taken, and gives a dictation without properties its own.
    [Fact]
    public void ConvertRenameAndImport()
    {
        string audio = dictation("conv.wav", 2000);
        string target = null;
        // target starts as null and receives the converted file's path; the original WAV and its
        // properties file are removed.
        ConvertHelper.ConvertDictationAsynchronously(audio, Folder, SupportedAudioFormats.STANDARDPLAY.WaveFormatEx, ref target, true, null);
        Assert.Equal(Path.Combine(Folder, "conv.dss"), target);
        Assert.False(File.Exists(audio) || File.Exists(audio + ".xml"));
        Assert.Equal(SupportedAudioFormats.DICTATION_FORMAT_TAG, DictContWrapper.getDictationAudioInfoObject(target).FormatTag);
        Assert.Equal(2000, lengthOf(target));
        Assert.Equal("Ann", DictContWrapper.getDictationPropertyObject(target).Author);

        // The new name is given without extension; the .dss audio and its .xml both move.
        DictRenameHelper.renameDictation(target, "renamed");
        string renamed = Path.Combine(Folder, "renamed.dss");
        Assert.True(File.Exists(renamed) && File.Exists(renamed + ".xml"));

        string outside = Path.Combine(_dir, "renamed.dss");
        string plainWav = Path.Combine(_dir, "plain.wav");
        File.Copy(renamed, outside);
        WorklistCoreTests.writeWav(plainWav, 500);
        // renamed.dss is already in the folder, so its import gets the suffix _0002; plain.wav has
        // no properties file and gets one in the folder only.
        DictCopyHelper.importDictations(new[] { outside, plainWav }, Folder);
        // On failure the message lists the folder's files to show what name the import chose.
        Assert.True(File.Exists(Path.Combine(Folder, "renamed_0002.dss")), string.Join(",", Directory.GetFiles(Folder)));
        Assert.Equal(500, DictContWrapper.getDictationPropertyObject(Path.Combine(Folder, "plain.wav")).DictationLength);
        Assert.False(File.Exists(plainWav + ".xml"));
    }

    // Detaching a document of a transcribed dictation sends it back for transcription after a
    // warning; of a recognized one it also drops the recognition; other states stay as they are.
    [Fact]
    public void DetachDocumentStateRules()
    {
        // Finished goes back to Pending with a warning; Recognized also drops the recognition
        // flag; DR_SUSPEND keeps its state and has no warning.
        DocumentDetachOption finished = DictationHelper.GetDictationStateOptionForDocumentDetach(enDictationState.Finished);
        Assert.Equal(enDictationState.Pending, finished.DestinationState);
        Assert.True(finished.HasWarning);
        Assert.False(finished.RemoveIsSrDictation);
        Assert.True(DictationHelper.GetDictationStateOptionForDocumentDetach(enDictationState.Recognized).RemoveIsSrDictation);
        DocumentDetachOption suspended = DictationHelper.GetDictationStateOptionForDocumentDetach(enDictationState.DR_SUSPEND);
        Assert.Equal(enDictationState.DR_SUSPEND, suspended.DestinationState);
        Assert.False(suspended.HasWarning);
    }

    // Properties dialog: a value entered for several dictations goes into all of them, the
    // close handler sees it, and saving writes only the dictations asked for; a cancel keeps the
    // files' values.
    [Fact]
    public void PropertiesDialogEditsSeveralDictations()
    {
        // Both dictations start with an empty Worktype.
        string a = dictation("a.wav", 500), b = dictation("b.wav", 500);
        DictationPropertyUI ui = DictContWrapper.DictPropUI;
        ui.Role = enWorklistUserRoleEnum.Author;
        ui.PrepareDialogBox(new[] { a, b }, true, false);
        bool requiredFilledBefore = true;
        string seen = null;
        // Entry 1 of the properties shows whether the entered value reached beyond the first
        // dictation.
        DictPropDialogButtonPressedEventHandler onClose = e => { requiredFilledBefore = e.AllRequiredPropertiesFilledBeforeShow; seen = e.Properties[1].Worktype; };
        // The handler is removed in finally, so the object returned by DictPropUI keeps no handler
        // of this test even when the dialog fails.
        ui.CloseDialogBox += onClose;
        try
        {
            showAndPress(ui, "Worktype", "Letter", "OK");
        }
        finally
        {
            ui.CloseDialogBox -= onClose;
        }
        Assert.False(ui.DialogCanceled);
        Assert.False(requiredFilledBefore);
        Assert.Equal("Letter", seen);
        // Only a is saved, so b's file keeps its empty Worktype even though the dialog changed it
        // in memory.
        ui.SaveDictationProperties(enPropertySaveMode.EditMode, new System.Collections.Generic.List<string> { a });
        Assert.Equal("Letter", new DictationProperty(a, null).Worktype);
        Assert.Equal("", new DictationProperty(b, null).Worktype);

        ui.PrepareDialogBox(b, true);
        showAndPress(ui, "Author", "Bob", "Cancel");
        Assert.True(ui.DialogCanceled);
        // After Cancel the file's author is still the value dictation() wrote.
        Assert.Equal("Ann", ui.getDictationPropertyObject(b, true).Author);
    }

    /// <summary>Shows the dialog, enters the value in the property's row and presses the button.</summary>
    private static void showAndPress(DictationPropertyUI ui, string property, string value, string button)
    {
        // A WinForms timer ticks on the thread's message loop, so it runs while ShowDialogBox
        // waits; it polls every 100 ms until the form appears, stops itself, fills the row and
        // clicks the button.
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.GetType().Name == "FrmDictationProperties");
            if (form == null) return;
            timer.Stop();
            var all = descendants(form).ToList();
            var grid = all.OfType<System.Windows.Forms.DataGridView>().Single();
            // The row whose first cell starts with the property name gets the value in cell 1;
            // Single throws when no row or more than one row matches.
            grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Single(r => ((string)r.Cells[0].Value).StartsWith(property)).Cells[1].Value = value;
            all.OfType<System.Windows.Forms.Button>().Single(c => c.Text == button).PerformClick();
        };
        timer.Start();
        ui.ShowDialogBox(null);
        timer.Dispose();
    }

    /// <summary>
    /// Yields every nested control depth first, each child before its own children; the parent
    /// itself is not yielded.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> descendants(System.Windows.Forms.Control parent)
    {
        foreach (System.Windows.Forms.Control c in parent.Controls)
        {
            yield return c;
            foreach (var d in descendants(c)) yield return d;
        }
    }

    // Change state of several dictations: only the states every one of them may go to are
    // offered (a recognizer dictation without the recognizer: no pending or finished).
    [Fact]
    public void StateOptionsOfSeveralDictationsAreTheCommonOnes()
    {
        // The second dictation uses the .dra extension and is set to Corrected.
        string pending = dictation("p.wav", 500), recognized = dictation("r.dra", 500);
        IDictationProperty dict = DictContWrapper.getDictationPropertyObject(recognized);
        dict.State = enDictationState.Corrected;
        dict.SaveDictationProperties();

        Zentevik.GALNENIA.SpeechExec.Worklist.ViewModel.ChangeDictationStateVM vm = Zentevik.GALNENIA.SpeechExec.Worklist.ViewModel.ChangeDictationStateVM.I;
        vm.Initialize(true, false);
        vm.DictationFilePaths = new[] { pending };
        // A pending WAV dictation alone is offered four states.
        Assert.Equal(4, vm.StateOptions.Count);
        vm.DictationFilePaths = new[] { pending, recognized };
        // Together only the states both allow remain; sorting makes the comparison independent of
        // the order of the options.
        Assert.Equal(new[] { enDictationState.EditInProgress, enDictationState.Corrected }, vm.StateOptions.Select(o => o.State).OrderBy(x => x).ToArray());
    }

    // A scanned barcode finds the dictation whose (configured) barcode property holds it, as
    // the main window's scan handler looks it up in the list; the author notification window
    // stays open while its attachments are unsaved and the user does not want to discard them.
    [Fact]
    public void BarcodeFindsDictationAndNotificationKeepsUnsavedAttachments()
    {
        // With "Barcode,Author" set, the first listed ID comes back as "DPMBarcode", which also
        // names the grid column used below.
        UserSettController.I.setStringItemValue(SettingIDs.BarCode_ScanToPropertyIDs, "Barcode,Author");
        string propertyID = UserSettController.QuickAccess.BarCode_CreateOrOpenDictationWithPropertyID;
        Assert.Equal("DPMBarcode", propertyID);
        var table = new System.Data.DataTable();
        table.Columns.Add(propertyID);
        table.Columns.Add("WL_FILENAME");
        table.Columns.Add("WL_FILEPATH");
        // Each row holds a barcode, a file name and a folder path ending in a separator.
        table.Rows.Add("111", "a.wav", Folder + Path.DirectorySeparatorChar);
        table.Rows.Add("222", "b.wav", Folder + Path.DirectorySeparatorChar);
        using (var grid = new Infragistics.Win.UltraWinGrid.UltraGrid())
        {
            grid.SetDataBinding(table, "");
            // The lookup finds the row whose barcode column equals the value and returns its
            // WL_FILENAME; with no match it returns "".
            Assert.Equal("b.wav", Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper.GridHelper.getColumnValue(grid, propertyID, "222", "WL_FILENAME"));
            Assert.Equal("", Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper.GridHelper.getColumnValue(grid, propertyID, "333", "WL_FILENAME"));
        }

        using (var notification = new Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NotificationDialogs.FrmNewNotifReceived())
        {
            int asked = 0;
            notification.setAttachments(Folder, new[] { Path.Combine(Folder, "reply.txt") });
            // The first query cancels the close and the second allows it, so two Close calls lead
            // to two queries.
            notification.UnsavedAttachmentsQuery += (o, e) => { asked++; e.Cancel = asked == 1; };
            notification.Show();
            notification.Close();
            // After the cancelled close the window is still shown.
            Assert.True(notification.Visible);
            notification.Close();
            Assert.Equal(2, asked);
            Assert.True(notification.IsDisposed || !notification.Visible);
        }
    }

    // Cut and paste: the dictation's files go on the clipboard; pasting into the selected
    // folder moves the dictation there with its properties and instruction.
    [Fact]
    public void CutDictationIsPastedIntoTheSelectedFolder()
    {
        string audio = dictation("cut.wav", 500);
        // The instruction file is the dictation's base name plus "i"; its content is plain text,
        // not audio.
        File.WriteAllText(Path.Combine(Folder, "cuti.wav"), "instruction");
        string target = Path.Combine(_dir, "target");
        Directory.CreateDirectory(target);
        var defaults = new SettingsBase();
        defaults.setItem(new SettingItemBase(SettingIDs.WL_AutoResolveFilenameConflicts, 0, "true", false));
        // The target folder is added to the loaded settings as a generic folder, so the folder
        // tree shows it as a node that can be selected.
        defaults.getFolders(0).Add(new FolderItem("t1", FolderType.GENERIC_FOLDER, target, "Target"));
        TestEnvironment.LoadSettings(defaults);
        var tree = new Zentevik.GALNENIA.SpeechExec.Worklist.Controls.DictationFoldersTree();
        FolderTreeController.initialize(tree, new Zentevik.GALNENIA.SpeechExec.Worklist.Controls.DictationFoldersTree());
        // Pasting goes to the selected node, here the single physical folder node under the first
        // root.
        tree.Nodes[0].Nodes.Cast<object>().OfType<Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes.PhysFolderNode>().Single().Selected = true;

        // The extensions as the main window sets them (media files, properties): dictation formats too.
        CopyPasteController.I.Initialize(ExtensionConstants.MediaExtensions.Concat(new[] { ExtensionConstants.XML_FILE_EXTENSION }).ToArray());
        // Media files and .xml property files are allowed; the attached document "d.dss.doc" is
        // left out.
        Assert.Equal(new[] { "d.dss", "d.dss.xml", "e.ds2" }, CopyPasteController.I.AllowedFiles(new[] { "d.dss", "d.dss.xml", "e.ds2", "d.dss.doc" }));
        string[] files = null;
        // files is filled with the dictation's audio, properties and instruction files.
        DictContWrapper.DictFileMan.GetDictationFiles(ref files, audio);
        CopyPasteController.I.CutFilesToClipboard(files);
        Assert.True(CopyPasteController.I.CanPaste);
        CopyPasteController.I.PasteFilesFromClipboard();

        Assert.False(File.Exists(audio));
        Assert.True(File.Exists(Path.Combine(target, "cut.wav.xml")) && File.Exists(Path.Combine(target, "cuti.wav")));
        // In the target folder only cut.wav is listed as a dictation; its instruction file is not
        // counted as one.
        Assert.Equal(new[] { "cut.wav" }, DictContWrapper.DictPropController.GetDictationPaths(target, false, true).Select(Path.GetFileName));
    }
}
