using System.ComponentModel;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.ViewModel
{
    /// <summary>
    /// A view model whose numbered validation errors a control can show.
    /// </summary>
    public interface IViewModelErrors : INotifyPropertyChanged
    {
        bool HasError(int index);

        string GetError(int index);
    }
}
