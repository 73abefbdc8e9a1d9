using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Stores an object in a string setting: its XML serialization, Base64-encoded.
    /// </summary>
    public static class Base64Helper
    {
        public static string ToBase64WithXmlSerializer<T>(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(writer.ToString()));
            }
        }

        /// <summary>The object stored in the string; default when the string is empty.</summary>
        public static T FromBase64WithXmlSerializer<T>(string base64)
        {
            if (string.IsNullOrEmpty(base64))
            {
                return default(T);
            }
            using (StringReader reader = new StringReader(Encoding.UTF8.GetString(Convert.FromBase64String(base64))))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
