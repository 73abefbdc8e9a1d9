using System;
using System.Drawing;

namespace Zentevik.GALNENIA.SpeechExec.Internal
{
    public static class DpiHelper
    {
        /// <summary>
        /// The screen's DPI against the 96 DPI that layouts are drawn for. With
        /// <paramref name="onlyAboveOne"/>, a factor below 1 counts as 1.
        /// </summary>
        public static float GetScaleFactor(bool onlyAboveOne)
        {
            float factor = 1f;
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    factor = g.DpiX / 96f;
                }
            }
            catch { }
            return onlyAboveOne && factor < 1f ? 1f : factor;
        }
    }

    public static class OSFriendlyNameHelper
    {
        public static string FriendlyName => Environment.OSVersion.VersionString;
    }
}
