using System.Globalization;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
    public class IntSettingItem : SettingItemBase
    {
        public IntSettingItem(SettingID id, int role, string value, bool locked) : base(id, role, value, locked)
        {
        }

        /// <summary>
        /// The value as a number; a value that is no number reads as 0.
        /// </summary>
        public int IntValue
        {
            get
            {
                int result;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }
    }
}
