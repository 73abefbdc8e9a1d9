namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    // PlayRecInfoBase class stores all structures which are used to get or set information about playback/playback.
    internal class PlayRecInfoBase
    {
        internal bool Recording;
        protected int m_iFilePosition;
        /// <summary>
        /// Defaults to true, so a caller that never records the state treats the worklist window as
        /// visible.
        /// </summary>
        internal bool WLWindowVisibleBeforeRecStart = true;

        public PlayRecInfoBase()
        {
        }
    }
}
