using System;
using System.Windows.Input;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Windows.Teaser
{
    /// <summary>What a teaser advertises.</summary>
    public enum TeaserType
    {
        SpeechLive,
        SR
    }

    /// <summary>The choice the user made in a teaser.</summary>
    public enum TeaserResult
    {
        None,
        Learning,
        WebDrive,
        SR,
        BuyALicense,
        DoNotShowTeasersAgain
    }

    /// <summary>
    /// The teaser's model: which offer it shows, whether it offers "do not show again", and the
    /// choice, handed to <see cref="Close"/> when a button is pressed.
    /// </summary>
    public class TeaserViewModel : ObservableObject
    {
        public TeaserViewModel(TeaserType teaserType, bool displayDoNotShowAgain)
        {
            TeaserType = teaserType;
            DisplayDoNotShowAgain = displayDoNotShowAgain;
            ChooseCommand = new RelayCommand<TeaserResult>(Choose);
        }

        public TeaserType TeaserType { get; }

        public bool DisplayDoNotShowAgain { get; }

        public TeaserResult TeaserResult { get; private set; }

        /// <summary>Called with the choice; the caller closes the window.</summary>
        public Action<TeaserResult> Close { get; set; }

        public ICommand ChooseCommand { get; }

        private void Choose(TeaserResult result)
        {
            TeaserResult = result;
            Close?.Invoke(result);
        }
    }
}
