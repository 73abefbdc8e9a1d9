namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// One value of an enum or multi-enum dictation property: the stored number and its text.
    /// </summary>
    public interface IEnumDescription
    {
        int Value { get; }

        string Identifier { get; }
    }
}
