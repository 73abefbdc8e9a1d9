using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
    /// <summary>One choice of an enum-like list: its id (<see cref="Value"/>) and the text shown for it.</summary>
    public class EnumValue
    {
        public EnumValue(ExecId value, string text)
        {
            Value = value;
            Text = text;
        }

        public EnumValue(int value, string text) : this(new ExecId(value), text)
        {
        }

        public ExecId Value { get; }

        public string Text { get; }

        public override string ToString() => Text;
    }
}
