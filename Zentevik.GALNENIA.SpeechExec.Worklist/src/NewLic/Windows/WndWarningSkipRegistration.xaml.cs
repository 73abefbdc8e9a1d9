/*
 * Warning window for skipping registration whose code-behind only loads its markup and binds the
 * supplied view model, with no tracing or handlers.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndWarningSkipRegistration : WndBase
    {
        public WndWarningSkipRegistration(WarningSkipRegistrationVM vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
