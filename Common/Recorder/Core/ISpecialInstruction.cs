namespace Zentevik.GALNENIA.SpeechExec.Recorder.Core
{
    /// <summary>
    /// The special instruction recorded with a dictation (its own audio file).
    /// </summary>
    public interface ISpecialInstruction
    {
        string FileName { get; }

        bool FileModified { get; }

        void Save();
    }
}
