using System.Windows;
using System.Windows.Controls;
using SpExec.Core.UI.Wpf.Windows;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Windows.CreateAccountWizard
{
    /// <summary>
    /// The create-account wizard's window (WPF) over a <see cref="CreateAccountVM"/> (its
    /// DataContext): the user gives the e-mail address and password of the new cloud account;
    /// Create has the model make the account, Cancel closes without one.
    /// </summary>
    public class CreateAccountWindow : WndBase
    {
        /// <summary>
        /// The PasswordBox keeps its text in Password, not in a bindable property, so Create reads
        /// both fields straight from the controls instead of through bindings.
        /// </summary>
        private readonly TextBox _txtEmail = new TextBox { Margin = new Thickness(0, 2, 0, 8) };
        private readonly PasswordBox _txtPassword = new PasswordBox { Margin = new Thickness(0, 2, 0, 8) };

        public CreateAccountWindow()
        {
            Title = WLStrings.TITLE_CREATE_SPEECHLIVE_ACCOUNT;
            Width = 400;
            // The width stays fixed at 400 and only the height follows the content, so longer
            // translated labels wrap instead of widening the window.
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // IsDefault lets Enter press Create, and IsCancel lets Escape press Cancel.
            Button btnCreate = new Button { Content = WLStrings.TEXT_CREATE_SPEECHLIVE_ACCOUNT, IsDefault = true, MinWidth = 90, Margin = new Thickness(0, 0, 8, 0) };
            Button btnCancel = new Button { Content = WLStrings.TEXT_CANCEL, IsCancel = true, MinWidth = 90 };
            btnCreate.Click += (s, e) =>
            {
                // Without a CreateAccountVM as DataContext, Create does nothing. If CreateAccount
                // returns false, the window stays open so the input can be corrected.
                CreateAccountVM vm = DataContext as CreateAccountVM;
                if (vm != null && vm.CreateAccount(_txtEmail.Text, _txtPassword.Password))
                {
                    // Closing goes through the model's Close; when nothing is attached to it, the
                    // window stays open after a successful create.
                    vm.Close?.Invoke();
                }
            };
            btnCancel.Click += (s, e) => Close();

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(btnCreate);
            buttons.Children.Add(btnCancel);
            StackPanel page = new StackPanel { Margin = new Thickness(12) };
            page.Children.Add(new TextBlock { Text = WLStrings.TEXT_SPEECHLIVE_ACCOUNT_EMAIL });
            page.Children.Add(_txtEmail);
            page.Children.Add(new TextBlock { Text = WLStrings.TEXT_SPEECHLIVE_ACCOUNT_PASSWORD });
            page.Children.Add(_txtPassword);
            page.Children.Add(buttons);
            Content = page;

            // The e-mail address of the registration data is offered.
            DataContextChanged += (s, e) =>
            {
                CreateAccountVM vm = DataContext as CreateAccountVM;
                string email;
                // The handler runs on every DataContext change and overwrites whatever is typed.
                // Without registration data or its e-mail field, the text box is left as it is.
                if (vm != null && vm.RegInfo != null && vm.RegInfo.TryGetValue(Worklist.NewLic.Constants.UserDemographicsConstants.RegInfoEmailField, out email))
                {
                    _txtEmail.Text = email;
                }
            };
        }
    }
}
