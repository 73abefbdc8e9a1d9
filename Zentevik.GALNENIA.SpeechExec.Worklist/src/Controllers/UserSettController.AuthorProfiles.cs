using System;
using System.Collections.Generic;
using SpExec.Common.Profiles;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal partial class UserSettController
    {
        /// <summary>
        /// The user's author profiles (setting Rules_AuthorProfiles).
        /// </summary>
        internal List<AuthorProfile> getAllAuthorProfiles()
        {
            return Base64Helper.FromBase64WithXmlSerializer<List<AuthorProfile>>(getStringItem(SettingIDs.Rules_AuthorProfiles).Value)
                ?? new List<AuthorProfile>();
        }

        /// <summary>
        /// The profile of the author (name compared ignoring case), or null.
        /// </summary>
        internal AuthorProfile getAuthorProfile(string authorName)
        {
            return getAllAuthorProfiles().Find(p => string.Equals(p.AuthorName, authorName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds the profile, replacing one of the same author.
        /// </summary>
        internal void addNewAuthorProfile(AuthorProfile profile)
        {
            Trace.LogEnter("UserSettController", "addNewAuthorProfile", "{0}", profile.AuthorName);
            List<AuthorProfile> profiles = getAllAuthorProfiles();
            profiles.RemoveAll(p => string.Equals(p.AuthorName, profile.AuthorName, StringComparison.OrdinalIgnoreCase));
            profiles.Add(profile);
            setStringItemValue(SettingIDs.Rules_AuthorProfiles, Base64Helper.ToBase64WithXmlSerializer(profiles));
        }

        /// <summary>
        /// Makes the author's profile the one new dictations are made with.
        /// </summary>
        internal void setActiveAuthorProfile(string authorName, bool save = true)
        {
            Trace.LogEnter("UserSettController", "setActiveAuthorProfile", "{0}", authorName);
            setStringItemValue(SettingIDs.Rules_ActiveAuthorProfileName, authorName, save);
        }
    }
}
