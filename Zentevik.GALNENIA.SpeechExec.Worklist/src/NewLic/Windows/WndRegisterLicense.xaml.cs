/*
 * Registration dialog code-behind: it binds the supplied view model and, unlike its sibling help
 * windows, leaves HelpId at whatever value the base class supplies.
 */
using System.Windows;
using System.Windows.Controls;

using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndRegisterLicense : WndBaseWithHelp
    {
        public WndRegisterLicense(RegisterLicenseVM vm)
        {
            Trace.LogEnter("WndRegisterLicense", "WndRegisterLicense");
            InitializeComponent();
            DataContext = vm;
        }
    }
}
