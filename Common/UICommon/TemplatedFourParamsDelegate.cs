namespace Zentevik.GALNENIA.SpeechExec.UICommon
{
    /// <summary>A method with four parameters and a result, e.g. for Control.Invoke.</summary>
    public delegate TResult TemplatedFourParamsDelegate<TResult, T1, T2, T3, T4>(T1 p1, T2 p2, T3 p3, T4 p4);
}
