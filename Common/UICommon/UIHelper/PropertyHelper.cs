using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
    /// <summary>Messages about entered property values, and the clipboard format of property rows.</summary>
    public static class PropertyHelper
    {
        /// <summary>Separates rows copied to the clipboard.</summary>
        public const string CLIPBOARD_ROW_DELIMITER = "\r\n";

        /// <summary>Separates the fields of a row copied to the clipboard.</summary>
        public const string CLIPBOARD_FIELD_DELIMITER = "\t";

        /// <summary>Tells the user that required properties have no value.</summary>
        public static void showMissingRequiredPropertiesDialog(IWin32Window owner)
        {
            MessageBox.Show(owner, UICommonStrings.MESSAGE_MISSING_REQUIRED_PROPERTIES, UICommonStrings.MESSAGE_TITLE_PROPERTIES, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>Tells the user that directory properties name no usable directory.</summary>
        public static void showProblematicDirectoryAndFilePropertiesDialog(IWin32Window owner)
        {
            MessageBox.Show(owner, UICommonStrings.MESSAGE_PROBLEMATIC_DIRECTORY_PROPERTIES, UICommonStrings.MESSAGE_TITLE_PROPERTIES, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
