namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// A choice of the finish dialog: its button text and the finish option it stands for.
    /// </summary>
    internal class FinishOption
    {
        internal string Title;
        internal int OptionId;
    }
}
