namespace Zentevik.GALNENIA.SpeechExec.Common.Interfaces
{
    /// <summary>
    /// A window that shows the progress of a long operation and lets the user abort it.
    /// </summary>
    public interface IProgressCallback
    {
        void Begin();

        void Begin(int minimum, int maximum);

        void End();

        void SetRange(int minimum, int maximum);

        void StepTo(int val);

        void Increment(int val);

        void SetProgressLabel(string progressLabel);

        /// <summary>The user asked to abort.</summary>
        bool IsAborting { get; }
    }
}
