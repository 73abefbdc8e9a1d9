namespace Zentevik.GALNENIA.SpeechExec.Common.EventHandling
{
    /// <summary>A handler without arguments that returns a result.</summary>
    public delegate TResult TemplatedEmptyDelegate<TResult>();
}
