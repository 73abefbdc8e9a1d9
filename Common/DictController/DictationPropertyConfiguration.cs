/*
 * Holds the property definitions as an ordered list. Load fills the list from the XML file in
 * document order, and Save writes it back in list order: one Property element per definition, its
 * flags as attributes and, for ENUM and MULTIENUM, nested EnumValue elements. The indexer finds a
 * definition by identifier ignoring case, and DictationProperty.typeOf uses it to type stored
 * values. Flags are written with XmlConvert, which readBool reads back, so saved flags load
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The dictation property configuration: the ordered definitions of the properties that
    /// dictations carry, read from and written to its XML file. The dictation property
    /// configuration tool edits it; the Worklist reads it.
    /// </summary>
    public class DictationPropertyConfiguration
    {
        /// <summary>
        /// A bare file name with no folder.
        /// </summary>
        public const string DEFAULT_FILE_NAME = "GALNENIA.SpeechExec.DictationPropConfiguration.xml";

        private const string ROOT_ELEMENT = "DictationPropertyConfiguration";
        private const string PROPERTY_ELEMENT = "Property";
        private const string ENUM_ELEMENT = "EnumValue";

        /// <summary>
        /// The name each type is written under, by its value.
        /// </summary>
        private static readonly string[] TypeNames = { "String", "Int", "Bool", "DateTime", "ENUM", "MULTIENUM", "Directory" };

        /// <summary>
        /// Order matters: Save writes in this order, and the indexer returns the first match when
        /// identifiers repeat.
        /// </summary>
        public List<DictationPropertyInformation> Properties { get; } = new List<DictationPropertyInformation>();

        /// <summary>
        /// The definition with the given identifier (case-insensitive), or null.
        /// </summary>
        public DictationPropertyInformation this[string propertyIdentifier]
        {
            get
            {
                // Searches the list on each lookup; gives null when nothing matches.
                return Properties.Find(p => String.Equals(p.PropertyIdentifier, propertyIdentifier, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Reads the configuration file; a missing file gives an empty configuration.
        /// </summary>
        public static DictationPropertyConfiguration Load(string filePath)
        {
            DictationPropertyConfiguration configuration = new DictationPropertyConfiguration();
            // A missing file is not an error, so every type then falls back to DictationProperty's
            // built-in types or text.
            if (!File.Exists(filePath))
            {
                return configuration;
            }

            XmlDocument doc = new XmlDocument();
            // Malformed XML throws XmlException to the caller.
            doc.Load(filePath);
            // GetElementsByTagName searches all descendants, so Property elements are found at any
            // depth below the root, in document order.
            foreach (XmlElement propElement in doc.DocumentElement.GetElementsByTagName(PROPERTY_ELEMENT))
            {
                DictationPropertyInformation info = new DictationPropertyInformation();
                info.PropertyIdentifier = propElement.GetAttribute("Identifier");
                info.DisplayName = propElement.GetAttribute("DisplayName");
                // Enum.Parse ignores case and also accepts a number; a missing or unknown type
                // throws ArgumentException and stops the whole load.
                info.Type = (enBasicTypes)Enum.Parse(typeof(enBasicTypes), propElement.GetAttribute("Type"), true);
                // A missing flag attribute reads as false.
                info.CustomProperty = readBool(propElement, "CustomProperty");
                info.EditableByAuthor = readBool(propElement, "EditableByAuthor");
                info.EditableByTranscriptionist = readBool(propElement, "EditableByTranscriptionist");
                info.RequiredByAuthor = readBool(propElement, "RequiredByAuthor");
                info.RequiredByTranscriptionist = readBool(propElement, "RequiredByTranscriptionist");
                // Properties of other types never have EnumValues set.
                if (info.Type == enBasicTypes.ENUM || info.Type == enBasicTypes.MULTIENUM)
                {
                    List<IEnumDescription> values = new List<IEnumDescription>();
                    // Searches only this property's descendants, so each property keeps its own
                    // values.
                    foreach (XmlElement enumElement in propElement.GetElementsByTagName(ENUM_ELEMENT))
                    {
                        // A Value that is not an invariant integer throws FormatException.
                        values.Add(new EnumDescription(Int32.Parse(enumElement.GetAttribute("Value"), CultureInfo.InvariantCulture), enumElement.GetAttribute("Identifier")));
                    }
                    info.EnumValues = values.ToArray();
                }
                configuration.Properties.Add(info);
            }
            return configuration;
        }

        /// <summary>
        /// Writes the definitions in their order; enum values only for the enum types.
        /// </summary>
        public void Save(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement(ROOT_ELEMENT);
            doc.AppendChild(root);
            foreach (DictationPropertyInformation info in Properties)
            {
                XmlElement propElement = doc.CreateElement(PROPERTY_ELEMENT);
                propElement.SetAttribute("Identifier", info.PropertyIdentifier);
                propElement.SetAttribute("DisplayName", info.DisplayName);
                // TypeNames is indexed by the enum's number, so each type must map to 0 through 6;
                // any other number throws IndexOutOfRangeException.
                propElement.SetAttribute("Type", TypeNames[(int)info.Type]);
                // XmlConvert writes "true" or "false", which readBool accepts on load.
                propElement.SetAttribute("CustomProperty", XmlConvert.ToString(info.CustomProperty));
                propElement.SetAttribute("EditableByAuthor", XmlConvert.ToString(info.EditableByAuthor));
                propElement.SetAttribute("EditableByTranscriptionist", XmlConvert.ToString(info.EditableByTranscriptionist));
                propElement.SetAttribute("RequiredByAuthor", XmlConvert.ToString(info.RequiredByAuthor));
                propElement.SetAttribute("RequiredByTranscriptionist", XmlConvert.ToString(info.RequiredByTranscriptionist));
                // Enum values held by a non-enum type are not written, so a save and reload drops
                // them.
                if ((info.Type == enBasicTypes.ENUM || info.Type == enBasicTypes.MULTIENUM) && info.EnumValues != null)
                {
                    foreach (IEnumDescription value in info.EnumValues)
                    {
                        XmlElement enumElement = doc.CreateElement(ENUM_ELEMENT);
                        enumElement.SetAttribute("Value", value.Value.ToString(CultureInfo.InvariantCulture));
                        enumElement.SetAttribute("Identifier", value.Identifier);
                        propElement.AppendChild(enumElement);
                    }
                }
                root.AppendChild(propElement);
            }
            // Replaces any existing file at the path.
            doc.Save(filePath);
        }

        private static bool readBool(XmlElement element, string attributeName)
        {
            string value = element.GetAttribute(attributeName);
            // GetAttribute gives the empty string for a missing attribute, which reads as false.
            // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" with surrounding
            // whitespace and throws FormatException on any other text.
            return value != "" && XmlConvert.ToBoolean(value);
        }
    }
}
