using System;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings
{
    /// <summary>Dictation property IDs from a comma separated setting (null when it is empty).</summary>
    public class HiddenDictPropertiesInfo
    {
        public HiddenDictPropertiesInfo(string propertyIDs)
        {
            HiddenPropertyIDs = string.IsNullOrEmpty(propertyIDs) ? null : propertyIDs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string[] HiddenPropertyIDs { get; private set; }
    }
}
