using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// Reads and writes an application's SpeechExecLog.config (log4net form): the "File" param of
    /// its appender and the priority of each logger (or category) by name.
    /// </summary>
    internal class SELogConfigHelper
    {
        /// <summary>
        /// Maps "File" to the log file path and each logger name to its priority text, names
        /// compared case-insensitively. Null when the file is missing or unreadable.
        /// </summary>
        internal static Dictionary<string, string> LoadSELogConfigFile(string sFilePath)
        {
            if (!Helper.FileExists(sFilePath)) return null;

            try
            {
                XDocument doc = XDocument.Load(sFilePath);
                var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                XElement fileParam = FindFileParam(doc);
                if (fileParam != null) settings[Constants.INI_CONTENT_TEXT_FILE] = (string)fileParam.Attribute(Constants.INI_CONTENT_TEXT_VALUE) ?? "";

                foreach (XElement logger in doc.Descendants().Where(IsLogger))
                {
                    XElement priority = logger.Element(Constants.INI_CONTENT_TEXT_PRIORITY);
                    if (priority != null) settings[(string)logger.Attribute(Constants.INI_CONTENT_TEXT_NAME) ?? ""] = (string)priority.Attribute(Constants.INI_CONTENT_TEXT_VALUE) ?? "";
                }
                return settings;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the log file path and every sub-component's level into the file, adding a logger
        /// for a component that has none; a missing file is created.
        /// </summary>
        internal static void SaveSELogConfigFile(string sFilePath, SEAppLogInfo seAppLogInfo)
        {
            XDocument doc = Helper.FileExists(sFilePath) ? XDocument.Load(sFilePath) : new XDocument(new XElement("log4net"));

            XElement fileParam = FindFileParam(doc);
            if (fileParam != null) fileParam.SetAttributeValue(Constants.INI_CONTENT_TEXT_VALUE, seAppLogInfo.LogFilePath);

            foreach (SELogComponent component in seAppLogInfo.LogComponents.Where(c => c != null && c.SubComponents != null))
            {
                foreach (LogComponent subComponent in component.SubComponents.Where(c => c != null))
                {
                    XElement logger = doc.Descendants().Where(IsLogger).FirstOrDefault(e => string.Equals((string)e.Attribute(Constants.INI_CONTENT_TEXT_NAME), subComponent.Name, StringComparison.OrdinalIgnoreCase));
                    if (logger == null)
                    {
                        logger = new XElement(Constants.INI_CONTENT_TEXT_LOGGER, new XAttribute(Constants.INI_CONTENT_TEXT_NAME, subComponent.Name));
                        doc.Root.Add(logger);
                    }
                    XElement priority = logger.Element(Constants.INI_CONTENT_TEXT_PRIORITY);
                    if (priority == null) logger.Add(priority = new XElement(Constants.INI_CONTENT_TEXT_PRIORITY));
                    priority.SetAttributeValue(Constants.INI_CONTENT_TEXT_VALUE, subComponent.LogLevel.ToString().ToUpper());
                }
            }

            Helper.ClearReadOnlyFileAttribute(sFilePath);
            doc.Save(sFilePath);
        }

        private static bool IsLogger(XElement e)
        {
            return e.Name.LocalName == Constants.INI_CONTENT_TEXT_LOGGER || e.Name.LocalName == Constants.INI_CONTENT_TEXT_CATEGORY;
        }

        private static XElement FindFileParam(XDocument doc)
        {
            return doc.Descendants(Constants.INI_CONTENT_TEXT_PARAM).FirstOrDefault(p => string.Equals((string)p.Attribute(Constants.INI_CONTENT_TEXT_NAME), Constants.INI_CONTENT_TEXT_FILE, StringComparison.OrdinalIgnoreCase));
        }
    }
}
