using System;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
    public class BoolSettingItem : SettingItemBase
    {
        public BoolSettingItem(SettingID id, int role, string value, bool locked) : base(id, role, value, locked)
        {
        }

        /// <summary>
        /// "true" (any case) or "1"; anything else, also an empty value, is false.
        /// </summary>
        public bool BoolValue
        {
            get { return Value == "1" || String.Equals(Value, Boolean.TrueString, StringComparison.OrdinalIgnoreCase); }
            set { Value = value ? Boolean.TrueString : Boolean.FalseString; }
        }
    }
}
