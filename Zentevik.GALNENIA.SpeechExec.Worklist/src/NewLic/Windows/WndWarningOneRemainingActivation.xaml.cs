/*
 * Warning window whose code-behind only binds the supplied view model; it has no handlers, no
 * tracing and no help id of its own.
 */
using System.Windows;
using System.Windows.Controls;

using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndWarningOneRemainingActivation : WndBase
    {
        public WndWarningOneRemainingActivation(WarningOneRemainingActivationVM vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
