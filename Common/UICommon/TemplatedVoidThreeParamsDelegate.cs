namespace Zentevik.GALNENIA.SpeechExec.UICommon
{
    /// <summary>A method with three parameters and no result, e.g. for Control.Invoke.</summary>
    public delegate void TemplatedVoidThreeParamsDelegate<T1, T2, T3>(T1 p1, T2 p2, T3 p3);
}
