/*
 * Exposes each named text, image and icon of the wizard's resource table as a static property.
 * Every getter asks one lazily created ResourceManager for its key in the culture held by Culture,
 * so setting Culture once switches all of them. While Culture is null, the manager uses the
 * current UI culture. Strings come back as stored, with no arguments filled in.
 */
namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the DevConfWizResources resources.
    /// </summary>
    public class DevConfWizResources
    {
        /// <summary>
        /// Created on the first read of ResourceManager and reused afterwards.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Null until set, and passed to every lookup below.
        /// </summary>
        private static CultureInfo resourceCulture;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must equal the embedded resource's name; if no matching table
                    // is found, lookups throw MissingManifestResourceException.
                    resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources.DevConfWizResources", typeof(DevConfWizResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Affects only the getters in this class; the direct ResourceManager calls in
        /// FootControlWizard pass no culture and ignore it.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            // Set it before reading any property; values already read keep the earlier culture's
            // text.
            set { resourceCulture = value; }
        }

        public static System.Drawing.Bitmap Blank
        {
            // GetObject returns null for a missing key, and the cast passes that null on; a
            // resource of another type makes the cast throw InvalidCastException.
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Blank", resourceCulture); }
        }

        public static System.Drawing.Icon ICON_FOOTCONTROL
        {
            // The same null and cast rules as Blank apply here.
            get { return (System.Drawing.Icon)ResourceManager.GetObject("ICON_FOOTCONTROL", resourceCulture); }
        }

        public static System.Drawing.Icon ICON_SPEECHMIKE
        {
            // The same null and cast rules as Blank apply here.
            get { return (System.Drawing.Icon)ResourceManager.GetObject("ICON_SPEECHMIKE", resourceCulture); }
        }

        public static string ENCRYPTED
        {
            // GetString returns null for a missing key and throws InvalidOperationException when
            // the stored resource is not a string; every string getter below follows these rules.
            get { return ResourceManager.GetString("ENCRYPTED", resourceCulture); }
        }

        public static string ERROR_OCCURED
        {
            // FootControlWizard uses this as the caption of its error message boxes.
            get { return ResourceManager.GetString("ERROR_OCCURED", resourceCulture); }
        }

        public static string ERR_BARCODE_CONFIG_NOT_FOUND_EXPECTED_PATH
        {
            get { return ResourceManager.GetString("ERR_BARCODE_CONFIG_NOT_FOUND_EXPECTED_PATH", resourceCulture); }
        }

        public static string ERR_MESSAGE_TEXT_BARCODE_CONFIG_NOT_FOUND
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TEXT_BARCODE_CONFIG_NOT_FOUND", resourceCulture); }
        }

        public static string ERR_MESSAGE_TEXT_NO_DEVICE
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TEXT_NO_DEVICE", resourceCulture); }
        }

        public static string ERR_MESSAGE_TEXT_NO_DEVICE_INFORMATION
        {
            // FootControlWizard.LoadWizard shows this when no foot control is found.
            get { return ResourceManager.GetString("ERR_MESSAGE_TEXT_NO_DEVICE_INFORMATION", resourceCulture); }
        }

        public static string ERR_MESSAGE_TEXT_NO_DEVICE_NO_RETRY
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TEXT_NO_DEVICE_NO_RETRY", resourceCulture); }
        }

        public static string ERR_MESSAGE_TEXT_NO_FOOTCONTROL_DEVICE
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TEXT_NO_FOOTCONTROL_DEVICE", resourceCulture); }
        }

        public static string ERR_MESSAGE_TEXT_TOO_MUCH_DEVICES
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TEXT_TOO_MUCH_DEVICES", resourceCulture); }
        }

        public static string ERR_MESSAGE_TEXT_TOO_MUCH_FOOTCONTROL_DEVICES
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TEXT_TOO_MUCH_FOOTCONTROL_DEVICES", resourceCulture); }
        }

        public static string ERR_MESSAGE_TITLE_BARCODE_CONFIG_NOT_FOUND
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TITLE_BARCODE_CONFIG_NOT_FOUND", resourceCulture); }
        }

        public static string ERR_MESSAGE_TITLE_NO_DEVICE
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TITLE_NO_DEVICE", resourceCulture); }
        }

        public static string ERR_MESSAGE_TITLE_TOO_MUCH_DEVICES
        {
            get { return ResourceManager.GetString("ERR_MESSAGE_TITLE_TOO_MUCH_DEVICES", resourceCulture); }
        }

        public static string MESSAGE_TEXT_INVALID_DEVICE_ID_FOOTCONTROL
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_INVALID_DEVICE_ID_FOOTCONTROL", resourceCulture); }
        }

        public static string MESSAGE_TEXT_INVALID_DEVICE_ID_SPEECHMIKE
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_INVALID_DEVICE_ID_SPEECHMIKE", resourceCulture); }
        }

        public static string MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL", resourceCulture); }
        }

        public static string MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL_WITH_REASON
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL_WITH_REASON", resourceCulture); }
        }

        public static string MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE", resourceCulture); }
        }

        public static string MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE_WITH_REASON
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE_WITH_REASON", resourceCulture); }
        }

        public static string MESSAGE_TEXT_TRANSFER_SUCCESSFUL_FOOTCONTROL
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_TRANSFER_SUCCESSFUL_FOOTCONTROL", resourceCulture); }
        }

        public static string MESSAGE_TEXT_TRANSFER_SUCCESSFUL_SPEECHMIKE
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_TRANSFER_SUCCESSFUL_SPEECHMIKE", resourceCulture); }
        }

        public static string MESSAGE_TEXT_WIRELESS_DEVICE_OOR
        {
            get { return ResourceManager.GetString("MESSAGE_TEXT_WIRELESS_DEVICE_OOR", resourceCulture); }
        }

        public static string NEXT_BUTTON_TEXT_FINISH
        {
            get { return ResourceManager.GetString("NEXT_BUTTON_TEXT_FINISH", resourceCulture); }
        }

        public static string NEXT_BUTTON_TEXT_NEXT
        {
            get { return ResourceManager.GetString("NEXT_BUTTON_TEXT_NEXT", resourceCulture); }
        }

        public static string TITLE_DEVICE_TRANSFER
        {
            get { return ResourceManager.GetString("TITLE_DEVICE_TRANSFER", resourceCulture); }
        }

        /// <summary>
        /// Each read looks the text up again in the current Culture; this class keeps no copy.
        /// </summary>
        public static string TITLE_FOOTCONTROL_WIZARD
        {
            get { return ResourceManager.GetString("TITLE_FOOTCONTROL_WIZARD", resourceCulture); }
        }

        public static string TITLE_SPEECHMIKE_PREMIUM_TRACKBALL
        {
            get { return ResourceManager.GetString("TITLE_SPEECHMIKE_PREMIUM_TRACKBALL", resourceCulture); }
        }

        public static string TITLE_SPEECHMIKE_WIZARD
        {
            get { return ResourceManager.GetString("TITLE_SPEECHMIKE_WIZARD", resourceCulture); }
        }

        public static string TOOLTIP_SPEECHMIKE_PREMIUM_SCROLL_WITH_FKEYS_FORMATTED
        {
            // Returned unformatted, so any placeholders are left for the caller to fill.
            get { return ResourceManager.GetString("TOOLTIP_SPEECHMIKE_PREMIUM_SCROLL_WITH_FKEYS_FORMATTED", resourceCulture); }
        }

        public static string TITLE_FOOTCONTROL_WELCOME
        {
            // The page titles and texts from here to the end are read by the FootControlWizard
            // constructor when it builds its pages.
            get { return ResourceManager.GetString("TITLE_FOOTCONTROL_WELCOME", resourceCulture); }
        }

        public static string TEXT_FOOTCONTROL_WELCOME
        {
            // Shown in the label of page 0, the welcome page.
            get { return ResourceManager.GetString("TEXT_FOOTCONTROL_WELCOME", resourceCulture); }
        }

        public static string TITLE_FOOTCONTROL_PEDAL_STYLE
        {
            // Title of page 1, the page that IsMandatorySelectionPage guards until a layout is
            // chosen.
            get { return ResourceManager.GetString("TITLE_FOOTCONTROL_PEDAL_STYLE", resourceCulture); }
        }

        public static string TEXT_FOOTCONTROL_HANDS_FREE_MODE
        {
            // Text of the hands-free check box on the layout page.
            get { return ResourceManager.GetString("TEXT_FOOTCONTROL_HANDS_FREE_MODE", resourceCulture); }
        }

        public static string TEXT_PEDAL_STYLE_kVariant1
        {
            // FootControlWizard also reaches the three layout texts by the key TEXT_PEDAL_STYLE_
            // plus the layout enum name, so these key names must follow those enum names.
            get { return ResourceManager.GetString("TEXT_PEDAL_STYLE_kVariant1", resourceCulture); }
        }

        public static string TEXT_PEDAL_STYLE_kVariant2
        {
            get { return ResourceManager.GetString("TEXT_PEDAL_STYLE_kVariant2", resourceCulture); }
        }

        public static string TEXT_PEDAL_STYLE_kVariant3
        {
            get { return ResourceManager.GetString("TEXT_PEDAL_STYLE_kVariant3", resourceCulture); }
        }

        public static string TITLE_FOOTCONTROL_COMPLETE
        {
            // Title of page 2, the last page; ShowNextPage keeps returning it once the end is
            // reached.
            get { return ResourceManager.GetString("TITLE_FOOTCONTROL_COMPLETE", resourceCulture); }
        }

        public static string TEXT_FOOTCONTROL_COMPLETE
        {
            // Label text of the complete page, which NewLabel shows in a fixed 460 by 200 area.
            get { return ResourceManager.GetString("TEXT_FOOTCONTROL_COMPLETE", resourceCulture); }
        }
    }
}
