namespace SpeechExecLogTool.Forms.ProgressForms
{
    /// <summary>
    /// What a long job running on a worker thread reports to its progress window.
    /// </summary>
    internal interface IProgressCallback
    {
        /// <summary>The job starts; its steps run from minimum to maximum.</summary>
        void Begin(int minimum, int maximum);

        /// <summary>Advances the progress by the given number of steps.</summary>
        void Increment(int val);

        /// <summary>True once the user asked to abort; the job should stop.</summary>
        bool IsAborting { get; }

        /// <summary>The job is over (done, aborted or failed).</summary>
        void End();
    }
}
