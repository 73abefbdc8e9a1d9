using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.DictPropUI
{
    public delegate void DictPropDialogButtonPressedEventHandler(DictPropDialogButtonPressedEventArgs e);

    /// <summary>
    /// The dictation properties dialog is closing by a button; setting Cancel keeps it open.
    /// </summary>
    public class DictPropDialogButtonPressedEventArgs : CancelEventArgs
    {
        public DictPropDialogButtonPressedEventArgs(enDictPropDialogPressedButtonEnum pressedButton, IDictationProperty[] properties, bool allRequiredPropertiesFilledBeforeShow)
        {
            PressedButton = pressedButton;
            Properties = properties;
            AllRequiredPropertiesFilledBeforeShow = allRequiredPropertiesFilledBeforeShow;
        }

        public enDictPropDialogPressedButtonEnum PressedButton { get; }

        /// <summary>The edited properties of the dictations shown.</summary>
        public IDictationProperty[] Properties { get; }

        public bool AllRequiredPropertiesFilledBeforeShow { get; }
    }
}
