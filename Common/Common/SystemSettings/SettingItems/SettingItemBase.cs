using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
    /// <summary>
    /// The value of one setting for one role, as text. A locked item comes from the system
    /// default settings and cannot be changed by the user.
    /// </summary>
    public class SettingItemBase
    {
        public SettingItemBase(SettingID id, int role, string value, bool locked)
        {
            ID = id;
            Role = role;
            Value = value ?? "";
            Locked = locked;
        }

        public SettingID ID { get; }

        public int Role { get; }

        public string Value { get; set; }

        public bool Locked { get; set; }
    }
}
