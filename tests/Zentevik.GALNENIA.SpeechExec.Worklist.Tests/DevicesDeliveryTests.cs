/*
 * Exercises the Worklist's recorder download, SpeechAir download, manual mail and FTP delivery
 * with the outbox retry, the new-dictation notification and the device wizards, all against a
 * temporary folder tree. The constructor points the author environment at a fresh folder, copies
 * the dictation property configuration there, registers finished, outbox, sent and inbox folders
 * and switches on mail, FTP, auto-download and automatic path assignment before loading the
 * settings. Dispose restores the Author role and deletes the tree. Tests build their input with
 * the dictation helper, which writes a small .wav text file and its .xml properties. Several tests
 * set static singletons by reflection and clear them again in finally blocks.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using DeliveryServers;
using SpExec.Common.Environment;
using SpExec.Common.Profiles;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.DataSets;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NotificationDialogs;


/// <summary>
/// xUnit creates a new instance for each test, so the constructor and Dispose run around every test
/// and each test gets its own folder and freshly loaded settings.
/// </summary>
public class DevicesDeliveryTests : IDisposable
{
    /// <summary>
    /// Every path the tests use is built under this folder through sub, so the single recursive
    /// delete in Dispose removes all of it.
    /// </summary>
    private readonly string _dir = TestEnvironment.NewTempFolder("dd");

    private string sub(string name) => Path.Combine(_dir, name);

    public DevicesDeliveryTests()
    {
        TestEnvironment.UseFolderAsAuthor(_dir);
        // The configuration file shipped next to the test assembly is copied to the path the
        // environment reports, and it has to be there before loadConfiguration reads it.
        File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DevicesDeliveryTests).Assembly.Location), DictationPropertyConfiguration.DEFAULT_FILE_NAME),
            SpeechExecEnvironment.I.DictationPropertyConfigurationFilePath);
        DictContWrapper.loadConfiguration();
        var defaults = new SettingsBase();
        // getFolders(0) receives the finished, outbox and sent folders and getFolders(1) the inbox
        // that the typist part of the mail test reads from; none of these directories is created
        // here.
        defaults.getFolders(0).Add(new FolderItem("f", FolderType.AUTH_FINISH_FOLDER, sub("finished"), "Finished"));
        defaults.getFolders(0).Add(new FolderItem("o", FolderType.OUTBOX_FOLDER, sub("outbox"), "Outbox"));
        defaults.getFolders(0).Add(new FolderItem("s", FolderType.SENT_FOLDER, sub("sent"), "Sent"));
        defaults.getFolders(1).Add(new FolderItem("i", FolderType.INBOX_FOLDER, sub("inbox"), "Inbox"));
        // Each of the four switches is stored as the string true; tests that need one off, such as
        // automatic path assignment, change it afterwards through UserSettController.
        foreach (SettingID id in new[] { SettingIDs.ManDel_EMailEnabled, SettingIDs.ManDel_FTPEnabled, SettingIDs.DPM_AutoDownloadEnabled, SettingIDs.DPM_AssignPathAutomaticallyEnabled })
            defaults.setItem(new SettingItemBase(id, 0, "true", false));
        // Settings are loaded only after folders and switches are in place, so the controllers see
        // them from the first call.
        TestEnvironment.LoadSettings(defaults);
    }

    public void Dispose()
    {
        // The mail test switches to Typist; resetting here means a failed assertion cannot leave
        // later tests in that role.
        ApplicationInfo.I.Role = Role.Author;
        Directory.Delete(_dir, true);
    }

    /// <summary>
    /// Creates the folder if needed, writes the text audio plus name so later asserts can compare
    /// contents, creates the properties file as name.wav.xml beside it and stores the author as
    /// given, null included. Returns the .wav path.
    /// </summary>
    private string dictation(string folder, string name, string author = null)
    {
        Directory.CreateDirectory(folder);
        string audio = Path.Combine(folder, name + ".wav");
        File.WriteAllText(audio, "audio " + name);
        DictContWrapper.DictFileMan.CreateXMLFile(audio + ".xml");
        IDictationProperty props = DictContWrapper.getDictationPropertyObject(audio);
        props.Author = author;
        props.SaveDictationProperties();
        return audio;
    }

    /// <summary>
    /// Both active profiles point at localhost on the given ports; the mail test calls this again
    /// after UserSettController.initialize so the typist's settings point at the same servers.
    /// </summary>
    private void setProfiles(int smtpPort, int ftpPort)
    {
        UserSettController.I.setStringItemValue(SettingIDs.ManDel_ActiveMailProfileID, "smtp://localhost:" + smtpPort + "/typist@example.com");
        UserSettController.I.setStringItemValue(SettingIDs.WL_FTPActiveProfileID, "ftp://localhost:" + ftpPort + "/");
    }

    private static void setMainObject(WorklistMainClass main) =>
        typeof(WorklistMainClass).GetProperty("I", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, main);

    // A connected recorder is downloaded at once: each dictation into the folder of its
    // author's profile when that exists, else into the finished folder, without overwriting; its
    // download settings travel to the recorder and back.
    [Fact]
    public void RecorderDownloadFollowsAuthorProfilesAndSettingsTravel()
    {
        // Only Ann's destination exists; Bob's points at a folder that is never created, so his
        // dictation must fall back to the finished folder.
        Directory.CreateDirectory(sub("ann"));
        UserSettController.I.addNewAuthorProfile(new AuthorProfile("Ann") { DestinationFolder = sub("ann") });
        UserSettController.I.addNewAuthorProfile(new AuthorProfile("Bob") { DestinationFolder = sub("missing") });
        dictation(sub("recorder"), "rec1", "Ann");
        // rec2 lies in a subfolder of the recorder, so the download is expected to search below
        // the root.
        dictation(Path.Combine(sub("recorder"), "FOLDER_A"), "rec2", "Bob");

        // The program's main object is there behind the licence check (no main window here).
        typeof(WorklistMainClass).GetProperty("I", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new WorklistMainClass());
        // The assertions follow without any wait, so the test expects Attach to have finished the
        // download by the time it returns.
        DPMController.I.DPM.Attach(1, sub("recorder"));
        try
        {
            Assert.True(File.Exists(Path.Combine(sub("ann"), "rec1.wav")) && File.Exists(Path.Combine(sub("ann"), "rec1.wav.xml")));
            Assert.True(File.Exists(Path.Combine(sub("finished"), "rec2.wav")));
            // The download copies rather than moves: rec1 must still be on the recorder.
            Assert.True(File.Exists(Path.Combine(sub("recorder"), "rec1.wav")));

            // The auto-download flag goes to the device while true, is then turned off locally,
            // and reading back from the device must restore true.
            DPMController.I.transferSettingsToDPM();
            UserSettController.I.setBoolItemValue(SettingIDs.DPM_AutoDownloadEnabled, false);
            DPMController.I.transferSettingsFromDPM();
            Assert.True(UserSettController.QuickAccess.DPM_AutoDownloadEnabled);
        }
        finally
        {
            DPMController.I.DPM.Detach(1);
            typeof(WorklistMainClass).GetProperty("I", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }
        // Once detached, the controller reports an empty drive letter.
        Assert.Equal("", DPMController.I.DriveLetter);

        // Without a recorder, the manually assigned path is downloaded (and emptied when so set).
        UserSettController.I.setBoolItemValue(SettingIDs.DPM_AssignPathAutomaticallyEnabled, false);
        UserSettController.I.setStringItemValue(SettingIDs.DPM_ManuallyAssignedPath, sub("manual"));
        UserSettController.I.setBoolItemValue(SettingIDs.DPM_DeleteFilesFromManualPath, true);
        // A second rec1 for Ann goes to the destination that already holds rec1.wav, so it must be
        // stored as rec1_1.wav instead of overwriting.
        string manual = dictation(sub("manual"), "rec1", "Ann");
        DPMController.I.startManualPathDPMDownloadIfNotRunning();
        Assert.True(File.Exists(Path.Combine(sub("ann"), "rec1_1.wav")));
        // Because DPM_DeleteFilesFromManualPath is set, the source file is gone after the
        // download.
        Assert.False(File.Exists(manual));
    }

    // The SpeechAir download takes only the dictations of the author the filter
    // names and removes them from the recorder when so set.
    [Fact]
    public void SpeechAirDownloadTakesTheMatchingAuthorOnly()
    {
        // The filter value is ann in lower case while the dictation author is Ann, so the test
        // expects the match to ignore case.
        UserSettController.I.setIntItemValue(SettingIDs.SpeechAir_DownloadFilterType, (int)Zentevik.GALNENIA.SpeechExec.DPM.Enums.enDownloadFilter.AuthorMatch);
        UserSettController.I.setStringItemValue(SettingIDs.SpeechAir_DownloadFilterAuthorMatchValue, "ann");
        UserSettController.I.setBoolItemValue(SettingIDs.SpeechAir_DeleteFilesAfterDownload, true);
        string ann = dictation(sub("speechair"), "s1", "Ann");
        string bob = dictation(sub("speechair"), "s2", "Bob");
        // Initialize must come before Attach and the download; Detach and Deinitialize in finally
        // undo both even when the download throws.
        SpeechAirController.Initialize();
        SpeechAirDevice.UsbConnection.Attach(new SpeechAirDevice.Recorder { DictationPath = sub("speechair") });
        try
        {
            DPMAutoDownloadHelper.I.performDPMAutoDownload(enDPMDownloadType.FromSpeechAir);
        }
        finally
        {
            SpeechAirDevice.UsbConnection.Detach();
            SpeechAirController.Deinitialize();
        }
        // Sorting makes the comparison independent of the order in which GetFiles returns names.
        Assert.Equal(new[] { "s1.wav", "s1.wav.xml" }, Directory.GetFiles(sub("finished")).Select(Path.GetFileName).OrderBy(f => f));
        Assert.False(File.Exists(ann));
        Assert.True(File.Exists(bob));
    }

    // Manual delivery sends the dictation's files by mail to the profile's recipient and
    // uploads them by FTP; the system check reaches both servers; a typist receives from FTP.
    [Fact]
    public void ManualDeliveryByMailAndFtpSystemCheckAndReceive()
    {
        // The test reads what the servers received from the mails and ftp folders; the using
        // blocks stop both servers before Dispose deletes the tree.
        using (var smtp = new SmtpServer(sub("mails")))
        using (var ftp = new FtpServer(sub("ftp")))
        {
            setProfiles(smtp.Port, ftp.Port);
            string dict = dictation(sub("finished"), "d1");

            Assert.True(DeliveryController.I.manualEMailDeliverDictationIfConfigured(dict));
            // Single also checks that exactly one mail was written.
            string mail = File.ReadAllText(Directory.GetFiles(sub("mails")).Single());
            Assert.Contains("typist@example.com", mail);
            Assert.Contains("d1.wav.xml", mail);

            Assert.True(DeliveryController.I.manualFTPDeliverDictationIfConfigured(dict));
            // The uploaded audio must hold the same text the dictation helper wrote.
            Assert.Equal("audio d1", File.ReadAllText(Path.Combine(sub("ftp"), "d1.wav")));
            Assert.True(File.Exists(Path.Combine(sub("ftp"), "d1.wav.xml")));

            // TestPlugins fills the ArrayList with LogItem entries; every one must start with OK
            // while both servers run.
            var results = new ArrayList();
            DeliveryController.I.TestPlugins(results);
            Assert.All(results.Cast<LogItem>(), item => Assert.StartsWith("OK", item.Description));

            // The typist's send/receive fetches the dictation into his inbox, marked as delivered.
            ApplicationInfo.I.Role = Role.Typist;
            // initialize follows the role change so the settings are taken for the typist; the
            // profiles are then set again on them.
            UserSettController.initialize();
            setProfiles(smtp.Port, ftp.Port);
            DeliveryController.I.start();
            // start runs in the background; the loop polls IsDeliveryRunning every 100 ms for at
            // most 100 rounds, about 10 seconds, and the asserts follow whether or not it
            // finished.
            for (int i = 0; i < 100 && DeliveryController.I.IsDeliveryRunning; i++)
                Thread.Sleep(100);
            // Receiving must leave the FTP folder empty.
            Assert.Empty(Directory.GetFiles(sub("ftp")));
            IDictationProperty received = DictContWrapper.getDictationPropertyObject(Path.Combine(sub("inbox"), "d1.wav"));
            Assert.Equal(DictationType.Delivery_Remote, received.DictationType);
            object delivery = null;
            received.GetCustomProperty("Delivery", ref delivery);
            // The Delivery custom property names the source, for example FTP localhost:2121 for a
            // server on port 2121.
            Assert.StartsWith("FTP localhost:" + ftp.Port, (string)delivery);
        }
    }

    // A mail that cannot go out after its tries answers false and waits in the outbox
    // (the system check reports both servers unreachable); send now delivers it once the server answers and moves it to the sent items; a way of
    // delivery that is switched off sends nothing.
    [Fact]
    public void FailedDeliveryWaitsInOutboxUntilSendNow()
    {
        // The probe server only supplies a free port and is disposed at once, so nothing listens
        // there until the later server reopens that port.
        int port;
        using (var probe = new SmtpServer(sub("probe")))
            port = probe.Port;
        // Both profiles point at the closed port, so mail and FTP delivery fail.
        setProfiles(port, port);
        string dict = dictation(sub("finished"), "d2");
        // Both the finish-triggered and the manual mail call must answer false; afterwards the
        // outbox holds a d2.wav.delivery file.
        Assert.False(DeliveryController.I.dictFinishEMailDeliverDictationIfConfigured(dict));
        Assert.False(DeliveryController.I.manualEMailDeliverDictationIfConfigured(dict));
        Assert.True(File.Exists(Path.Combine(sub("outbox"), "d2.wav.delivery")));
        // The system check tells that the servers do not answer.
        var check = new ArrayList();
        DeliveryController.I.TestPlugins(check);
        // Only entries whose description does not start with OK are kept; their names must be
        // exactly E-mail then FTP, in that order.
        Assert.Equal(new[] { "E-mail", "FTP" }, check.Cast<LogItem>().Where(item => !item.Description.StartsWith("OK")).Select(item => item.ItemName));

        // A new server on the remembered port lets the retry succeed; it stays open until the
        // polling loop ends.
        using (new SmtpServer(sub("mails"), port))
        {
            DeliveryController.I.start();
            for (int i = 0; i < 100 && DeliveryController.I.IsDeliveryRunning; i++)
                Thread.Sleep(100);
        }
        // After the retry exactly one mail exists, the dictation is in sent and the outbox is
        // empty.
        Assert.Single(Directory.GetFiles(sub("mails")));
        Assert.True(File.Exists(Path.Combine(sub("sent"), "d2.wav")));
        Assert.Empty(Directory.GetFiles(sub("outbox")));
    }

    // The notification lists urgent dictations first, each group in the order given,
    // and a new urgent dictation goes to the top; counts below zero show as zero.
    [Fact]
    public void NotificationListsUrgentFirstAndCountsNeverNegative()
    {
        // The first value is the author column and the bool the urgency flag, so a to d alternate
        // between not urgent and urgent.
        var table = new DSNotifDictations.DictationsDataTable();
        foreach (var d in new[] { ("a", false), ("b", true), ("c", false), ("d", true) })
            table.AddDictationsRow(d.Item1, DateTime.Now, TimeSpan.Zero, d.Item1 + ".wav", d.Item2);
        using (var frm = new FrmNewDictNotif())
        {
            frm.SetNotificationDictations(table);
            // The dataset shown by the form is the private field dsNotifDictations, read by
            // reflection.
            var shown = (DSNotifDictations)typeof(FrmNewDictNotif).GetField("dsNotifDictations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(frm);
            // Expected order b, d, a, c: urgent b and d keep their input order, followed by a and
            // c.
            Assert.Equal(new[] { "b", "d", "a", "c" }, shown.Dictations.Rows.Cast<DSNotifDictations.DictationsRow>().Select(r => r.Author));

            IDictationProperty urgent = DictContWrapper.getDictationPropertyObject(dictation(sub("pending"), "e"));
            // With Priority 15 the new dictation must be placed at row 0, ahead of b and d.
            urgent.Priority = 15;
            frm.AddNotificationDication(urgent);
            Assert.Equal(urgent.DictationFileName, shown.Dictations[0].FilePath);

            // Setting -3 reads back 0, so values below zero are raised to zero.
            frm.NumOfWaitingDictValueLocal = -3;
            Assert.Equal(0, frm.NumOfWaitingDictValueLocal);
        }
    }

    // The recorder wizard's device-type list offers the recorder types (none chosen, as the
    // stored type is none of them); a recorder connecting locks it to that recorder's type until
    // it goes; OK stores the chosen type.
    [Fact]
    public void DeviceTypeListIsLockedToTheConnectedRecorderAndStoresTheChoice()
    {
        // Stored type 5 matches no list entry, so the list opens with SelectedIndex -1.
        UserSettController.I.setIntItemValue(SettingIDs.DPM_DeviceType, 5);
        Directory.CreateDirectory(sub("recorder"));
        var seen = new System.Collections.Generic.List<string>();
        // OnDialog runs this handler when FrmDPMDeviceList opens; each state is recorded in seen
        // and checked after the dialog closes.
        TestEnvironment.OnDialog<Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FrmDPMDeviceList>(frm =>
        {
            var list = (System.Windows.Forms.ListBox)frm.Controls.Find("listBox", false)[0];
            // Records count, selected index and enabled state, for example 2 -1 True for two
            // entries, no selection and an editable list.
            seen.Add(list.Items.Count + " " + list.SelectedIndex + " " + list.Enabled);
            try
            {
                // Attaching a DPM3 recorder on drive 3 must select DPM3 and disable the list.
                DPMController.I.DPM.Attach(3, sub("recorder"), Zentevik.GALNENIA.SpeechExec.DPM.Enums.enDpmDeviceType.DPM3);
                seen.Add(list.SelectedItem + " " + list.Enabled);
            }
            finally
            {
                DPMController.I.DPM.Detach(3);
            }
            seen.Add(list.Enabled.ToString());
            // OK is pressed after Detach, so the stored type is the DPM3 that is still selected.
            frm.AcceptButton.PerformClick();
        });
        // The main object is set around the dialog and cleared in finally, as in the first test.
        setMainObject(new WorklistMainClass());
        try
        {
            DPMController.I.showSettingsDialog(true);
        }
        finally
        {
            setMainObject(null);
        }
        Assert.Equal(new[] { "2 -1 True", "DPM3 False", "True" }, seen);
        Assert.Equal(Zentevik.GALNENIA.SpeechExec.DPM.Enums.enDpmDeviceType.DPM3, UserSettController.QuickAccess.DPM_DeviceType);
    }

    // The hand microphone wizard opened from the Worklist uploads the settings to the
    // connected microphone; the foot control's pedal style is read through the same helper; a
    // connected device that neither wizard supports is reported.
    [Fact]
    public void HandMicrophoneWizardFromTheWorklistUploadsToTheDevice()
    {
        // Starting from no devices keeps devices from earlier tests out of the lists checked
        // below.
        SpeechMikeDevice.ConnectedDevices.DisconnectAll();
        var mike = SpeechMikeDevice.ConnectedDevices.Connect(new SpeechMikeDevice.Device { LFHNumber = 3500, SerialNumber = "SN1" });
        try
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // The WinForms timer ticks on the UI thread while the wizard call blocks: each tick
            // closes one non-wizard form if any is open, otherwise clicks Next on the wizard
            // through BeginInvoke, until showSpeechMikeDeviceConfigWizard returns.
            timer.Tick += (s, e) =>
            {
                // Message boxes are closed; the wizard gets Next until it closes.
                var forms = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList();
                var box = forms.FirstOrDefault(f => !(f is Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.FrmDialogWizard));
                if (box != null) { box.Close(); return; }
                var wiz = forms.OfType<Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.FrmDialogWizard>().FirstOrDefault();
                // btnNext is a private field read by reflection; when no wizard is open wiz is
                // null and nothing is clicked.
                var next = (System.Windows.Forms.Button)wiz?.GetType().GetField("btnNext", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wiz);
                if (next != null) wiz.BeginInvoke((Action)next.PerformClick);
            };
            timer.Start();
            Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.SpeechMike2ConfigHelper.I.showSpeechMikeDeviceConfigWizard(Zentevik.GALNENIA.SpeechExec.AudioManager.Enums.SpeechMikeDeviceType.All);
            timer.Dispose();
            // Any upload count above zero shows the settings reached the connected microphone.
            Assert.True(mike.UploadCount > 0);
            Assert.Contains("SN1", Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.SpeechMike2ConfigHelper.I.ConnectedSpeechMikeInfo);

            SpeechMikeDevice.ConnectedDevices.Connect(new SpeechMikeDevice.Device { LFHNumber = 2330, FootControl = true });
            SpeechMikeDevice.ConnectedDevices.Connect(new SpeechMikeDevice.Device { LFHNumber = 1234 });
            // With the foot control connected the pedal style reads kCustom, and the device
            // numbered 1234 is the only one GetUnsupportedDevices returns.
            Assert.Equal(Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.enFootControlPedalStyle.kCustom, Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.SpeechMike2ConfigHelper.I.FootControlPedalStyle);
            Assert.Equal(new[] { 1234 }, Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.SpeechMike2ConfigHelper.I.GetUnsupportedDevices());
        }
        finally
        {
            SpeechMikeDevice.ConnectedDevices.DisconnectAll();
        }
    }

    // The SpeechAir wizard refuses while no recorder is connected; with one connected it
    // sets the recorder up for the active author once the user agrees.
    [Fact]
    public void SpeechAirWizardSetsTheRecorderUpForTheActiveAuthor()
    {
        UserSettController.I.setStringItemValue(SettingIDs.Rules_ActiveAuthorProfileName, "Ann");
        var boxes = new System.Collections.Generic.List<string>();
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        // Each tick records how many buttons the open modal form has and clicks its first button.
        timer.Tick += (s, e) =>
        {
            var box = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Modal);
            if (box == null) return;
            boxes.Add(box.Controls.Cast<System.Windows.Forms.Control>().Count(c => c is System.Windows.Forms.Button) + " buttons");
            box.Controls.OfType<System.Windows.Forms.Button>().First().PerformClick();
        };
        // The recorder object is kept so its AuthorName can be checked after the wizard.
        var recorder = new SpeechAirDevice.Recorder { ConfigurationAccessible = true };
        SpeechAirController.Initialize();
        Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager.initialize(null);
        timer.Start();
        try
        {
            SpeechAirController.I.ShowWizard();
            // Without a recorder, only a one-button message appears.
            Assert.Equal(new[] { "1 buttons" }, boxes);
            SpeechAirDevice.UsbConnection.Attach(recorder);
            // With the recorder attached, a two-button question appears and its first button is
            // pressed; the recorder must then carry the active author Ann.
            SpeechAirController.I.ShowWizard();
        }
        finally
        {
            timer.Dispose();
            SpeechAirDevice.UsbConnection.Detach();
            SpeechAirController.Deinitialize();
            typeof(Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FormManager).GetProperty("I", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }
        Assert.Equal(new[] { "1 buttons", "2 buttons" }, boxes);
        Assert.Equal("Ann", recorder.AuthorName);
    }

    // The watcher of the manually assigned recorder path reports once when the path
    // appears (the main window then starts the download), not again while it stays.
    [Fact]
    public void ManualRecorderPathIsReportedOnceWhenItAppears()
    {
        int reported = 0;
        // Interlocked keeps the count correct if the event is raised on another thread than the
        // test.
        Action onAvailable = () => Interlocked.Increment(ref reported);
        var watcher = Zentevik.GALNENIA.SpeechExec.Worklist.DPMPathWatcher.DPMPathWatcher.I;
        // The watcher is a shared singleton; the handler is removed in finally so it does not
        // count for later tests.
        watcher.Initialize(sub("manual"), null);
        watcher.ManualPathAvailableEvent += onAvailable;
        try
        {
            watcher.Start();
            // 300 ms with the path absent must produce no report.
            Thread.Sleep(300);
            Assert.Equal(0, reported);
            Directory.CreateDirectory(sub("manual"));
            // Waits up to 5 seconds for the first report, then 2.5 seconds more to show it is not
            // raised again while the folder stays.
            for (int i = 0; i < 50 && reported == 0; i++)
                Thread.Sleep(100);
            Thread.Sleep(2500);
            Assert.Equal(1, reported);
        }
        finally
        {
            watcher.ManualPathAvailableEvent -= onAvailable;
        }
    }
}
