using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Keeps the editable properties of the last dictation, when the user wants new dictations to
    /// start with them: the properties named in the settings (Dict_AutoReusePreviousDictPropIDs)
    /// are kept from each finished dictation and given to the next new one, while the setting
    /// Dict_AutoReusePreviousDictPropAtNewDict is on. The values are kept while the program runs.
    /// </summary>
    internal class StorePropertyController
    {
        private static StorePropertyController m_instance;

        private readonly Dictionary<string, object> m_savedValues = new Dictionary<string, object>();

        internal static StorePropertyController I
        {
            get { return m_instance ?? (m_instance = new StorePropertyController()); }
        }

        /// <summary>Gives the new dictation the kept values (in memory; the caller saves it).</summary>
        internal void InitializePropertiesFromSavedData(IDictationProperty dict)
        {
            Trace.LogEnter("StorePropertyController", "InitializePropertiesFromSavedData");
            if (dict == null || !UserSettController.QuickAccess.Dict_AutoReusePreviousDictPropAtNewDict)
            {
                return;
            }
            foreach (string sPropertyID in UserSettController.QuickAccess.Dict_AutoReusePreviousDictPropIDs)
            {
                object value;
                if (m_savedValues.TryGetValue(sPropertyID, out value) && value != null)
                {
                    dict.SetCustomProperty(sPropertyID, value);
                }
            }
        }

        /// <summary>Keeps the dictation's values of the properties to reuse.</summary>
        internal void SaveEditablePropertiesIfEnabled(IDictationProperty dict)
        {
            Trace.LogEnter("StorePropertyController", "SaveEditablePropertiesIfEnabled");
            if (dict == null || !UserSettController.QuickAccess.Dict_AutoReusePreviousDictPropAtNewDict)
            {
                return;
            }
            foreach (string sPropertyID in UserSettController.QuickAccess.Dict_AutoReusePreviousDictPropIDs)
            {
                object value = null;
                dict.GetCustomProperty(sPropertyID, true, ref value);
                m_savedValues[sPropertyID] = value;
            }
        }
    }
}
