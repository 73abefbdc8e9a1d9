/*
 * Keeps string pairs in a flat XML file. load copies each child element's key attribute and its
 * "Value" attribute into a dictionary the caller owns, and save writes the whole file anew from a
 * dictionary. A file written by save loads back to the same pairs when both calls use the same key
 * attribute.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Zentevik.GALNENIA.SpeechExec.Internal
{
    /// <summary>
    /// A file of key/value pairs: one element a pair under the root, the key and the value as
    /// attributes. The dictation properties and the local preferences are kept so.
    /// </summary>
    internal static class KeyValueXmlFile
    {
        public static void load(string filePath, string keyAttribute, IDictionary<string, string> values)
        {
            // A missing file leaves the dictionary as it was instead of throwing.
            if (!File.Exists(filePath))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                // The indexer overwrites, so a key repeated in the file keeps its last value, and
                // entries absent from the file stay untouched; an absent attribute reads as an
                // empty string.
                values[element.GetAttribute(keyAttribute)] = element.GetAttribute("Value");
            }
        }

        public static void save(string filePath, string rootName, string elementName, string keyAttribute, IDictionary<string, string> values)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement(rootName);
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> pair in values)
            {
                XmlElement element = doc.CreateElement(elementName);
                element.SetAttribute(keyAttribute, pair.Key);
                element.SetAttribute("Value", pair.Value);
                root.AppendChild(element);
            }
            // Creates the parent folder first so Save works on a new path.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            doc.Save(filePath);
        }
    }
}
