using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Properties
{
    /// <summary>
    /// The resources of this edition of the program: its icon, about box image and default toolbar
    /// layout (AppSpecificResources.resx).
    /// </summary>
    internal class AppSpecificResources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Properties.AppSpecificResources", typeof(AppSpecificResources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static Icon AppIcon => (Icon)ResourceManager.GetObject("AppIcon", Culture);
        internal static Bitmap AboutBoxImage => (Bitmap)ResourceManager.GetObject("AboutBoxImage", Culture);
        internal static string DefaultToolbarXml => ResourceManager.GetString("DefaultToolbarXml", Culture);
    }
}
