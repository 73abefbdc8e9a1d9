/*
 * Response code input window, derived from WndBase without help support; it only binds the
 * supplied view model, so the code-behind holds no input handling of its own.
 */
using System.Windows;
using System.Windows.Controls;

using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndResponseCodeInput : WndBase
    {
        public WndResponseCodeInput(ResponseCodeInputVM vm)
        {
            Trace.LogEnter("WndResponseCodeInput", "WndResponseCodeInput");
            InitializeComponent();
            DataContext = vm;
        }
    }
}
