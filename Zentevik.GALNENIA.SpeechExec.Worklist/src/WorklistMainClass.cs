using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;
using SpExec.Common.Environment;
using SpExec.Functionality.Main;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Toolbar;

using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// The Worklist's start: splash screen, licence check, settings and folders, the main window,
    /// the commands, the typist tray, the message loop and the end.
    /// </summary>
    internal sealed class WorklistMainClass
    {
        #region Fields

        /// <summary>
        /// The program's key under HKEY_LOCAL_MACHINE, which the installer writes: its values Role
        /// (Author, Transcriptionist) and Level (Pro, Premium, ...) name the installation.
        /// </summary>
        internal const string INSTALLATION_REGKEY = @"SOFTWARE\Zentevik Speech\SpeechExec";

        // Held as Form and object so that this class loads without the types of the main window
        // and the WPF toolbar.
        private Form m_MainForm;
        private object m_MainToolbarVM;
        private FrmStaticSplashScreen m_SplashScreen;

        #endregion

        #region Static members

        internal static WorklistMainClass I { get; private set; }

        internal static CommandLineInfo CommandLineInfo { get; private set; } = new CommandLineInfo(new string[0]);

        /// <summary>Set when Windows ends the session, so closing does not ask.</summary>
        internal static bool IsShuttingDown { get; set; }

        internal static WorklistAppType AppType => Common.SystemSettings.AppType.I.WorklistAppType;

        internal static bool IsOSWin2000 => Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 0;

        /// <summary>Frees unused memory now; with bWaitForFinalizers also what finalizers release.</summary>
        internal static void forceGC(bool bWaitForFinalizers)
        {
            GC.Collect();
            if (bWaitForFinalizers)
            {
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        #endregion

        #region Properties

        internal Form MainForm => m_MainForm;

        internal FrmWorkListMain NormalMainForm => m_MainForm as FrmWorkListMain;

        internal MainToolbarVM MainToolbarVM => m_MainToolbarVM as MainToolbarVM;

        /// <summary>Set by the main window when it closed because the user logged off.</summary>
        internal bool LoggedOffApplication { get; set; }

        #endregion

        #region Start

        /// <summary>
        /// Runs the program; returns its exit code (0, or 1 when the licence check failed).
        /// </summary>
        internal static int run(string[] args)
        {
            Trace.LogEnter("WorklistMainClass", "run");
            CommandLineInfo = new CommandLineInfo(args);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            I = new WorklistMainClass();
            // Before the licence check, which looks for the licence of the role's product.
            readInstallation();
            I.showSplashScreen();

            if (!isLicensed())
            {
                I.hideSplashScreen();
                FormManager.MsgBoxError(WLStrings.MESSAGE_NO_VALID_LICENSE);
                return 1;
            }

            I.runMainWindow();
            return 0;
        }

        /// <summary>
        /// The licensing wizard (which logs on by itself when automatic logon is set): the program
        /// starts only when it ends with a licence or a running trial.
        /// </summary>
        private static bool isLicensed()
        {
            // The wizard is a WPF window: where WPF is not there (as under Mono) it cannot be
            // shown, and there is no licence.
            if (Type.GetType("System.Windows.Window, PresentationFramework") == null)
            {
                Trace.LogError("The licensing wizard cannot be shown: WPF is not available.");
                return false;
            }
            try
            {
                return showLicensingWizard();
            }
            catch (Exception ex)
            {
                // Where the wizard cannot be shown (or loaded) there is no licence.
                Trace.LogError(ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool showLicensingWizard()
        {
            ObjectFactory.RegisterInstance<IDialogDisplayer>(new DialogDisplayer());
            return FunctionalityHandlers.ShowLicensingWizard(LicensingWizardPage.Start, true);
        }

        /// <summary>
        /// The role and level of the installation; Author and Pro where it names none.
        /// </summary>
        internal static void readInstallation()
        {
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(INSTALLATION_REGKEY))
            {
                Role role;
                ApplicationLevel level;
                ApplicationInfo.I.Role = Enum.TryParse(Convert.ToString(key?.GetValue("Role")), out role) ? role : Role.Author;
                ApplicationInfo.I.Level = Enum.TryParse(Convert.ToString(key?.GetValue("Level")), out level) ? level : ApplicationLevel.Pro;
            }
        }

        /// <summary>
        /// The steps behind the licence check before the main window: the role's settings with
        /// the missing standard folders created, the local preferences, the folder lists, and the
        /// cloud's local cache, shared by the upload queue and the cloud folders.
        /// </summary>
        internal static void prepareStart()
        {
            UserSettController.initialize();
            // The role's folders of fixed purpose; added, device and virtual folders stay as they are.
            foreach (FolderItem folder in UserSettController.I.getFolderItems())
            {
                if (folder.Type != FolderType.GENERIC_FOLDER && folder.Type != FolderType.DPM_FOLDER && folder.Type != FolderType.VIRTUAL_FOLDER)
                {
                    DirectoryHelper.createDirectorySafe(DirectoryHelper.resolvePath(folder.Path));
                }
            }
            LocalPreferencesManager.initialize(SpeechExecEnvironment.I.LocalPreferencesFilePath);
            FolderDSManager.initialize();

            ILocalCacheRepository localCache = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            localCache.Initialize();
            WebDriveQueueUploader.I.Initialize(localCache);
            WebDriveFunctionality.I.InitializeAzureController();
        }

        /// <summary>
        /// The commands of the application type and of the role; registered once the main window
        /// (and its toolbar, which shows each command as it is added) exists.
        /// </summary>
        internal static void registerFunctionalities()
        {
            FunctionalityController.initialize();
            FunctionalityController.registerAppDependentFunctionalities(AppType);
            FunctionalityController.registerRoleDependentFunctionalities(AppType, RoleInfo.UserRole);
        }

        private void runMainWindow()
        {
            prepareStart();

            // The SpeechAir recorder's controller, whose device handlers the main window
            // registers once it is displayed.
            SpeechAirController.Initialize();

            m_MainToolbarVM = new MainToolbarVM();
            FrmWorkListMain frmMain = new FrmWorkListMain();
            m_MainForm = frmMain;
            FormManager.initialize(frmMain);
            frmMain.Initialize();
            frmMain.enableFolderTreeEvents();
            registerFunctionalities();

            // The offline recognition queue and its pane, the automatic transcription queue and
            // the scheduled adaptations.
            SRController.I.InitializeOfflineQueue();
            frmMain.RecognitionQueuePanel.QueueManager = SRController.I.QueueManager;
            SRController.I.InitializeAutomaticTranscriptionQueueIfRequired();
            SRController.I.InitializeAdaptationSchedulingIfRequired();

            TypistTrayManager.initialize();
            Application.Run(frmMain);

            // What the start and the main window started and nothing else stops.
            DPMPathWatcher.DPMPathWatcher.I.Stop();
            frmMain.DeinitializeWebDriveAutomaticRefresh();
            WebDriveQueueUploader.I.CancelUploadAndWaitForExit(UploadQueueCancelOption.DoNotShowWarning);
            SRController.deinitialize();

            TypistTrayManager.deinitialize();
            SpeechAirController.Deinitialize();
            FolderDSManager.deinitialize();
        }

        private void showSplashScreen()
        {
            m_SplashScreen = new FrmStaticSplashScreen();
            m_SplashScreen.ProductTitle = WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC;
            m_SplashScreen.Show();
            Application.DoEvents();
        }

        internal void hideSplashScreen()
        {
            if (m_SplashScreen != null)
            {
                m_SplashScreen.Close();
                m_SplashScreen.Dispose();
                m_SplashScreen = null;
            }
        }

        #endregion
    }
}
