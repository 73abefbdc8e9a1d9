/*
 * Shows license details: the constructor fills the given view model from stored licensing settings
 * and user settings, then binds it, and each button handler forwards its click to that view model.
 * The handlers reach the view model through DataContext, so they assume it still holds a
 * LicInfoWindowVM.
 */
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using System.Windows;
using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndLicenseInfo : WndBaseWithHelp
    {
        public WndLicenseInfo(LicInfoWindowVM licInfoWndVM)
        {
            Trace.LogEnter("WndLicenseInfo", "WndLicenseInfo");
            InitializeComponent();
            Initialize(licInfoWndVM);
        }
        private void Initialize(LicInfoWindowVM licInfoWndVM)
        {
            Trace.LogEnter("WndLicenseInfo", "Initialize");
            HelpId = 131;
            // Every field is copied in before AttachProductInfo runs and before the view model
            // becomes the data context, so the first binding pass sees filled values.
            licInfoWndVM.LicensingMode = Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.LicensingSettings.StoredLicensingMode;
            licInfoWndVM.ProductKey = UserSettController.QuickAccess.WL_ProductKey;
            licInfoWndVM.SelectedProductType = UserSettController.I.CurrentProductType;
            licInfoWndVM.IsTurnOffAutoLoginEnabled = UserSettController.QuickAccess.WL_AutoLogon;
            licInfoWndVM.AttachProductInfo();
            DataContext = licInfoWndVM;
        }

        private LicInfoWindowVM VM => (LicInfoWindowVM)DataContext;

        private void ModifyProductKey_Click(object sender, RoutedEventArgs e) => VM.ModifyProductKeyClicked();

        private void ChangePassword_Click(object sender, RoutedEventArgs e) => VM.ChangePasswordClicked();

        private void ChangeLicensingMode_Click(object sender, RoutedEventArgs e) => VM.ChangeLicensingModeClicked();

        private void TurnOffAutoLogin_Click(object sender, RoutedEventArgs e)
        {
            // Once auto logon is off there is nothing left to turn off.
            if (VM.TurnOffAutoLoginClicked())
            {
                // Only a true result from the view model disables the option; a false result
                // leaves it enabled for another try.
                VM.IsTurnOffAutoLoginEnabled = false;
            }
        }
    }
}
