using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Localization
{
    /// <summary>
    /// Localized texts of simple values for the grid: yes/no for bools, and the yes (1) / no (0)
    /// value list a bool column is filtered by.
    /// </summary>
    public static class EnumHelper
    {
        public static string getYesLocalized()
        {
            return UICommonStrings.TEXT_YES;
        }

        public static string getNoLocalized()
        {
            return UICommonStrings.TEXT_NO;
        }

        public static EnumValueCollection YesNoEnumValues
        {
            get
            {
                EnumValueCollection values = new EnumValueCollection();
                values.Add(new EnumValue(1, getYesLocalized()));
                values.Add(new EnumValue(0, getNoLocalized()));
                return values;
            }
        }
    }
}
