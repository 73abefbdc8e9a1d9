using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
    /// <summary>One choice of an enum-like list: its value (<see cref="Value"/>, an id, or the text
    /// itself for a choice among texts) and the text shown for it.</summary>
    public class EnumValue
    {
        public EnumValue(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public EnumValue(int value, string text) : this(new ExecId(value), text)
        {
        }

        public object Value { get; }

        public string Text { get; }

        public override string ToString() => Text;
    }
}
