/*
 * Binds the given view model to the offline website license info window; derived from WndBase, so
 * unlike the help windows it sets no help id.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndOfflineWebsiteLicenseInfo : WndBase
    {
        public WndOfflineWebsiteLicenseInfo(OfflineWebsiteLicenseInfoVM vm)
        {
            Trace.LogEnter("WndOfflineWebsiteLicenseInfo", "WndOfflineWebsiteLicenseInfo");
            InitializeComponent();
            DataContext = vm;
        }
    }
}
