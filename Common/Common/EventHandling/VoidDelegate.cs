namespace Zentevik.GALNENIA.SpeechExec.Common.EventHandling
{
    /// <summary>A handler without arguments or result.</summary>
    public delegate void VoidDelegate();
}
