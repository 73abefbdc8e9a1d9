using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SpExec.Core.UI.Wpf.Windows;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.Configuration.Windows
{
    /// <summary>
    /// The WebDrive settings window over the account and folders page: the cloud switch, the
    /// account with its change button, the folders, the refresh interval, OK and Cancel.
    /// </summary>
    public class WndWebDriveConfiguration : WndBaseWithHelp, IWebDriveConfigurationWindow
    {
        public WndWebDriveConfiguration(AccountAndFoldersConfigurationVM page)
        {
            Trace.LogEnter("WndWebDriveConfiguration", "WndWebDriveConfiguration");
            HelpId = Enums.WebDriveHelpIDs.WebDriveSettings;
            DataContext = page;
            page.Owner = this;
            Width = 480;
            SizeToContent = SizeToContent.Height;
            var panel = new StackPanel { Margin = new Thickness(10) };
            var useWebDrive = new CheckBox { Content = "SpeechLive" };
            useWebDrive.SetBinding(CheckBox.IsCheckedProperty, new Binding("UseWebDrive"));
            panel.Children.Add(useWebDrive);
            var account = new TextBlock();
            account.SetBinding(TextBlock.TextProperty, new Binding("CurrentUserEmail"));
            panel.Children.Add(account);
            panel.Children.Add(new Button { Content = "...", Command = page.ChangeAccountCommand, CommandParameter = this, HorizontalAlignment = HorizontalAlignment.Left });
            var folders = new ListBox { DisplayMemberPath = "FriendlyName", Height = 150 };
            folders.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("FolderList"));
            panel.Children.Add(folders);
            var pending = new ComboBox { DisplayMemberPath = "FriendlyName", IsSynchronizedWithCurrentItem = true, Visibility = page.IsTranscribe ? Visibility.Visible : Visibility.Collapsed };
            pending.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("PendingFolderList"));
            panel.Children.Add(pending);
            var interval = new TextBox();
            interval.SetBinding(TextBox.TextProperty, new Binding("AutoRefreshIntervalSeconds"));
            panel.Children.Add(interval);
            var archive = new CheckBox { Content = page.AutoRefreshArchiveFolderText };
            archive.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsAutoRefreshArchiveFolderEnabled"));
            panel.Children.Add(archive);
            // The page's errors and warnings; OK keeps the window open while the page has errors.
            var messages = new TextBlock { TextWrapping = TextWrapping.Wrap };
            EventHandler<DataErrorsChangedEventArgs> showMessages = (s, e) => messages.Text = string.Join("\n", page.Errors.Values.Concat(page.Warnings.Values));
            page.ErrorsChanged += showMessages;
            showMessages(page, null);
            panel.Children.Add(messages);
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) =>
            {
                if (!page.HasErrors)
                {
                    DialogResult = true;
                }
            };
            panel.Children.Add(ok);
            panel.Children.Add(new Button { Content = "Cancel", IsCancel = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right });
            Content = panel;
        }

        public void ShowWarning(string message)
        {
            MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
