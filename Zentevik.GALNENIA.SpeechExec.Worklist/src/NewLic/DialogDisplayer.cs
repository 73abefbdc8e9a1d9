using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic
{
    /// <summary>
    /// Shows the licensing windows modally over the program's top-most window.
    /// </summary>
    internal class DialogDisplayer : IDialogDisplayer
    {
        public bool? ShowDialog<TWindow>(object viewModel) where TWindow : System.Windows.Window, new()
        {
            Trace.LogEnter("DialogDisplayer", "ShowDialog", "{0}", typeof(TWindow).Name);
            TWindow window = new TWindow { DataContext = viewModel };
            return window.ShowDialog();
        }
    }
}
