using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// A state that selected dictations may be set to, with the warning to show before; two
    /// options are equal when their states are.
    /// </summary>
    public class DictationStateOption
    {
        public DictationStateOption(enDictationState state) : this(state, null)
        {
        }

        public DictationStateOption(enDictationState state, string warningMessage)
        {
            State = state;
            WarningMessage = warningMessage;
        }

        public enDictationState State { get; }

        public string WarningMessage { get; set; }

        public bool HasWarning => !string.IsNullOrEmpty(WarningMessage);

        public string Name => State.ToString();

        public override bool Equals(object obj)
        {
            return obj is DictationStateOption other && other.State == State;
        }

        public override int GetHashCode()
        {
            return State.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
