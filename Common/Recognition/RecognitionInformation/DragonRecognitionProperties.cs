/*
 * Holds the engine profile details of one dictation. These are written to and read from XML
 * through the base class's serializer. For the recognition tab it gives two parallel arrays: the
 * localized labels from Strings and the matching values.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.RecognitionInformation
{
    /// <summary>The engine profile a dictation was recognized with.</summary>
    public class DragonRecognitionProperties : RecognitionProperties
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild the object in
        /// DeSerialize.
        /// </summary>
        public DragonRecognitionProperties()
        {
        }

        public DragonRecognitionProperties(bool isOnlineRecognition, string userName, string topic, string dictationSource, string roamingDirectoryPath)
        {
            IsOnlineRecognition = isOnlineRecognition;
            UserName = userName;
            Topic = topic;
            DictationSource = dictationSource;
            RoamingDirectoryPath = roamingDirectoryPath;
        }

        public bool IsOnlineRecognition { get; set; }

        public string UserName { get; set; }

        public string Topic { get; set; }

        public string DictationSource { get; set; }

        public string RoamingDirectoryPath { get; set; }

        public override string[] GetRecognitionPropertiesNames()
        {
            // The order here must match GetRecognitionPropertiesValues, because entry i labels
            // value i; IsOnlineRecognition has no entry in either array, so it is stored but never
            // shown.
            return new[] { Strings.SR_PROPERTY_USER_NAME, Strings.SR_PROPERTY_TOPIC, Strings.SR_PROPERTY_DICTATION_SOURCE, Strings.SR_PROPERTY_ROAMING_DIRECTORY };
        }

        public override string[] GetRecognitionPropertiesValues()
        {
            return new[] { UserName, Topic, DictationSource, RoamingDirectoryPath };
        }
    }
}
