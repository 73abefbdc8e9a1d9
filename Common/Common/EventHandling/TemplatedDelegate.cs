namespace Zentevik.GALNENIA.SpeechExec.Common.EventHandling
{
    /// <summary>A handler that takes one argument and returns a result.</summary>
    public delegate TResult TemplatedDelegate<TResult, TArg>(TArg arg);
}
