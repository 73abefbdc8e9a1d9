using System;
using System.Media;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Common.API
{
    /// <summary>
    /// Window and sound functions of the system, done through the framework's windows and sound
    /// player.
    /// </summary>
    public static class APIHelper
    {
        public static void Beep()
        {
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Plays a wave file, waiting for its end unless ASYNC; without NODEFAULT a missing file
        /// plays the default sound.
        /// </summary>
        public static bool sndPlaySound(string fileName, sndPlaySoundFlags flags)
        {
            try
            {
                SoundPlayer player = new SoundPlayer(fileName);
                if ((flags & sndPlaySoundFlags.ASYNC) != 0)
                {
                    player.Play();
                }
                else
                {
                    player.PlaySync();
                }
                return true;
            }
            catch (Exception)
            {
                if ((flags & sndPlaySoundFlags.NODEFAULT) == 0)
                {
                    SystemSounds.Beep.Play();
                }
                return false;
            }
        }

        /// <summary>
        /// Shows the window (5 = show in its current size and place, 0 = hide).
        /// </summary>
        public static bool ShowWindow(IntPtr hWnd, int command)
        {
            Control window = Control.FromHandle(hWnd);
            if (window == null)
            {
                return false;
            }
            window.Visible = command != 0;
            return true;
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Form window = Control.FromHandle(hWnd) as Form;
            if (window == null)
            {
                return false;
            }
            window.Activate();
            return true;
        }

        /// <summary>
        /// Draws the user's attention to a window that is not active (by activating it, as
        /// <see cref="SetForegroundWindow"/>).
        /// </summary>
        public static bool FlashWindow(IntPtr hWnd)
        {
            return SetForegroundWindow(hWnd);
        }

        /// <summary>
        /// The low word of WM_NCACTIVATE's WParam: non-zero when the window becomes active.
        /// </summary>
        public static int getWM_NCACTIVATEWParamLoWord(Message m)
        {
            return (int)((long)m.WParam & 0xFFFF);
        }
    }
}
