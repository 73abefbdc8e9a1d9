/*
 * Product info window that binds the given view model and uses help id 131, the same help id the
 * license info window sets.
 */
using System.Windows;

using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndProductInfo : WndBaseWithHelp
    {
        public WndProductInfo(ProductInfoVM productInfoVM)
        {
            Trace.LogEnter("WndProductInfo", "WndProductInfo");
            InitializeComponent();
            DataContext = productInfoVM;
            HelpId = 131;
        }
    }
}
