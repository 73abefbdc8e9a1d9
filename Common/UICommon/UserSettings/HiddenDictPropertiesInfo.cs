using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings
{
    /// <summary>
    /// A list of dictation property IDs kept in a setting as one ","-separated text (the hidden
    /// properties, or the order of the properties). An empty setting gives no list (null).
    /// </summary>
    public class HiddenDictPropertiesInfo
    {
        public HiddenDictPropertiesInfo(string settingValue)
        {
            if (!String.IsNullOrEmpty(settingValue))
            {
                HiddenPropertyIDs = settingValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => id.Trim()).ToList();
            }
        }

        public List<string> HiddenPropertyIDs { get; set; }
    }
}
