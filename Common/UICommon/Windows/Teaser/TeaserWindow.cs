/*
 * Builds the teaser's buttons from its TeaserViewModel whenever the DataContext changes: an SR
 * teaser offers SR and BuyALicense, any other teaser Learning and WebDrive, and
 * DisplayDoNotShowAgain adds DoNotShowTeasersAgain. Each button runs the model's ChooseCommand
 * with its own choice as parameter.
 */
using System.Windows;
using System.Windows.Controls;
using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Windows.Teaser
{
    /// <summary>
    /// The teaser window: one button per choice its <see cref="TeaserViewModel"/> offers (the
    /// "do not show again" button only when the model says so).
    /// </summary>
    public class TeaserWindow : WndBase
    {
        private readonly StackPanel _panel = new StackPanel { Margin = new Thickness(12) };

        public TeaserWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
            Content = _panel;
            // A DataContext that is null or not a TeaserViewModel leaves the window empty.
            DataContextChanged += (s, e) => Build(e.NewValue as TeaserViewModel);
        }

        private void Build(TeaserViewModel vm)
        {
            // Clearing first keeps a previous model's buttons from staying when the DataContext
            // changes again.
            _panel.Children.Clear();
            if (vm == null) return;
            Title = vm.TeaserType.ToString();
            TeaserResult[] choices = vm.TeaserType == TeaserType.SR
                ? new[] { TeaserResult.SR, TeaserResult.BuyALicense }
                : new[] { TeaserResult.Learning, TeaserResult.WebDrive };
            foreach (TeaserResult choice in choices) AddButton(vm, choice);
            if (vm.DisplayDoNotShowAgain) AddButton(vm, TeaserResult.DoNotShowTeasersAgain);
        }

        private void AddButton(TeaserViewModel vm, TeaserResult choice)
        {
            // The button text is the enum name, e.g. BuyALicense.
            _panel.Children.Add(new Button { Content = choice.ToString(), Margin = new Thickness(0, 4, 0, 0), Command = vm.ChooseCommand, CommandParameter = choice });
        }
    }
}
