/*
 * Fills the starting info with the same path as both current and original dictation, sets the
 * controller to simple-player mode, shows the player, then starts playback only when asked.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal sealed partial class FunctionalityHandlers
    {
        /// <summary>
        /// Opens the dictation in the simple player (listening only), starting playback when asked.
        /// </summary>
        internal static void openSimplePlayer(string sDictFileSpec, bool startPlayback)
        {
            Trace.LogEnter("FunctionalityHandlers", "openSimplePlayer", "{0}, {1}", sDictFileSpec, startPlayback);
            PlayRecStartingInfo prsi = new PlayRecStartingInfo();
            prsi.DictationFileSpec = sDictFileSpec;
            prsi.OriginalDictationFileSpec = sDictFileSpec;
            prsi.DictationProperty = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
            // The flag is set before playFileVisible is called, so that call already finds it on.
            PlayRecController.I.Dictation.SimplePlayer = true;
            PlayRecController.I.playFileVisible(prsi);
            if (startPlayback)
            {
                // prPlay runs only after playFileVisible has been given prsi.
                PlayRecController.I.prPlay();
            }
        }
    }
}
