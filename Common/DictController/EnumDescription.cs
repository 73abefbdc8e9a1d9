/*
 * A settable pair of an enum property's stored number and its text, as IEnumDescription exposes
 * them.
 */
namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    public class EnumDescription : IEnumDescription
    {
        public EnumDescription(int value, string identifier)
        {
            Value = value;
            Identifier = identifier;
        }

        public int Value { get; set; }

        public string Identifier { get; set; }
    }
}
