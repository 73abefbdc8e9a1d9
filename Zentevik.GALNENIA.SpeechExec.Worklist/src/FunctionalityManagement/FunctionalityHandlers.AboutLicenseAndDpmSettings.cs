/*
 * Worklist menu actions: splitting a dictation, the about box, the search panel, license
 * information, moving smart-key (dongle) licenses through an elevated external tool, consent and
 * privacy, system info, the EULA and DPM settings. Most handlers log entry through Trace, get the
 * active grid controller or a singleton controller, check preconditions and then open a modal
 * dialog owned by FormManager.I.TopMostForm. TransferLicense calls RequestLicense afterwards to
 * refresh the license form kept in the shared m_frmLicInfo field. Every DPM settings entry point
 * ends in the two-argument showDPMSettDlg, which sets and resets the wait cursor.
 */
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Core.Threading.Exceptions;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Data;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.ViewModels;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Windows;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Windows.EULA;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows;
using Zentevik.GALNENIA.SpeechExec.Worklist.Properties;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.Core.UI.Wpf.Windows;
using SpExec.Property.Interface;
using SpExec.Property.UI.UserProperty;
using SpeechExec.Core.UI.WinForms.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
	internal sealed partial class FunctionalityHandlers
	{
		/// <summary>
		/// Opens the split wizard for exactly one selected dictation, but only after a chain of
		/// state checks. Each check that fails shows its own warning and returns.
		/// </summary>
		internal static void SplitDictation()
		{
			Trace.LogEnter("FunctionalityHandlers", "SplitDictation");
			try
			{
                // Splitting works only on a file list grid, so any other kind of active controller
                // stops here with a plain message box.
                FileListController controller = MainGridController.ActiveController as FileListController;
                if (controller == null)
                {
                    MessageBox.Show("FunctionalityHandlers.innerEncryptOrDecryptSelectedDictations() problem");
                    return;
                }

                String[] fileSpecs = controller.SelectedDictationFileSpecs;
                // Selecting zero files or several files returns silently, because the wizard
                // handles one file at a time.
                if (fileSpecs.Length != 1) return;
                bool IsIndigoDSSZentevikDssFile = false;
                String ufName = Path.GetFileName(fileSpecs[0]).ToLower(); ;
                // Only .ds2 and .dss files get the origin check. The name is lowered first, so
                // "A.DSS" matches as well. Any other extension keeps the flag false.
                if (ufName.EndsWith(".ds2") || ufName.EndsWith(".dss"))
                {
                    IsIndigoDSSZentevikDssFile = true;
                    try
                    {
                        IsIndigoDSSZentevikDssFile = DictContWrapper.DictFileMan.IsZentevikDssFile(fileSpecs[0]);
                        // The first assignment to true is kept if the call throws, so a .ds2/.dss
                        // file whose origin cannot be checked is refused as non-Zentevik. After
                        // the call, true means the check said it is not a Zentevik DSS file.
                        IsIndigoDSSZentevikDssFile = !IsIndigoDSSZentevikDssFile;
                    }
                    catch (System.Exception)
                    {
                    }
                }

                // When no property object comes back for the file, none of the branches below
                // runs, so nothing is shown and the method ends.
                Zentevik.GALNENIA.SpeechExec.DictController.IDictationProperty dictProp = Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DictContWrapper.getDictationPropertyObject(fileSpecs[0]);
                if (dictProp != null)
                {
                    // The checks run in this order and the first match wins. An encrypted
                    // dictation that is also in progress gets the in-progress message, not the
                    // encryption one.
                    if (dictProp.State == enDictationState.InProgress)
                    {
                        FormManager.MsgBox(
                            WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_INPROGRESS_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (dictProp.State == enDictationState.DictationStateDictating)
                    {
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_DICTATION_INPROGRESS_DICTATION
                            , WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (dictProp.State == enDictationState.DictationStateProofingFinished)
                    {
                        FormManager.MsgBox(
                            WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_FINISHED_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (dictProp.Encrypted)
                    {
                        FormManager.MsgBox(
                            WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_ENCRYPTED_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (IsIndigoDSSZentevikDssFile)
                    {
                        FormManager.MsgBox(
                            WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_NON_ZENTEVIK_DSS_FILE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (dictProp.DictationLength < 120000)
                    {
                        FormManager.MsgBox(
                            WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_TOO_SHORT_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        // all prerequisites for splitting dictation are fulfilled, lets show the wizard
                        using (FrmDictSplitWiz f = new FrmDictSplitWiz(fileSpecs[0]))
                        {
                            f.ShowDialog(FormManager.I.TopMostForm);
                        }
                    }
                }
			}
			catch (Exception ex)
			{
                // Any exception from the checks or the wizard is shown to the user and not passed
                // on to the caller.
                ErrorHelper.ShowErrorMessage(ex);
			}
		}



		/// <summary>
		/// Fills the about box from several controllers and then shows it modally. The form is
		/// disposed when the using block ends.
		/// </summary>
		internal static void showAboutBox()
		{
			Trace.LogEnter("FunctionalityHandlers", "showAboutBox");
			using (Zentevik.GALNENIA.SpeechExec.Common.Forms.FrmAboutBoxBase frm = new Zentevik.GALNENIA.SpeechExec.Common.Forms.FrmAboutBoxBase())
			{
                // Each info source has its own try, so a failing DPM, site-license, SpeechMike or
                // SpeechAir lookup is only logged. The box still opens with the other sections
                // filled.
                try
				{
					frm.DPMInfo = Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.DPMController.I.DPMInfoForAboutBox;
				}
				catch (Exception ex)
				{
                    Trace.LogError(ex);
				}
				try
				{
					frm.SetSiteLicenseInfo(Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.SiteLicHelper.I.SiteLicInfo, Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.SiteLicHelper.I.RemainingOfflineDayText);
				}
				catch (Exception ex)
				{
                    Trace.LogError(ex);
				}
				try
				{
					frm.SpeechMikeInfo = Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.SpeechMike2ConfigHelper.I.ConnectedSpeechMikeInfo;
                }
				catch (Exception ex)
				{
                    Trace.LogError(ex);
				}
				try
				{
					frm.SpeechAirInfo = Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.SpeechAirController.I.SpeechAirInfoForAboutBox;
				}
				catch (Exception ex)
				{
                    Trace.LogError(ex);
				}
                frm.Picture = AppSpecificResources.AboutBoxImage;
				// The window caption and the product name shown inside the box both come from the
				// main form's title text.
				frm.Text = frm.GALNENIAProdName = WorklistMainClass.I.NormalMainForm.Text;
				try
				{
					// A failure to copy the main form's icon is ignored without logging, and the
					// box keeps its default icon.
					frm.Icon = WorklistMainClass.I.MainForm.Icon;
				}
				catch
				{
				}
                frm.ShowDialog(FormManager.I.TopMostForm);
			}
		}

		/// <summary>
		/// Opens the dictation search panel only when the active file list has rows left visible by
		/// the current filter.
		/// </summary>
		internal static void showSearchPanel()
		{
			Trace.LogEnter("FunctionalityHandlers", "showSearchPanel");
            FileListController controller = MainGridController.ActiveController as FileListController;
            if (controller == null || controller.Grid == null)
                return;

            // FilteredInRowCount == 0 covers a list that has rows which are all filtered out. That
            // case gets the same "no dictation" warning as an empty list.
            if (controller.Grid.Rows == null || controller.Grid.Rows.Count == 0 || controller.Grid.Rows.FilteredInRowCount == 0)
            {
                MessageBox.Show(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.MESSAGE_NO_DICTATION_IN_THE_LIST,
                    FormManager.I.WLMain.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

			// The panel is created and shown only while none exists. If one is already open, this
			// call does nothing.
			if (Helpers.DictSearchHelper.SearchPanel == null)
			{
				Helpers.DictSearchHelper.InitializeSearchPanel();
				Helpers.DictSearchHelper.SearchPanel.Show(FormManager.I.TopMostForm);
			}
		}

        /// <summary>
        /// Builds the view model for the license info window, wires its button callbacks to the
        /// licensing wizard and user settings, then shows the window modally.
        /// </summary>
        internal static void showLicenseInfo()
		{
			Trace.LogEnter("FunctionalityHandlers", "showLicenseInfo");
            LicInfoWindowVM licInfoWndVM = new LicInfoWindowVM();
            licInfoWndVM.ModifyProductKeyClicked = () => {
                ShowLicensingWizard(LicensingWizardPage.ChangeProductKey, false);
                // The wizard may have stored a new key, so the key is read back from settings to
                // refresh the open window.
                licInfoWndVM.ProductKey = UserSettController.QuickAccess.WL_ProductKey;
            };
            licInfoWndVM.ChangePasswordClicked = () => {
                ShowLicensingWizard(LicensingWizardPage.ChangePassword, false);
            };
            licInfoWndVM.ChangeLicensingModeClicked = () => {
                if (FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_CHANGE_LICENSING_MODE, 
                    WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // After the user confirms, the next logon is switched to smart-card licensing
                    // and automatic logon is cleared. The result message tells the user about the
                    // change.
                    UserSettController.QuickAccess.WL_LogonType = SpeechExecLicenseType.UseSmartCard.ToString();
                    UserSettController.QuickAccess.WL_AutoLogon = false; ;
                    FormManager.MsgBox(WLStrings.MESSAGE_CHANGE_LICENSING_MODE_RESULT, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC);
                }
            };
            // This callback returns true only when the user confirms. It then clears both the
            // auto-logon flag and the saved password, so no stored password is kept for a later
            // automatic logon.
            licInfoWndVM.TurnOffAutoLoginClicked = () => {
                if (FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_SWITCH_OFF_AUTO_LOGON, 
                    WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    UserSettController.QuickAccess.WL_AutoLogon = false;
                    UserSettController.QuickAccess.WL_LogonPassword = "";
                    return true;
                }

                return false;
            };

            var windowInstance = new WndLicenseInfo(licInfoWndVM);

            // Owned through the window handle of the top-most form, because this is a WPF window
            // and not a WinForms form.
            windowInstance.ShowDialog(FormManager.I.TopMostForm.Handle);
		}

		/// <summary>
		/// Asks the dongle license manager for the license id that can be requested, then shows its
		/// state, serial number and remaining time in the shared license info form.
		/// </summary>
		internal static void RequestLicense()
		{
			Trace.LogEnter("FunctionalityHandlers", "RequestLicense");
            try
            {
                // Exceptions are not handled here but reach the caller; TransferLicense catches
                // DongleBaseException from this call.
                LicenseController p_Licenses = PlayRecController.I.Dictation.EnterpriseLicensing;
                p_Licenses.DongleLicenseManager.RequestLicense(EntLicHelper.GetRequestableLicenseId());
                DongleLicenseInformation info = p_Licenses.DongleLicenseManager.LicenseInformation;

                // One form instance is reused across calls in m_frmLicInfo. A new one is built
                // only when there is none yet or the user closed and disposed the old one.
                if (m_frmLicInfo == null || m_frmLicInfo.IsDisposed)
                {
                    m_frmLicInfo = new FrmLicenseInfo();
                }
                m_frmLicInfo.SetLicenseInfo(
                    true, info.AcquiredLicenseState, info.SerialNumber, info.RemainingTime);
                // A form that is already visible only gets its data refreshed. Calling Show again
                // is skipped.
                if (!m_frmLicInfo.Visible)
                {
                    m_frmLicInfo.Show(FormManager.I.TopMostForm);
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Moves a smart-key license to or from the connected dongle by starting an external tool
        /// with elevation. download30DayLicense skips the confirmation and changes the availability
        /// check for downloads.
        /// </summary>
        internal static void TransferLicense(bool isUpload, bool download30DayLicense)
        {
            Trace.LogEnter("FunctionalityHandlers", "TransferLicense", "{0}, {1}", new object[] { isUpload, download30DayLicense });
            int returnCode = 0;
            try
            {
                // The outer finally resets this cursor on every exit, including the early returns
                // below.
                Cursor.Current = Cursors.WaitCursor;

                String location = Assembly.GetEntryAssembly().Location;

                DongleLicenseManager dongleLicenseManager = PlayRecController.I.Dictation.EnterpriseLicensing.DongleLicenseManager;

                var dongleLicenseId = EntLicHelper.GetRequestableLicenseId();

                var softwareName = "";
                // The requestable license id picks the product name passed to the tool. An id
                // outside these three cases leaves the name empty, and the method returns without
                // any message.
                switch (dongleLicenseId)
                {
                    case DongleLicenseId.DictateLicense:
                        softwareName = StringConstants.SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_PRODICTATE;
                        break;
                    case DongleLicenseId.ProTranscribeLicense:
                        softwareName = StringConstants.SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_PROTRANSCRIBE;
                        break;
                    case DongleLicenseId.SERecorderLicense:
                        softwareName = StringConstants.SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_TRANSCRIBE;
                        break;
                }
                if (string.IsNullOrEmpty(softwareName))
                    return;

                var uploadParam = isUpload ? StringConstants.SMARTKEYLICENSETOOL_PARAM_UPLOAD : StringConstants.SMARTKEYLICENSETOOL_PARAM_DOWNLOAD;

                // The tool gets "en" when the language cannot be read from the registry.
                var lang = "en";
                try
                {
                    lang = CommonRegistrySettings.CommonInstance.UILanguage;
                }
                catch
                {
                    // just catch
                }
                // Uploads need a dongle that can take a license back. For downloads the negated
                // 30-day flag goes in, so a normal download passes true and a 30-day download
                // passes false.
                bool isAvailable = isUpload ? dongleLicenseManager.IsConnectedDongleAvailableForUpload(dongleLicenseId) : dongleLicenseManager.IsConnectedDongleAvailableForDownload(dongleLicenseId, !download30DayLicense);

                if (isAvailable)
                {
                    // Only normal transfers ask for confirmation, and answering No ends the method
                    // before the tool starts. 30-day downloads go straight ahead.
                    if (!download30DayLicense)
                    {
                        if (FormManager.MsgBox(isUpload ? WLStrings.MESSAGE_CONFIRM_UPLOADING_SMART_KEY_LICENSE : WLStrings.MESSAGE_CONFIRM_DOWNLOADING_SMART_KEY_LICENSE,
                                WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;
                    }
                    try
                    {
                        // The arguments are built as the quoted product name, then the direction,
                        // the language and the hidden flag, each separated by a space. The quotes
                        // keep a product name with spaces as a single argument.
                        returnCode = ObjectFactory.GetInstance<ProcessHelper>(true)
                          .StartElevated(
                              StringConstants.SMARTKEYLICENSETOOL_APP_NAME,
                              Path.GetDirectoryName(location),
                              string.Format(@"""{0}"" {1} {2} {3}", softwareName, uploadParam, lang,
                                  StringConstants.SMARTKEYLICENSETOOL_PARAM_HIDDEN),
                              5000
                              );
                    }
                    catch (UserCanceledElevationException)
                    {
                        returnCode = 2; // user canceled elevation
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                        returnCode = int.MinValue; // other error
                    }
                    finally
                    {
                        // Runs for success and for failure alike. Only return code 1 leads to a
                        // success message. Cancelled elevation (2), other errors (int.MinValue)
                        // and any other code show nothing here.
                        switch (returnCode)
                        {
                            case 1:
                                FormManager.MsgBox(
                                    isUpload
                                        ? WLStrings.MESSAGE_INFO_LICENSE_HAS_BEEN_UPLOADED
                                        : WLStrings.MESSAGE_INFO_LICENSE_HAS_BEEN_DOWNLOADED,
                                    WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                                break;
                            case 2:
                                //nothing to do, UAC was canceled
                                break;
                        }
                    }

                    //show current license info after dongle transfers
                    try
                    {
                        // Runs after every transfer attempt, including a cancelled one, so the
                        // license form always shows the dongle's current state. Only dongle
                        // exceptions are caught and shown as localized errors.
                        RequestLicense();
                    }
                    catch (DongleBaseException dbe)
                    {
                        Trace.LogError(dbe);
                        FormManager.MsgBoxError(dbe.LocalizedMessage);
                    }
                }
                else
                {
                    // The message names the application that the license id maps to. Uploads
                    // complain that no recovery dongle is connected, downloads that no
                    // full-license dongle is connected.
                    FormManager.MsgBoxError(string.Format(isUpload ? WLStrings.MESSAGE_ERROR_NO_RECOVERY_LICENSE_DONGLE_CONNECTED : WLStrings.MESSAGE_ERROR_NO_FULL_LICENSE_DONGLE_CONNECTED, 
                        dongleLicenseManager.ConvertLicenseIdToProperAppName(dongleLicenseId)));
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows a task dialog with a button row for updating registration, opening the privacy
        /// policy, and cancelling.
        /// </summary>
        internal static void ShowUpdateConsentAndPrivacyDialog()
        {
            Trace.LogEnter("FunctionalityHandlers", "ShowUpdateConsentAndPrivacyDialog");
            using (var taskDialog = new FrmTaskDialog())
            {
                taskDialog.Title = WLStrings.TEXT_UPDATE_CONSENT_AND_PRIVACY;
                taskDialog.Icon = SystemIcons.Information;

                // btnIdx is incremented after each button, so indexes stay contiguous. With the
                // registration button the buttons are 0, 1 and 2; without it they are 0 and 1.
                int btnIdx = 0;

                // The registration update is offered only to users who log on with a serial number
                // and password, because it reuses those stored credentials.
                if (UserSettController.QuickAccess.WL_LogonType == SpeechExecLicenseType.UseSerialNumberAndPassword.ToString())
                {
                    // This callback returns 1 when the licensing wizard closes with true, and 0
                    // when it is cancelled or has no result.
                    taskDialog.SetButtonOptions(btnIdx++, UICommonStrings.TEXT_UPDATE_REGISTRATION_INFORMATION, "", "", new Func<int>(() => {
                        var productType = UserSettController.I.CurrentProductType;
                        var productName = ExistingVersionsOfProducts.I.GetProductNameForSE11ProductType(productType);
                        // Item1 of the tuple is used as the login e-mail and Item2 as the
                        // password.
                        var loginCredentials = GetLicenseLoginCredentials();

                        var updateRegistrationVM = new UpdateRegistrationVM(new UpdateRegistrationStartupData
                        {
                            ProductName = productName,
                            LoginEmail = loginCredentials.Item1,
                            LoginPassword = loginCredentials.Item2,
                            ProxySettings = UserSettController.QuickAccess.WL_Proxy_Settings
                        });

                        var dialogResult = ObjectFactory.GetInstance<IDialogDisplayer>(false).ShowDialog<LicensingWizardWindow>(updateRegistrationVM);
                        if (dialogResult.HasValue && dialogResult.Value)
                        {
                            return 1;
                        }
                        return 0;
                    }), true);

                }
                // Opens the privacy policy address in an external process and always returns 1.
                taskDialog.SetButtonOptions(btnIdx++, WLStrings.TEXT_PRIVACY_POLICY, "", "", new Func<int>(() => {
                    var processHelper = new ProcessHelper();
                    processHelper.Start("https://www.dictation.example/nav/privacy-policy/");
                    return 1;
                }), true);
                // The Cancel button returns DialogResult.Cancel cast to int and has no callback.
                taskDialog.SetButtonOptions(btnIdx++, WLStrings.TEXT_CANCEL, "", (int)DialogResult.Cancel, null);

                taskDialog.IsCancelable = true;
                taskDialog.Message = "";
                taskDialog.ShowDialog(FormManager.I.TopMostForm);
            }
        }

        /// <summary>
        /// Builds a parameter dictionary from the saved user demographics and the product's license
        /// data, then fills the given body template and sends it by mail to a fixed address.
        /// </summary>
        private static void SendMailAboutPrivacyAndConsentChange(ProductInfo product, string subject, string bodyTemplate)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(SendMailAboutPrivacyAndConsentChange));
            var productInfo = new UserDemographicsHelper().ReadUserDemographicsFile();
            // Reads one registration field and turns it into display text. Any value that ends up
            // null or empty becomes the "not specified" placeholder text.
            Func<string, string> getRegInfoValueOrDefault = (fieldName) =>
            {
                var regInfoValue = productInfo.RegInfo.GetValueIfExist(fieldName);
                if (fieldName == "IndustryCode")
                {
                    // The stored industry code is replaced by its display value. If no entry
                    // matches, the raw stored code is kept.
                    var regInfoDictValue = UserDemographicsConstants.Industries.SingleOrDefault(x => (string)x.Value == regInfoValue);
                    if (regInfoDictValue != null)
                    {
                        regInfoValue = regInfoDictValue.DisplayValue;
                    }
                }
                else if (fieldName == "StateProvince")
                {
                    try
                    {
                        // Keeps the text after the first underscore, so "AB_Name" becomes "Name".
                        // Without an underscore, IndexOf gives -1 and the whole value stays. A
                        // null value throws, the exception is logged, and null then turns into the
                        // placeholder.
                        regInfoValue = regInfoValue.Substring(regInfoValue.IndexOf('_') + 1);
                    }
                    catch (System.Exception exception)
                    {
                        Trace.LogError(exception);
                    }
                }
                if (string.IsNullOrEmpty(regInfoValue))
                {
                    return WLStrings.TEXT_EMAIL_PLACEHOLDER_NOT_SPECIFIED;
                }

                return regInfoValue;
            };

            var parameters = new Dictionary<string, string>()
            {
                {"Email", getRegInfoValueOrDefault("Email")},
                {"FirstName", getRegInfoValueOrDefault("FirstName")},
                {"LastName", getRegInfoValueOrDefault("LastName")},
                {"Company", getRegInfoValueOrDefault("Company")},
                {"IndustryCode", getRegInfoValueOrDefault("IndustryCode")},
                {"PhoneNr", getRegInfoValueOrDefault("PhoneNr")},
                {"Address", getRegInfoValueOrDefault("Address")},
                {"City", getRegInfoValueOrDefault("City")},
                {"ZipCode", getRegInfoValueOrDefault("ZipCode")},
                {"StateProvince", getRegInfoValueOrDefault("StateProvince")},
                {"PlaceOfPurchase", getRegInfoValueOrDefault("PlaceOfPurchase")},
                {"LicenseID", GetFulfillmentIDWithFallbackValue(product) },
                {"ProductKey", product.ProductKey.Key},
                {"Operation", productInfo.AcceptAdvertisements ? WLStrings.TEXT_GIVE : WLStrings.TEXT_WITHDRAW},
            };

            var mailManager = new MailManager();
            mailManager.SendMailWithTemplate("info@company.example", subject, bodyTemplate, parameters);
        }

        /// <summary>
        /// Returns the product's fulfillment id. For a null product or an id that is null, empty or
        /// only whitespace, it returns the placeholder and logs the fallback.
        /// </summary>
        private static string GetFulfillmentIDWithFallbackValue(ProductInfo productInfo)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(GetFulfillmentIDWithFallbackValue));
            if (productInfo == null || String.IsNullOrWhiteSpace(productInfo.FulfillmentID))
            {
                var result = WLStrings.TEXT_EMAIL_PLACEHOLDER_NOT_SPECIFIED;
                Trace.Log("FulfilmentID fallback occured, returning: " + result);
                return result;
            }

            return productInfo.FulfillmentID;
        }

		/// <summary>
		/// Collects plugin test results and lists them in a modal summary form owned by the main
		/// form.
		/// </summary>
		internal static void showSystemInfoDialog()
		{
			Trace.LogEnter("FunctionalityHandlers", "showSystemInfoDialog");
			ArrayList al = new ArrayList();
			// Without a delivery controller the list stays empty, and the summary opens with no
			// entries.
			if (DeliveryController.I != null)
			{
				DeliveryController.I.TestPlugins(al);
			}
			using (FrmSummary frm = new FrmSummary())
			{
				// Entries that are null or have an empty name are skipped.
				foreach (LogItem li in al)
				{
					if (li != null && !string.IsNullOrEmpty(li.ItemName))
					{
						// Both names are trimmed and lowered before comparison, so differences in
						// case or surrounding spaces still match the Simple MAPI entry.
						if (li.ItemName.Trim().ToLower() == Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.DELIVERY_SIMPLE_MAPI.Trim().ToLower() && RoleInfo.IsTranscriptionist)
						{
							// Not needed on Transcriptionist, as the Mapi is not used.
							continue;
						}
						frm.AddLogItem(li);
					}
				}
				frm.Text = WLStrings.FORM_TITLE_SYSTEM_INFO;
				frm.ShowDialog(WorklistMainClass.I.MainForm);
			}
		}

		internal static void ShowEULA()
		{
            Trace.LogEnter("FunctionalityHandlers", "ShowEULA");
            // Shows the EULA window owned by the top-most form's handle and titled with the
            // role-specific application title.
            var eulaController = new EulaController(WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC);
            eulaController.ShowEULAWindow(FormManager.I.TopMostForm.Handle, true);
        }


		/// <summary>
		/// Opens DPM settings on the page given by the enum's default value (the member whose value
		/// is zero). Since both overloads log entry, each call through here writes two entry lines.
		/// </summary>
		private static void showDPMSettDlg(bool bShowWizard)
		{
			Trace.LogEnter("FunctionalityHandlers", "showDPMSettDlg", "{0}", bShowWizard);
            showDPMSettDlg(bShowWizard, default(DPMAdvancedSettingsPage));
		}

        /// <summary>
        /// Shows the DPM settings dialog with a wait cursor on the main form. Errors are shown to
        /// the user and not passed on.
        /// </summary>
        private static void showDPMSettDlg(bool bShowWizard, DPMAdvancedSettingsPage advSettPage)
        {
            Trace.LogEnter("FunctionalityHandlers", "showDPMSettDlg", "{0}", bShowWizard);
            try
            {
                WLMainForm.Cursor = Cursors.WaitCursor;
                DPMController.I.showSettingsDialog(bShowWizard, advSettPage);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
            finally
            {
                // Forces a garbage collection after the dialog closes, even when it failed, and
                // then puts the cursor back.
                WorklistMainClass.forceGC(true);
                WLMainForm.Cursor = Cursors.Default;
            }
        }


		internal static void showDPMAdvSettingsDownloadSettingsPage()
		{
			Trace.LogEnter("FunctionalityHandlers", "showDPMAdvSettingsDownloadSettingsPage");
			// Opens the advanced settings directly on the dictate download page, without the
			// wizard.
			showDPMSettDlg(false, DPMAdvancedSettingsPage.DictateDownloadSettingsPage);
		}

		internal static void showDPMAdvSettings()
		{
			Trace.LogEnter("FunctionalityHandlers", "showDPMAdvSettings");
			// Advanced settings without the wizard, on the default page.
			showDPMSettDlg(false);
		}


		internal static void showDPMWizard()
		{
			Trace.LogEnter("FunctionalityHandlers", "showDPMWizard");
			// Same dialog, but opened in wizard mode.
			showDPMSettDlg(true);
		}

		internal static void performDPMManualDownload()
		{
			Trace.LogEnter("FunctionalityHandlers", "performDPMManualDownload");
			// Manual download calls performDPMDownload with true.
			performDPMDownload(true);
		}

		internal static void performDPMAutoDownload()
		{
			Trace.LogEnter("FunctionalityHandlers", "performDPMAutoDownload");
			// Automatic download calls the same method with false.
			performDPMDownload(false);
		}


	}
}
