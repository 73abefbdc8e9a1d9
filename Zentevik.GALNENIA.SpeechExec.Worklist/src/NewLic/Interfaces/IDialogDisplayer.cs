using System.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces
{
    /// <summary>
    /// Shows a window of the given type modally with the view model as its data context.
    /// </summary>
    internal interface IDialogDisplayer
    {
        bool? ShowDialog<TWindow>(object viewModel) where TWindow : Window, new();
    }
}
