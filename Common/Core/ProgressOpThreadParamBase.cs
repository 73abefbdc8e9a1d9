using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Core
{
    /// <summary>
    /// What an operation on a worker thread reports to: its progress window, and who is told when
    /// it begins and ends.
    /// </summary>
    public class ProgressOpThreadParamBase
    {
        public IProgressCallback ProgressCallback { get; set; }

        public IBeginEndCallback BeginEndCallback { get; set; }

        /// <summary>The progress window: reports the progress and is told the begin and end.</summary>
        public object CallbackObject
        {
            get { return ProgressCallback; }
            set
            {
                ProgressCallback = value as IProgressCallback;
                BeginEndCallback = value as IBeginEndCallback;
            }
        }
    }
}
