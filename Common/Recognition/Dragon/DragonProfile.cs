using SpeechRecognitionEngine;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// A user profile of the speech recognizer; profiles with the same name are the same profile.
    /// </summary>
    public sealed class DragonProfile
    {
        public DragonProfile(string name)
        {
            Name = name;
            Topic = RecognitionEngine.Instance.GetTopic(name);
        }

        /// <summary>
        /// A profile as the SR settings name it: user, topic, the index of its dictation source
        /// for online and for offline recognition, and the roaming profile folder.
        /// </summary>
        public DragonProfile(string userName, string topic, int dictationSourceIndex, int offlineDictationSourceIndex, string roamingFolderPath)
        {
            Name = userName;
            Topic = topic;
            _dictationSourceIndex = dictationSourceIndex;
            _offlineDictationSourceIndex = offlineDictationSourceIndex;
            RoamingFolderPath = roamingFolderPath;
        }

        private readonly int _dictationSourceIndex;
        private readonly int _offlineDictationSourceIndex;

        public string Name { get; private set; }

        public string UserName
        {
            get { return Name; }
        }

        public string RoamingFolderPath { get; private set; }

        /// <summary>The index of the dictation source offline recognition uses.</summary>
        public int OfflineDictationSource
        {
            get { return _offlineDictationSourceIndex; }
        }

        /// <summary>The kind of the profile's dictation source for online recognition (see DragonWrapper.SourceType).</summary>
        public string DictationSource
        {
            get
            {
                string[] sources = RecognitionEngine.Instance.GetSources(Name);
                return _dictationSourceIndex >= 0 && _dictationSourceIndex < sources.Length ? sources[_dictationSourceIndex] : string.Empty;
            }
        }

        public string Topic { get; private set; }

        public override bool Equals(object obj) => obj is DragonProfile other && string.Equals(other.Name, Name, System.StringComparison.OrdinalIgnoreCase);

        public override int GetHashCode() => (Name ?? string.Empty).ToUpperInvariant().GetHashCode();

        public override string ToString() => Name;
    }
}
