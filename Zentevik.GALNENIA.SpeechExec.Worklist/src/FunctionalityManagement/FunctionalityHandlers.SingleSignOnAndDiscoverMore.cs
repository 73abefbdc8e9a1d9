using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using SpeechExec.Core.UI.WinForms.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.LocronConfig;
using Zentevik.GALNENIA.SpeechExec.Common.Profile;
using Zentevik.GALNENIA.SpeechExec.Common.Profile.Repository;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI;
using Zentevik.GALNENIA.SpeechExec.RemoteCommunication;
using Zentevik.GALNENIA.SpeechExec.RemoteCommunication.Offline;
using Zentevik.GALNENIA.SpeechExec.RemoteCommunication.Recognition.UI;
using Zentevik.GALNENIA.SpeechExec.SpeechRecognition.LogonManager;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.ViewModels;
using Zentevik.GALNENIA.SpeechExec.UICommon.Wrappers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.UI.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.ProfileManagement.UI.ViewModels;
using Galnenia.SpeechExec.Updater;
using Galnenia.SpeechExec.Updater.UI;
using SpeechExec.Core.UI.Services;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.Web;
using SpExec.WebDrive.Client.Folders;
using SpExec.WebDrive.Client.Properties;
using SpProfileHelper = Zentevik.GALNENIA.SpeechExec.Common.Utility.SpeechExecProfileHelper;
using SpMessageResources = Zentevik.GALNENIA.SpeechExec.Common.Property.Properties.MessageResources;
using WebDriveSettingsController = SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController;
using Zentevik.GALNENIA.SpeechExec.Common.BFMG;
using SpeechExec.Common.Environment;
using SpeechExec.WebDrive.LocalCache;
using Zentevik.GALNENIA.SpeechExec.DictController.Configuration;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.Common.DPM;
using SpeechExec.Core.UI.Wpf.Workflow.Presenter;
using Zentevik.GALNENIA.SpeechExec.Worklist.WorkerProcessControllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// This module intends to contain all handlers related to the main views of the DictationRemote.
    /// It consists of a number of static methods that creates its the corresponding ViewModel(s).
    /// The methods create all needed views, inject the corresponding View Model, run the modal
    /// application and return back the result of the invoked View Model. 
    /// 
    /// All methods are stateless, what means that no private fields which values depend from 
    /// multiple invokes (non-static calls) are allowed. 
    /// 
    /// Static methods are not allowed to encapsulate attributes that have meaning to objects of this class 
    /// (principle of SRP simply applied to the class level). 
    /// Therefore stateless and common-purpose coding style was consulted.
    /// 
    /// </summary>
    internal sealed partial class FunctionalityHandlers
    {
        #region SingleSignOn support methods

        /// <summary>
        /// Reads the Licensing Wizard updated data and save it in the properties
        /// </summary>
        private static void ProcessLicensingWizardResult(LicensingWizardVM lwVM, bool updateStoredLicensingMode)
        {
            // Copies the wizard outcome into the user and licensing settings so the next login can
            // reuse it. Nothing here validates the view model's values.
            Trace.LogEnter("FunctionalityHandlers", "ProcessLicensingWizardResult");

            //store the last used license type for next logins
            SpeechExecLicenseType licType = lwVM.LoginPageVM.SelectedLicenseType;
            // With a None licence type, or when the caller opts out, the previously stored logon
            // type, licensing mode and logon dates stay as they were.
            if (updateStoredLicensingMode && licType != SpeechExecLicenseType.None)
            {
                // The type is kept twice: by enum name in the user settings and as the enum in the
                // system licensing settings.
                UserSettController.QuickAccess.WL_LogonType = licType.ToString();
                Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.LicensingSettings.StoredLicensingMode = licType;

                // Local time as 14 fixed-width digits, so comparing two stored stamps as strings
                // gives chronological order.
                string currentDateTimeString = DateTime.Now.ToString("yyyyMMddHHmmss");
                // Only SpeechLive and SpeechProfile keep a last-logon date. Other licence types
                // update just the logon type.
                if (licType == SpeechExecLicenseType.SpeechLive)
                {
                    UserSettController.QuickAccess.WL_LastSpeechLiveLogonDate = currentDateTimeString;
                }
                else if (licType == SpeechExecLicenseType.SpeechProfile)
                {
                    UserSettController.QuickAccess.WL_LastSpeechProfileLogonDate = currentDateTimeString;
                }
            }

            // The product key is overwritten only for these three operations. Any other operation
            // keeps the stored key.
            if (lwVM.OperationType == LicensingOperationType.Logging ||
                lwVM.OperationType == LicensingOperationType.ActivateTrialLicense ||
                lwVM.OperationType == LicensingOperationType.RepairLicense)
            {
                UserSettController.QuickAccess.WL_ProductKey = lwVM.ProductKey;
            }
            // Auto-logon is always written, whatever the operation type or the
            // updateStoredLicensingMode flag.
            UserSettController.QuickAccess.WL_AutoLogon = lwVM.LoginPageVM.AutoLogin;
        }

        #endregion

        #region Handling Environment Settings methods

        /// <summary>
        /// Starts the SE online page
        /// </summary>
        internal static void ShowDiscoverMore()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowDiscoverMore");
            // On .NET Framework, Process.Start with a URL uses shell execute, so the default
            // browser opens the page.
            System.Diagnostics.Process.Start("http://www.dictation.example");
        }

        #endregion

    }
}
