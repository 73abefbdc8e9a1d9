using System;
using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Windows.CreateAccountWizard
{
    /// <summary>
    /// The create-account wizard's window (WPF). Its pages belong to the cloud account job and
    /// are not written yet: until then it cannot be shown, and no account is made.
    /// </summary>
    public class CreateAccountWindow : WndBase
    {
        public CreateAccountWindow()
        {
            throw new NotImplementedException("Create account wizard pages (cloud account job).");
        }
    }
}
