/*
 * Startup activation window that binds its view model, sets help id 130 and, once loaded, moves
 * keyboard focus to the first visible child of the stacki panel, moving it again when that child
 * is hidden.
 */
using System.Windows;
using System.Windows.Controls;

using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndStartupActivation : WndBaseWithHelp
    {
        public WndStartupActivation(StartupActivationVM vm)
        {
            Trace.LogEnter("WndStartupActivation", "WndStartupActivation");
            InitializeComponent();
            DataContext = vm;
            HelpId = 130;
            Loaded += WndStartupActivation_Loaded;
        }
        /// <summary>
        /// If no child is visible, focus is left unchanged and no handler is attached.
        /// </summary>
        void SetFocusToFirstVisibleChild()
        {
            foreach (UIElement child in stacki.Children)
            {
                if (child.Visibility == Visibility.Visible)
                {
                    child.IsVisibleChanged += FocusedChildVisibilityChanged;
                    child.Focus();
                    break;
                }
            }
        }
        void WndStartupActivation_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocusToFirstVisibleChild();
        }
        void FocusedChildVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to a non-visible state triggers a new search; the next visible child
            // in panel order then receives focus.
            if ((sender as UIElement).Visibility != Visibility.Visible)
            {
                SetFocusToFirstVisibleChild();
            }
        }
    }
}
