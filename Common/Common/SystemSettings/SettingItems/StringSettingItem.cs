/*
 * A setting item whose text value is used as stored, with no conversion on top of the base class.
 */
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
    public class StringSettingItem : SettingItemBase
    {
        public StringSettingItem(SettingID id, int role, string value, bool locked) : base(id, role, value, locked)
        {
        }
    }
}
