/*
 * Pairs a ValidationKey with the argument that UserProperty.ValidateValue reads for it; the key is
 * fixed at construction, while ValidationValue can be replaced later.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    public class ValidationConstraint
    {
        #region Constructor
        public ValidationConstraint(ValidationKey validationKey, object validationValue)
        {
            ValidationKey = validationKey;
            ValidationValue = validationValue;
        }
        #endregion

        #region Properties
        public ValidationKey ValidationKey { get; private set; }
        public object ValidationValue { get; set; }
        #endregion
    }
}
