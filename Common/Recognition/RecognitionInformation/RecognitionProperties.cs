using System;
using System.IO;
using System.Xml.Serialization;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.RecognitionInformation
{
    /// <summary>
    /// How a dictation was recognized, kept as XML in its SRInformation property and shown on the
    /// recognition tab of the dictation properties.
    /// </summary>
    [XmlInclude(typeof(DragonRecognitionProperties))]
    public abstract class RecognitionProperties
    {
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(RecognitionProperties));

        public string Serialize()
        {
            using (StringWriter writer = new StringWriter())
            {
                _serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>The properties kept in srInformation; null when it holds none.</summary>
        public static RecognitionProperties DeSerialize(string srInformation)
        {
            if (String.IsNullOrEmpty(srInformation))
            {
                return null;
            }
            try
            {
                using (StringReader reader = new StringReader(srInformation))
                {
                    return _serializer.Deserialize(reader) as RecognitionProperties;
                }
            }
            catch (InvalidOperationException)
            {
                // Not recognition properties of this kind: there is nothing to show.
                return null;
            }
        }

        public abstract string[] GetRecognitionPropertiesNames();

        public abstract string[] GetRecognitionPropertiesValues();
    }
}
