/*
 * Supplies the Worklist's images. Each property fetches the object of the same name from the
 * embedded WLResources resources through one lazily created ResourceManager and casts it to
 * Bitmap.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources
{
    /// <summary>
    /// The Worklist's images (WLResources.resx).
    /// </summary>
    internal class WLResources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The manager is created on first use and then reused. Its base name must equal the
        /// embedded resource's full name.
        /// </summary>
        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources", typeof(WLResources).Assembly));

        /// <summary>
        /// Culture is null by default, so lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetObject returns null for an absent name, and the cast lets null through, so a missing
        /// image reaches callers as null. An entry of another type throws InvalidCastException.
        /// </summary>
        internal static Bitmap Copy => (Bitmap)ResourceManager.GetObject("Copy", Culture);
        internal static Bitmap FilterAddCriteriaButton => (Bitmap)ResourceManager.GetObject("FilterAddCriteriaButton", Culture);
        internal static Bitmap FilterClearButton => (Bitmap)ResourceManager.GetObject("FilterClearButton", Culture);
        internal static Bitmap FilterSaveButton => (Bitmap)ResourceManager.GetObject("FilterSaveButton", Culture);
        internal static Bitmap LocalDictations => (Bitmap)ResourceManager.GetObject("LocalDictations", Culture);
        internal static Bitmap Locked => (Bitmap)ResourceManager.GetObject("Locked", Culture);
        internal static Bitmap WebDriveDictations => (Bitmap)ResourceManager.GetObject("WebDriveDictations", Culture);
        /// <summary>
        /// Each property passes its own name as the lookup key. Renaming a property therefore needs
        /// the same change in its lookup string and in the resource file.
        /// </summary>
        internal static Bitmap mnu_edit_dict_properties_s => (Bitmap)ResourceManager.GetObject("mnu_edit_dict_properties_s", Culture);
        internal static Bitmap mnu_file_open_dictation_l => (Bitmap)ResourceManager.GetObject("mnu_file_open_dictation_l", Culture);
        internal static Bitmap mnu_file_open_dictation_s => (Bitmap)ResourceManager.GetObject("mnu_file_open_dictation_s", Culture);
        internal static Bitmap mnu_view_filtered_view_on_s => (Bitmap)ResourceManager.GetObject("mnu_view_filtered_view_on_s", Culture);
        internal static Bitmap mnu_view_filtered_view_s => (Bitmap)ResourceManager.GetObject("mnu_view_filtered_view_s", Culture);
        internal static Bitmap mnu_view_refresh_actual_folder_s => (Bitmap)ResourceManager.GetObject("mnu_view_refresh_actual_folder_s", Culture);
    }
}
