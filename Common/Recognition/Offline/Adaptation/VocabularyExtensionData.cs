using System.Collections.Generic;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
    /// <summary>
    /// The words to add to one profile (written form to spoken form) and the dictations they
    /// came from.
    /// </summary>
    public sealed class VocabularyExtensionData
    {
        public Dictionary<string, string> Words { get; } = new Dictionary<string, string>();

        public List<string> DictationPaths { get; } = new List<string>();

        /// <summary>
        /// Adds to each profile's data the paths of that profile's dictations.
        /// </summary>
        public static void ExtendVocabularyExtensionDataWithDictationPaths(Dictionary<DragonProfile, VocabularyExtensionData> data, Dictionary<DragonProfile, IDictationProperty[]> dictationsGrouppedByProfiles)
        {
            if (data == null || dictationsGrouppedByProfiles == null)
            {
                return;
            }
            foreach (KeyValuePair<DragonProfile, VocabularyExtensionData> profileData in data)
            {
                IDictationProperty[] dictations;
                if (dictationsGrouppedByProfiles.TryGetValue(profileData.Key, out dictations))
                {
                    profileData.Value.DictationPaths.AddRange(dictations.Select(d => d.DictationFileName).Except(profileData.Value.DictationPaths));
                }
            }
        }
    }
}
