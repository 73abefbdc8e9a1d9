/*
 * Exposes five bitmaps from the Resources resource set. Each property reads its image anew through
 * the one ResourceManager, passing Culture, so a change of Culture shows in the next read. The
 * cast gives null when the name is missing.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Properties
{
    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    public static class Resources
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(Resources));

        /// <summary>
        /// While null, GetObject falls back to the thread's CurrentUICulture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static Bitmap SelectAllForDownload => (Bitmap)ResourceManager.GetObject("SelectAllForDownload", Culture);

        public static Bitmap DeselectAllForDownload => (Bitmap)ResourceManager.GetObject("DeselectAllForDownload", Culture);

        public static Bitmap CloudWarning_32x32 => (Bitmap)ResourceManager.GetObject("CloudWarning_32x32", Culture);

        public static Bitmap AdminLocked => (Bitmap)ResourceManager.GetObject("AdminLocked", Culture);

        public static Bitmap UserLocked => (Bitmap)ResourceManager.GetObject("UserLocked", Culture);
    }
}
