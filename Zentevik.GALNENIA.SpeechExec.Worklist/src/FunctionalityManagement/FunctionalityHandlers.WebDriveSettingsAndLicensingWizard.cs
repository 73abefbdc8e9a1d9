using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.Windows.CreateAccountWizard;
using Zentevik.GALNENIA.SpeechExec.UICommon.Windows.CreateAccountWizard.Data;
using Zentevik.GALNENIA.SpeechExec.UICommon.Windows.Teaser;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.ThreadParams;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Data;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.ViewModels;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Windows;
using Zentevik.GALNENIA.SpeechExec.Common.UserSettings;
using SpExec.WebDrive.LocalCache.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Analytics;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Enums;
using SpExec.WebDrive.Client.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// handlers for functionality available in SpeechExec UI
    /// </summary>
    internal sealed partial class FunctionalityHandlers
    {
        #region WebDrive Functionality

        /// <summary>
        /// Applies new WebDrive settings.
        /// </summary>
        /// <param name="obtainNewWebDriveSettings">The delegate which opens dialog for WebDrive settings.</param>
        private static void ApplyNewWebDriveSettings(Action obtainNewWebDriveSettings)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ApplyNewWebDriveSettings));

            // The handlers hooked below are removed again in the finally block. If the factory
            // hands back the same instance each time, repeated calls do not stack subscriptions.
            var webDriveSettingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
            // Without a cloud configured yet (no settings), the settings read as their defaults.
            Func<DSAPPSETTINGS.APPSETTINGSDataTable> appSettings = () => (webDriveSettingsController.Settings ?? new DSAPPSETTINGS()).APPSETTINGS;
            try
            {
                // Hooks
                webDriveSettingsController.ChangeAccountDialogDisplayed += WebDriveSettings_ChangeAccountDialogDisplayed;
                webDriveSettingsController.ChangeAccountDialogClosed += WebDriveSettings_ChangeAccountDialogClosed;
                webDriveSettingsController.PreviewSwitchingOffWebDrive += WebDriveSettings_PreviewSwitchingOffUploadQueue;
                // One handler serves both switching WebDrive off and changing the user. Its return
                // value can stop either action.
                webDriveSettingsController.PreviewChangingUser += WebDriveSettings_PreviewSwitchingOffUploadQueue;

                // Important properties of current state
                var oldWebDriveState = appSettings().GetSettingValue("WebDrive_UseWebDrive", defaultValue: false);
                var oldUser = appSettings().GetSettingValue("WebDrive_AccountName", defaultValue: "");
                var oldSubscription = appSettings().GetSettingValue("WebDrive_SubscriptionId", defaultValue: -1);
                var oldDarubTS = appSettings().GetSettingValue("WebDrive_UseTranscriptionService", defaultValue: false);
                var oldDarubSR = appSettings().GetSettingValue("WebDrive_UseVoiceRecognition", defaultValue: false);

                // The scanner runs while the settings dialog is open and is stopped in the finally
                // block.
                AccountScanner.I.StartIfNeeded();

                // Configure
                obtainNewWebDriveSettings();

                ObjectFactory.RegisterInstance<IWebDriveViewBase>(new OfflineSRSyncView());

                var newUser = appSettings().GetSettingValue("WebDrive_AccountName", defaultValue: "");
                var newSubscription = appSettings().GetSettingValue("WebDrive_SubscriptionId", defaultValue: -1);

                // Either a different account name or a different subscription counts as a user
                // change. This one flag drives the queue reinitialization, both toolbar refreshes
                // and going online below.
                bool userChanged = (oldUser != newUser || oldSubscription != newSubscription);
                // A changed account has its folders refreshed anew; switching the cloud on or off
                // changes the state by itself.
                ObjectFactory.GetInstance<ClientStateController>().UpdateClientState(userChanged ? false : (bool?)null);
                if (userChanged)
                {
                    // The uploader is reinitialized only for a changed account or subscription.
                    WebDrive.UploadQueue.WebDriveQueueUploader.I.Initialize(ObjectFactory.GetInstance<ILocalCacheRepository>());
                }

                //update toolbar
                var newDarubTS = appSettings().GetSettingValue("WebDrive_UseTranscriptionService", defaultValue: false);
                if ((oldDarubTS != newDarubTS) || userChanged)
                {
                    // New settings were successfully applied => Update toolbar
                    WebDriveFunctionality.I.UpdateSendToTSToolbarTool();
                }

                var newDarubSR = appSettings().GetSettingValue("WebDrive_UseVoiceRecognition", defaultValue: false);
                if ((oldDarubSR != newDarubSR) || userChanged)
                {
                    WebDriveFunctionality.I.UpdateSendToSpeechLiveSRToolbarTool();
                }

                Controllers.FolderTreeController.rebuildWebDriveTree();
                Controllers.FolderTreeController.ExpandWebDriveRootNode();

                // Go online only when WebDrive is on now and either was off before or the account
                // changed. If WebDrive stays on with the same account, no refresh is started.
                if (appSettings().GetSettingValue("WebDrive_UseWebDrive", defaultValue: false) && (!oldWebDriveState || userChanged))
                {
                    GoOnline();
                }
                if (webDriveSettingsController.OpenDragonAndSpeechLive)
                {
                    // With WebDrive enabled, the SpeechLive SR node opens; otherwise the Dragon
                    // node opens.
                    enGeneralSettingsNode node = (webDriveSettingsController.IsWebDriveEnabled) ? enGeneralSettingsNode.SpeechLiveSR : enGeneralSettingsNode.Dragon;
                    UserSettController.I.showGeneralSettingsDialog(node);
                }
            }
            finally
            {
                // Each unsubscribe has its own try so that one failure cannot skip the others or
                // the queue restart and scanner stop that follow.
                try { webDriveSettingsController.ChangeAccountDialogDisplayed -= WebDriveSettings_ChangeAccountDialogDisplayed; } catch { }
                try { webDriveSettingsController.ChangeAccountDialogClosed -= WebDriveSettings_ChangeAccountDialogClosed; } catch { }
                try { webDriveSettingsController.PreviewSwitchingOffWebDrive -= WebDriveSettings_PreviewSwitchingOffUploadQueue; } catch { }
                try { webDriveSettingsController.PreviewChangingUser -= WebDriveSettings_PreviewSwitchingOffUploadQueue; } catch { }
                // The preview handlers may have cancelled the upload queue while the dialog ran.
                // The queue is restarted here whether the configuration succeeded or threw.
                WebDriveQueueUploader.I.RestartUploadQueueIfNeeded();
                AccountScanner.I.StopIfRunning();
            }
        }

        /// <summary>
        /// Called before user changes a WebDrive account or before the WebDrive is switched Off globally in application
        /// When the function returns True the normal logic will start - account will be changed, WebDrive will be switched off.
        /// When the function returns False the normal logic of UI code will be interrupted.
        /// This event is used to cancel running task on UploadQueue in case the queue must be restarted.
        /// </summary>
        /// <returns></returns>
        private static bool WebDriveSettings_PreviewSwitchingOffUploadQueue()
        {
            //return false - interrupts a logic of changing WebDrive account
            //return true - normal logic will be executed (changing of the account will be performed)
            return WebDriveQueueUploader.I.CancelUploadAndWaitForExit(UploadQueueCancelOption.ShowWarningWithNoAsDefault);
        }

        /// <summary>
        /// Called before Change Account Dialog appears.
        /// This event is used for interruption of AutoSyncWebDrive in case it is being executed during the dialog appearance.
        /// Due to a risk that a user can change a WebDrive account and even log in to a different SpeechLiveAccount 
        /// we must interrupt (not cancel) synchronization process. 
        /// The old SpeechLiveAccount will be lost after the dialog appearance.
        /// </summary>
        /// <returns></returns>
        private static bool WebDriveSettings_ChangeAccountDialogDisplayed()
        {
            // Sync is interrupted first so it can be resumed when the dialog closes. The upload
            // cancel result decides whether the dialog may proceed, and the user can refuse.
            WebDriveAutoSynchronizator.I.InterruptSynchronizationAndWaitForExitIfRunning(true);
            return WebDriveQueueUploader.I.CancelUploadAndWaitForExit(UploadQueueCancelOption.ShowWarningWithNoAsDefault);
        }

        /// <summary>
        /// Called when Change Account Dialog appears is being closed.
        /// Used to restart synchronization if it was interrupted (not cancelled) in WebDriveSettings_ChangeAccountDialogDisplayed
        /// </summary>
        private static void WebDriveSettings_ChangeAccountDialogClosed()
        {
            // Only an interrupted sync is resumed. If no sync was running when the dialog opened,
            // nothing starts.
            if (WebDriveAutoSynchronizator.I.IsInterrupted) WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
        }

        /// <summary>
        /// Goes online
        /// </summary>
        internal static void GoOnline()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(GoOnline));
            RefreshFolderThreadParam threadParam;

            FolderNodeBase folderNode = FolderTreeController.SelectedFolderNode;

            if (folderNode != null)
            {
                var paths = DetermineRelevantSELiveFolderPaths(folderNode);
                // Only the first path decides whether a single WebDrive folder is refreshed. An
                // empty array falls through to the full refresh below.
                if (paths.Length > 0 && ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(paths[0]))
                {
                    threadParam = new RefreshFolderThreadParam(paths, true, true);
                    new WebDriveProcess().Start(paths[0], RefreshWebDriveFolder, threadParam);
                    return;
                }
            }
            // Null paths request the refresh without a single folder, used when no WebDrive folder
            // is selected.
            threadParam = new RefreshFolderThreadParam(null, true, true);
            new WebDriveProcess().Start(RefreshWebDriveFolder, threadParam, false, true);
        }

        /// <summary>
        /// Show go to SpeechLive and open web page.
        /// </summary>
        internal static void ShowGoToSpeechLive()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ShowGoToSpeechLive));

            // ProDictate here means Pro level together with the Author role.
            bool isProDictate = ApplicationInfo.I.Level == ApplicationLevel.Pro && ApplicationInfo.I.Role == Role.Author;
            AggregatedClientState state = ObjectFactory.GetInstance<ClientStateController>().ClientState;
            if (isProDictate && state != AggregatedClientState.ValidSpeechLiveCredentialsAvailable)
            {
                // Special behavior to popup RegWizard in case the ProDictate has no key saved, WebDrive switched on
                // and has no SpeechLiveAccount stored.
                ShowCreateSpeechLiveAccountWizardAndStoreAccountIfNeeded(null);
            }
            else
            {
                // The regular behavior. The user is identified, so the Go To SpeechLive URL is launched
                Process.Start("https://www.dictationportal.example/login/?logintype=logout");
            }
        }

        /// <summary>
        /// Show SpeechLive or SR teaser and act for user response.
        /// </summary>
        /// <param name="teaserType"></param>
        /// <param name="displayDoNotShowAgain"></param>
        internal static void ShowSpeechLiveOrSRTeaser(TeaserType teaserType, bool displayDoNotShowAgain)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ShowSpeechLiveOrSRTeaser));

            bool isProDictate = ApplicationInfo.I.Level == ApplicationLevel.Pro && ApplicationInfo.I.Role == Role.Author;

            TeaserWindow teaserWnd = new();
            TeaserViewModel teaserVM = new(teaserType, displayDoNotShowAgain);
            // For ProDictate choosing WebDrive, the teaser stays open and becomes the owner of the
            // account wizard. The wizard's Close callback closes the teaser. Any other result
            // closes the teaser at once.
            teaserVM.Close = (res) =>
            {
                if (isProDictate && res == TeaserResult.WebDrive)
                {
                    ShowCreateSpeechLiveAccountWizardAndStoreAccountIfNeeded(teaserWnd);
                }
                else teaserWnd.Close();
            };
            teaserWnd.DataContext = teaserVM;
            teaserWnd.ShowDialog(FormManager.I.TopMostForm.Handle);

            // The result is read only after the modal teaser has returned. ProDictate WebDrive was
            // already handled in the Close callback, so no page opens for it. Results not listed
            // do nothing.
            switch (teaserVM.TeaserResult)
            {
                case TeaserResult.Learning:
                    ShowSpeechLiveWizard(false);
                    break;
                case TeaserResult.WebDrive:
                    if (!isProDictate)
                    {
                        Process.Start("https://www.cloudportal.example/registration/?try=1&tx_cellentspeechexecpayment_pi1[productType]=abp&speechexec=1");
                    }
                    break;
                case TeaserResult.SR:
                    Process.Start("https://www.dictationvendor.example/no_cache/products/speech-recognition/?ipredir=1");
                    break;
                case TeaserResult.BuyALicense:
                    Process.Start("https://www.dictationvendor.example/support/where-to-buy/?ipredir=1#prodId=746&filter=1");
                    break;
                case TeaserResult.DoNotShowTeasersAgain:
                    LocalPreferencesManager.I.StoredDoNotShowTeasersSwitchedOn();
                    break;
            }
        }

        #region Create account wizard

        /// <summary>
        /// Shows speech live account wizard and stores account stored in create account wizard window view model if any.
        /// </summary>
        /// <param name="teaserWindowAsParent">Teaser window as parent.</param>
        private static void ShowCreateSpeechLiveAccountWizardAndStoreAccountIfNeeded(TeaserWindow teaserWindowAsParent)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ShowCreateSpeechLiveAccountWizardAndStoreAccountIfNeeded));
            // Run create account wizard and get return value
            var createdAccount = ShowCreateSpeechLiveAccountWizard(teaserWindowAsParent);
            // Store created account to the registry if not cancelled
            StoreCreatedSpeechLiveAccount(createdAccount);
        }

        /// <summary>
        /// Shows speech live account wizard.
        /// </summary>
        /// <param name="teaserWindowAsParent">The teaser window as a parent if any.</param>
        /// <returns>Account data.</returns>
        private static CreateSpeechLiveAccountResult ShowCreateSpeechLiveAccountWizard(TeaserWindow teaserWindowAsParent)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ShowCreateSpeechLiveAccountWizard));
            CreateAccountWindow wizWnd = new();

            if (teaserWindowAsParent != null)
            {
                // Hide Teaser window (size of it should be 0 by 0) - teaserWindowAsParent.Visibility = Visibility.Hidden.
                // Hiding window causes a strange move for a create account wiwzard window, so we set width and height to not 0 for Teaser window.
                // Create account window will be centred here too.
                wizWnd.ContentRendered += (s, e) =>
                {
                    teaserWindowAsParent.Width = 1;
                    teaserWindowAsParent.Height = 1;
                };
            }

            EULAProductInfo eulaProductInfo = new UserDemographicsHelper().ReadUserDemographicsFile();
            CreateAccountVM createAccountVM = new(AzureController.BrokerServerAddress, FormManager.I.TopMostForm, eulaProductInfo.RegInfo);
            createAccountVM.Close = () =>
            {
                wizWnd.Close();
                // The licensing wizard passes no teaser, hence the null check.
                teaserWindowAsParent?.Close();
            };
            wizWnd.DataContext = createAccountVM;
            // The owner is the teaser when given, otherwise the top-most form.
            wizWnd.ShowDialog((teaserWindowAsParent != null) ? teaserWindowAsParent.Handle : FormManager.I.TopMostForm.Handle);

            // This is null when the wizard was cancelled. Callers treat null as "nothing to
            // store".
            return createAccountVM.CreatedAccount;
        }

        /// <summary>
        /// Stores created speech live account.
        /// </summary>
        /// <param name="createdSpeechLiveAccount"></param>
        private static void StoreCreatedSpeechLiveAccount(CreateSpeechLiveAccountResult createdSpeechLiveAccount)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(StoreCreatedSpeechLiveAccount));
            if (createdSpeechLiveAccount == null) return; // user cancelled

            try
            {
                // Change the mouse cursor to hour glass while the account is being created
                WorklistMainClass.I.MainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Stop all ongoing sync operations
                var clientState = ObjectFactory.GetInstance<ClientStateController>().ClientState;
                // The new account is stored only in these two client states. In any other state
                // nothing is stored, and the cursor is still reset in finally.
                bool isValidState = clientState == AggregatedClientState.ValidSpeechLiveCredentialsAvailable
                                 || clientState == AggregatedClientState.ValidDragonCredentialsAvailable;
                if (isValidState)
                {
                    // Sync is stopped before the credentials change, so it does not keep running
                    // against the previous account.
                    WebDriveAutoSynchronizator.I.InterruptSynchronizationAndWaitForExitIfRunning(true);
                    // Logon with the new credentials
                    var webDriveSettingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
                    var accountID = createdSpeechLiveAccount.AccountID;
                    var email = createdSpeechLiveAccount.Email;
                    // The same encrypted password is used both for the stored credentials and for
                    // the silent settings update.
                    var encryptedPassword = Encryption.I.EncryptString(createdSpeechLiveAccount.Password);
                    webDriveSettingsController.AddUserCredentials(accountID, email, encryptedPassword);
                    // Going through ApplyNewWebDriveSettings gives the silent update the same
                    // before and after comparison, queue restart, toolbar refresh and going
                    // online.
                    ApplyNewWebDriveSettings(() => webDriveSettingsController.UpdateSettingsSilently(accountID, email, encryptedPassword));
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and not rethrown.
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                // Change the mouse cursor back to an arrow
                WorklistMainClass.I.MainForm.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion
        #endregion

        #region Licensing wizard

        /// <summary>
        /// Shows the licensing wizard.
        /// </summary>
        /// <param name="updateStoredLicensingModeAfter"></param>
        /// <param name="startPage"></param>
        /// <returns>Returns true if we are either logged on with a license or have an active trial license</returns>
        internal static bool ShowLicensingWizard(LicensingWizardPage startPage, bool updateStoredLicensingModeAfter = false)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ShowLicensingWizard));

            var productType = UserSettController.I.CurrentProductType;
            var productName = ExistingVersionsOfProducts.I.GetProductNameForSE11ProductType(productType);
            // This is a temporary solution for "WL_ProductKey" setting that uses Prod Name/SE11Product type.
            string productKey = UserSettController.QuickAccess.WL_ProductKey;
            var pk = new ProductKey(productKey);
            var validationRes = pk.IsValidForProduct(productName);
            // A key that does not validate for the current product is blanked. The wizard then
            // starts without a key, and the product gets an empty key.
            if (validationRes != ProductKeyValidationResult.Ok)
            {
                productKey = ""; // productKey is not valid for product, validationRes provides information about it
            }

            var product = NewLicController.I.GetProductByProductType(productType);
            if (product != null)
            {
                product.ProductKey = new ProductKey(productKey);
            }
            LicensingWizardStartupData licWizardStartupData = ConstructStartupDataForLicensingWizard(
                startPage, productType, productName, productKey, product);
            LicensingWizardVM licWizVM = CreateAndSetupLicensingWizardVM(licWizardStartupData, product);

            bool? wizardResult = ObjectFactory.GetInstance<IDialogDisplayer>().ShowDialog<LicensingWizardWindow>(licWizVM);
            // A null dialog result, from closing without a choice, is handled the same as Cancel.
            if (wizardResult == null || !wizardResult.Value)
            {
                // User cancelled the wizard - in case there is a Trial License activated in the app
                // (for example, user updated the app and the new version is in Trial mode, need to keep this Trial mode).
                // We need to check validity of the Trial period
                if (LicensingSettings.StoredLicensingMode == SpeechExecLicenseType.TrialLicense &&
                    licWizardStartupData.IsTrialLicenseActivated && licWizardStartupData.TrialExpirationDateUtc > DateTime.UtcNow)
                {
                    return true;
                }

                return false;
            }

            // Results are processed only after the wizard was confirmed.
            ProcessLicensingWizardResult(licWizVM, updateStoredLicensingModeAfter);

            return true;
        }
        private static LicensingWizardStartupData ConstructStartupDataForLicensingWizard(LicensingWizardPage startPage, ProductType productType, ProductName productName, string productKey, ProductInfo product)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ConstructStartupDataForLicensingWizard));

            string microsoftAzureGuidWithQuotes = SPSTelemetryInitializer.GetMachineGuidFromRegistry();
            // The registry value "default" is treated as no GUID, so null is passed on.
            if (microsoftAzureGuidWithQuotes == "default") microsoftAzureGuidWithQuotes = null;

            // MIDManager calls this delegate when it needs the content of an activation request to
            // determine the machine ID.
            MIDManager.QueryRequiredMachineID(productType, microsoftAzureGuidWithQuotes,
                () => // Delegate to request activation request content returns a content of activation request
                {
                    var requestProduct = NewLicController.I.GetProductByProductType(productType);
                    if (requestProduct != null)
                    {
                        requestProduct.ProductKey = new ProductKey(productKey);
                        // Initialize the key with two random GUIDs
                        requestProduct.ProductKey.Key = $"{Guid.NewGuid()}_{Guid.NewGuid()}";
                    }
                    return NewLicController.I.CreateActivationRequest(requestProduct).ActivationXMLContent;
                });
            var activationCredentials = GetLicenseLoginCredentials();

            var speechExecLicenseType = LicensingSettings.StoredLicensingMode;
            LicensingWizardStartupData licWizardStartupData = new()
            {
                StartPage = startPage,
                LicenseType = speechExecLicenseType,
                ProductType = productType,
                ProductName = productName,
                ProductKey = productKey,
                ProductTitle = WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                LoginEmail = activationCredentials.Item1,
                LoginPassword = activationCredentials.Item2,
                LastSpeechLiveLogonDate = UserSettController.QuickAccess.WL_LastSpeechLiveLogonDate,
                LastSpeechProfileLogonDate = UserSettController.QuickAccess.WL_LastSpeechProfileLogonDate,
                IsAutoLoginEnabled = UserSettController.QuickAccess.WL_AutoLogon,
                ProxySettings = UserSettController.QuickAccess.WL_Proxy_Settings
            };

            if (product != null)
            {
                Trace.Log($"product.LicenseVersion: {product.LicenseVersion.Version}, product.State: {product.State}, product.ExpirationDate: {product.ExpirationDate}");
                licWizardStartupData.ProductVersion = product.LicenseVersion.Version;
                // Expired counts as an activated trial here. The expiry date check on cancel is
                // what keeps an expired trial from passing.
                licWizardStartupData.IsTrialLicenseActivated = product.State == LicenseState.Trial || product.State == LicenseState.Expired;
                // DateTime.MinValue is kept unconverted so it stays an exact "no date" value;
                // converting it could shift it by the local offset. A MinValue date is never later
                // than DateTime.UtcNow, so a cancelled wizard never counts it as a running trial.
                licWizardStartupData.TrialExpirationDateUtc = (product.ExpirationDate == DateTime.MinValue) ? product.ExpirationDate : product.ExpirationDate.ToUniversalTime();
            }
            return licWizardStartupData;
        }
        private static Tuple<string, string> GetLicenseLoginCredentials()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(GetLicenseLoginCredentials));
            // Decrypting may rewrite the stored setting through this callback, so reading the
            // credentials can change user settings.
            var login = MIDManager.DecryptWithAppropriateMID(UserSettController.QuickAccess.WL_LogonUserName,
                (reencryptedString) => { UserSettController.QuickAccess.WL_LogonUserName = reencryptedString; });
            var password = MIDManager.DecryptWithAppropriateMID(UserSettController.QuickAccess.WL_LogonPassword,
                (reencryptedString) => { UserSettController.QuickAccess.WL_LogonPassword = reencryptedString; });
            return new Tuple<string, string>(login, password);
        }
        private static LicensingWizardVM CreateAndSetupLicensingWizardVM(LicensingWizardStartupData startupData, ProductInfo product)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(CreateAndSetupLicensingWizardVM));
            LicensingWizardVM lwVM = new(startupData);
            // Setup callbacks
            lwVM.ValidateProductKey = (prodKey, prodName) => new ProductKey(prodKey).IsValidForProduct(prodName);
            lwVM.ActivateTrialLicense = () =>
            {
                // The trial is loaded into the product first and then persisted with
                // UpdateProduct.
                NewLicController.I.LoadTrialAsrForProduct(product);
                NewLicController.I.UpdateProduct(product);
            };
            lwVM.CreateActivationRequest = (prodKey) =>
            {
                // Each request replaces the product's key with the one typed in the wizard. The
                // captured product keeps the last key requested.
                product.ProductKey = new ProductKey(prodKey);
                return FlexnetXmlParser.WriteMachineIDToActivationRequest(NewLicController.I.CreateActivationRequest(product, true).ActivationXMLContent);
            };
            lwVM.AfterLogin = (licenseType, loginResult) =>
            {
                // The license checker is set up before the wizard's email and password are stored
                // encrypted with the machine ID.
                LicenseChecker.Initialize(licenseType, loginResult);
                UserSettController.QuickAccess.WL_LogonUserName = MIDManager.EncryptWithAppropriateMID(lwVM.LoginPageVM.EmailAddress.Value);
                UserSettController.QuickAccess.WL_LogonPassword = MIDManager.EncryptWithAppropriateMID(lwVM.LoginPageVM.Password.Value);
            };
            // Only the email is passed back to the licensing wizard. The account is not stored in
            // WebDrive settings on this path.
            lwVM.CreateSpeechLiveAccount = () => ShowCreateSpeechLiveAccountWizard(null)?.Email;
            lwVM.ResetPassword = () =>
            {
                // A password reset clears the stored password and switches auto logon off, so no
                // automatic logon is tried with the old password.
                UserSettController.QuickAccess.WL_AutoLogon = false;
                UserSettController.QuickAccess.WL_LogonPassword = "";
            };
            lwVM.ShowProxySettings = (w, selectFirstEnabledText) => ProxySettingsHelper.ShowProxySettingsDialogFromLicensingWizard(w, selectFirstEnabledText);
            lwVM.ObtainProxyServerUsage = () => UserSettController.QuickAccess.WL_Proxy_Settings.IsProxyServerUsed();
            lwVM.ReinitializeAzureController = () => WebDriveFunctionality.I.InitializeAzureController();
            return lwVM;
        }
        #endregion
    }
}
