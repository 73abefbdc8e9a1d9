using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// The names of the languages the cloud's speech recognition offers (codes like "en-US").
    /// </summary>
    public class SELiveVoiceRecognitionLanguageHelper
    {
        /// <summary>Every language code this machine knows, with its display name.</summary>
        public Dictionary<string, string> KnownLanguages
        {
            get
            {
                return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                    .GroupBy(c => c.Name, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.First().DisplayName, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>The known ones of the codes with their names, sorted by name; unknown codes are left out.</summary>
        public IEnumerable<KeyValuePair<string, string>> CreateSortedLanguageRange(string[] languageCodes, Dictionary<string, string> knownLanguages)
        {
            return languageCodes.Where(knownLanguages.ContainsKey)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(code => new KeyValuePair<string, string>(code, knownLanguages[code]))
                .OrderBy(pair => pair.Value, StringComparer.CurrentCulture);
        }
    }
}
