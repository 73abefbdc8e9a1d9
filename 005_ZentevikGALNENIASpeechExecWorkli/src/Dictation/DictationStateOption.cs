using System;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Dictation
{
    /// <summary>
    /// A state the user may give dictations, with the warning shown when it is chosen. Two options
    /// are equal when they name the same state.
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

        /// <summary>
        /// The state's name as the dictation list shows it.
        /// </summary>
        public string Name
        {
            get { return Enum.GetName(typeof(enDictationState), State); }
        }

        public override bool Equals(object obj)
        {
            DictationStateOption other = obj as DictationStateOption;
            return other != null && other.State == State;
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
