namespace Zentevik.GALNENIA.SpeechExec.Common.Interfaces
{
    /// <summary>
    /// A caller that a long-running operation tells when it begins and ends (a progress window).
    /// </summary>
    public interface IBeginEndCallback
    {
        void Begin();

        void End();
    }
}
