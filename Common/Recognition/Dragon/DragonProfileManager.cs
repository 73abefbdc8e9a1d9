/*
 * Lists the recognizer's user profiles, topics and dictation sources in a profile folder, wrapping
 * the engine's plain names in small data classes. Every query first picks an engine through
 * EngineFor, so no results are cached between calls.
 */
using System.Collections.Generic;
using System.Linq;
using SpeechRecognitionEngine;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    public class DragonUser
    {
        public DragonUser()
        {
        }

        public DragonUser(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    public class DragonTopic
    {
        public string Name { get; set; }
    }

    public class DictationSource
    {
        public string DictationSourceId { get; set; }
    }

    /// <summary>
    /// The user profiles of the recognition engine in a profile folder (the local store, named
    /// by DragonWrapper.DragonLocalUserDirectoryIdentifier, or a roaming folder), with their
    /// topics and dictation sources.
    /// </summary>
    public class DragonProfileManager
    {
        private static RecognitionEngine EngineFor(string usersFolder)
        {
            // The local store identifier uses the shared engine. Any other folder gets a new
            // engine rooted there, so each query on a roaming folder reads it anew.
            return usersFolder == DragonWrapper.DragonLocalUserDirectoryIdentifier
                ? RecognitionEngine.Instance
                : new RecognitionEngine { ProfilesRoot = usersFolder };
        }

        public List<DragonUser> GetUsers(string usersFolder, bool refresh)
        {
            // One DragonUser per profile name, in the order the engine returns them.
            return EngineFor(usersFolder).GetProfileNames().Select(n => new DragonUser { Name = n }).ToList();
        }

        /// <summary>Reads the profiles again (after a profile was created).</summary>
        public List<DragonUser> UpdateUsers(string usersFolder)
        {
            return GetUsers(usersFolder, true);
        }

        public List<DragonTopic> GetTopicsByUser(string usersFolder, string userName)
        {
            string topic = EngineFor(usersFolder).GetTopic(userName);
            // The engine reports at most one topic per user, so the list holds one entry, or none
            // when the topic is null or empty.
            return string.IsNullOrEmpty(topic) ? new List<DragonTopic>() : new List<DragonTopic> { new DragonTopic { Name = topic } };
        }

        public List<DictationSource> GetSourcesByUser(string usersFolder, string userName)
        {
            // Positions follow the engine's source array. For the local store, they match the
            // index DragonProfile.DictationSource looks up.
            return EngineFor(usersFolder).GetSources(userName).Select(s => new DictationSource { DictationSourceId = s }).ToList();
        }
    }
}
