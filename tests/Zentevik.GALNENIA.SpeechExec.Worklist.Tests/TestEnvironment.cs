using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SpExec.Common.Environment;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

/// <summary>The set-up the Worklist tests share: a temporary program folder, the dictation property configuration and the settings.</summary>
internal static class TestEnvironment
{
    /// <summary>A new folder name in the temporary folder, starting with the prefix.</summary>
    internal static string NewTempFolder(string prefix) => Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));

    /// <summary>Creates the folder and makes it the application folder, its "user" subfolder the user data folder.</summary>
    internal static void UseFolder(string dir)
    {
        Directory.CreateDirectory(dir);
        SpeechExecEnvironment.I.ApplicationDirectory = dir;
        SpeechExecEnvironment.I.UserDataDirectory = Path.Combine(dir, "user");
    }

    /// <summary><see cref="UseFolder"/>, for the author "tester".</summary>
    internal static void UseFolderAsAuthor(string dir)
    {
        UseFolder(dir);
        SpeechExecEnvironment.I.UserName = "tester";
        ApplicationInfo.I.Role = Role.Author;
    }

    /// <summary>Saves the dictation property configuration (an empty one when none is given) where the program reads it, and loads it.</summary>
    internal static void LoadConfiguration(DictationPropertyConfiguration config = null)
    {
        (config ?? new DictationPropertyConfiguration()).Save(SpeechExecEnvironment.I.DictationPropertyConfigurationFilePath);
        DictContWrapper.loadConfiguration();
    }

    /// <summary>Saves the settings (empty ones when none are given) as the system defaults and loads the user settings from them.</summary>
    internal static void LoadSettings(SettingsBase defaults = null)
    {
        (defaults ?? new SettingsBase()).save(SpeechExecEnvironment.I.SystemDefaultSettingsFilePath);
        UserSettController.initialize();
    }

    /// <summary>
    /// The start's steps up to the main window behind a passed licence check, installed for the
    /// role as the installer writes it (none: the default), the cloud's local cache in the
    /// application folder.
    /// </summary>
    internal static void Start(string role = null)
    {
        End();
        if (role != null)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(WorklistMainClass.INSTALLATION_REGKEY)) key.SetValue("Role", role);
        }
        ObjectFactory.RegisterInstance(new LocalCacheFolderPathProvider(SpeechExecEnvironment.I.ApplicationDirectory));
        WorklistMainClass.readInstallation();
        WorklistMainClass.prepareStart();
    }

    /// <summary>Closes what <see cref="Start"/> opened and removes the role it wrote.</summary>
    internal static void End()
    {
        WebDriveQueueUploader.I.Initialize(null);
        if (ObjectFactory.ContainsInstance<ILocalCacheRepository>()) ObjectFactory.GetInstance<ILocalCacheRepository>().Dispose();
        ObjectFactory.UnregisterInstance(typeof(ILocalCacheRepository));
        ObjectFactory.UnregisterInstance(typeof(LocalCacheFolderPathProvider));
        FolderDSManager.deinitialize();
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(WorklistMainClass.INSTALLATION_REGKEY)) key.DeleteValue("Role", false);
        WorklistMainClass.readInstallation();
    }

    /// <summary>Takes the program's shipped default settings, with the documents folder
    /// (%MYDOCUMENTS%) of their folders being the given folder, and runs the start's steps on them.</summary>
    internal static void LoadShippedSettings(string documents)
    {
        string shipped = Path.Combine(Path.GetDirectoryName(typeof(TestEnvironment).Assembly.Location), "GALNENIA.SpeechExec.SystemDefaultSettings.xml");
        File.WriteAllText(SpeechExecEnvironment.I.SystemDefaultSettingsFilePath, File.ReadAllText(shipped).Replace("%MYDOCUMENTS%", documents));
        Start();
    }

    /// <summary>Runs the action once on the first open window of the type, as soon as the step a test takes next opens it.</summary>
    internal static void OnDialog<T>(Action<T> action) where T : Form
    {
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            T dlg = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (dlg == null) return;
            timer.Stop();
            action(dlg);
        };
        timer.Start();
    }
}
