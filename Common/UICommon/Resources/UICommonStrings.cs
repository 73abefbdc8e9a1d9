using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Resources
{
    /// <summary>
    /// The localizable texts of UICommonStrings.resx.
    /// </summary>
    public static class UICommonStrings
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(UICommonStrings));

        public static CultureInfo Culture { get; set; }

        public static string TEXT_CANCEL => ResourceManager.GetString("TEXT_CANCEL", Culture);
    }
}
