/*
 * Carries the outcome of one rule check in ValidateValue: whether it passed, and the message shown
 * when it did not.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    public class ValidationResult
    {
        public ValidationResult(bool isValid, string errorMessage)
        {
            IsValid = isValid;
            ErrorMessage = errorMessage;
        }

        public bool IsValid { get; private set; }
        public string ErrorMessage { get; private set; }
    }
}
