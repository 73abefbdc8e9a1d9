/*
 * Warning window that binds its view model and opens a fixed external web page through
 * ProcessHelper when its hyperlink is clicked; the handler uses its own address rather than any
 * target set on the link.
 */
using System.Windows;
using System.Windows.Controls;

using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndWarningNoRemainingActivations : WndBase
    {
        public WndWarningNoRemainingActivations(WarningNoRemainingActivationsVM vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
        void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Trace.LogEnter("WndWarningNoRemainingActivations", "Hyperlink_Click");
            var processHelper = new ProcessHelper();
            processHelper.Start("https://www.vendor.example/support/where-to-buy/");
        }
    }
}
