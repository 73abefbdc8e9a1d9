/*
 * Code-behind for the license activation dialog: it binds the supplied view model as data context
 * and sets help id 130, the same id the startup activation window uses.
 */
using System.Windows;
using System.Windows.Controls;

using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndLicenseActivation : WndBaseWithHelp
    {
        public WndLicenseActivation(LicenseActivationVM vm)
        {
            Trace.LogEnter("WndLicenseActivation", "WndLicenseActivation");
            InitializeComponent();
            DataContext = vm;
            HelpId = 130;
        }
    }
}
