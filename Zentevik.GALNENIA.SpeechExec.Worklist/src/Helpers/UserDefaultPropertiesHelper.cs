/*
 * setProperty keeps values per author name in an in-memory map. applyDefaultsToDictation reads the
 * entry for the active profile name and writes it into the dictation by reflection on
 * IDictationProperty.
 */
using System.Collections.Generic;
using SpExec.Common.Profiles;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Default dictation property values per author profile (e.g. "Worktype", "Author"), applied
    /// to new dictations of the active profile.
    /// </summary>
    internal class UserDefaultPropertiesHelper
    {
        internal static readonly UserDefaultPropertiesHelper I = new UserDefaultPropertiesHelper();

        private readonly Dictionary<string, Dictionary<string, string>> defaults = new Dictionary<string, Dictionary<string, string>>();

        internal void setProperty(AuthorProfile authorProfile, string propertyName, string value)
        {
            Trace.LogEnter("UserDefaultPropertiesHelper", "setProperty", "{0} {1}", propertyName, value);
            // A later call for the same author and property replaces the earlier value.
            if (!defaults.TryGetValue(authorProfile.AuthorName, out Dictionary<string, string> props))
            {
                defaults[authorProfile.AuthorName] = props = new Dictionary<string, string>();
            }
            props[propertyName] = value;
        }

        internal void applyDefaultsToDictation(IDictationProperty dict, bool overwrite)
        {
            Trace.LogEnter("UserDefaultPropertiesHelper", "applyDefaultsToDictation");
            // With no active profile name the lookup uses "", which matches only defaults stored
            // under an empty author name.
            string profile = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName ?? "";
            if (!defaults.TryGetValue(profile, out Dictionary<string, string> props))
            {
                return;
            }
            foreach (KeyValuePair<string, string> pair in props)
            {
                System.Reflection.PropertyInfo pi = typeof(IDictationProperty).GetProperty(pair.Key);
                // A key that names no property of IDictationProperty is skipped. Without
                // overwrite, a value is set only when the current one is null or empty, and a
                // property whose value is not a string counts as empty here.
                if (pi != null && (overwrite || string.IsNullOrEmpty(pi.GetValue(dict) as string)))
                {
                    pi.SetValue(dict, pair.Value);
                }
            }
        }
    }
}
