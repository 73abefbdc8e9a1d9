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

        /// <summary>A profile as the SR settings name it (user, topic, speakers and the profile folder).</summary>
        public DragonProfile(string name, string topic, int speaker, int offlineSpeaker, string profileFolderPath)
        {
            Name = name;
            Topic = topic;
            Speaker = speaker;
            OfflineSpeaker = offlineSpeaker;
            ProfileFolderPath = profileFolderPath;
        }

        public string Name { get; private set; }

        public int Speaker { get; private set; }

        public int OfflineSpeaker { get; private set; }

        public string ProfileFolderPath { get; private set; }

        public string Topic { get; private set; }

        public override bool Equals(object obj) => obj is DragonProfile other && string.Equals(other.Name, Name, System.StringComparison.OrdinalIgnoreCase);

        public override int GetHashCode() => (Name ?? string.Empty).ToUpperInvariant().GetHashCode();

        public override string ToString() => Name;
    }
}
