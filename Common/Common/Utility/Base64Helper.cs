using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Keeps objects in string settings: XML-serialized, then Base64-encoded.
    /// </summary>
    public static class Base64Helper
    {
        public static string ToBase64WithXmlSerializer<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(writer.ToString()));
            }
        }

        public static T FromBase64WithXmlSerializer<T>(string base64)
        {
            if (string.IsNullOrEmpty(base64))
                return default(T);
            using (var reader = new StringReader(Encoding.UTF8.GetString(Convert.FromBase64String(base64))))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
