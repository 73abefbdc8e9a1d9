/*
 * Dialog for changing the product key; it binds the supplied view model, which carries the logic
 * through bindings, and sets help id 129 for its help lookup.
 */
using System.Windows;
using System.Windows.Controls;

using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndProductKeyModifier : WndBaseWithHelp
    {
        public WndProductKeyModifier(ProductKeyModifierVM vm)
        {
            Trace.LogEnter("WndProductKeyModifier", "WndProductKeyModifier");
            InitializeComponent();
            DataContext = vm;
            HelpId = 129;
        }
    }
}
