/*
 * Event arguments that pair a player/recorder dictation with the inherited Cancel flag, which
 * handlers can set.
 */
using Zentevik.GALNENIA.SpeechExec.Core.Logging;
using System.ComponentModel;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal class PlayRecCancelEventArgs : CancelEventArgs
    {
        private SpeechExecDictation m_dict;

        internal PlayRecCancelEventArgs(SpeechExecDictation playerRecorder, bool bCancel) : base(bCancel)
        {
            Trace.LogEnter("PlayRecCancelEventArgs", "PlayRecCancelEventArgs", "{0}", bCancel);
            m_dict = playerRecorder;
        }

        /// <summary>
        /// Read-only and fixed to the dictation passed to the constructor.
        /// </summary>
        internal SpeechExecDictation PlayerRecorder
        {
            get { return m_dict; }
        }
    }
}
