using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool.Helper
{
    /// <summary>
    /// Where the tool finds the configuration file, and the text form of enum values it edits.
    /// </summary>
    public static class DictPropHelper
    {
        /// <summary>
        /// The tool's key below LocalMachine; the starting program sets it.
        /// </summary>
        public static String REGKEY_DICTPROPTOOL_ROOT_KEY = null;

        private const String REGVALUE_CONFIGURATION_FILE = "ConfigurationFile";

        /// <summary>
        /// The file named by the tool's registry key, else the configuration file in the
        /// application folder.
        /// </summary>
        public static String ConfigurationFilePath
        {
            get
            {
                Trace.LogEnter("DictPropHelper", "ConfigurationFilePath");
                String filePath = null;
                if (REGKEY_DICTPROPTOOL_ROOT_KEY != null)
                {
                    using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(REGKEY_DICTPROPTOOL_ROOT_KEY))
                    {
                        if (registryKey != null)
                        {
                            filePath = registryKey.GetValue(REGVALUE_CONFIGURATION_FILE) as String;
                        }
                    }
                }
                if (String.IsNullOrEmpty(filePath))
                {
                    filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DictationPropertyConfiguration.DEFAULT_FILE_NAME);
                }
                return filePath;
            }
        }

        /// <summary>
        /// One "value=text" line per enum value.
        /// </summary>
        public static String formatEnumValues(IEnumDescription[] enumValues)
        {
            StringBuilder text = new StringBuilder();
            if (enumValues != null)
            {
                foreach (IEnumDescription enumValue in enumValues)
                {
                    text.AppendFormat(CultureInfo.InvariantCulture, "{0}={1}", enumValue.Value, enumValue.Identifier).Append(Environment.NewLine);
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Reads "value=text" lines; a line without a leading number gets the number after the
        /// highest one so far. Empty lines are skipped.
        /// </summary>
        public static IEnumDescription[] parseEnumValues(String text)
        {
            List<IEnumDescription> enumValues = new List<IEnumDescription>();
            int nextValue = 1;
            foreach (String line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                String identifier = line.Trim();
                int value = nextValue;
                int separator = identifier.IndexOf('=');
                if (separator > 0 && Int32.TryParse(identifier.Substring(0, separator).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    identifier = identifier.Substring(separator + 1).Trim();
                }
                else
                {
                    value = nextValue;
                }
                if (identifier != "")
                {
                    enumValues.Add(new EnumDescription(value, identifier));
                    nextValue = Math.Max(nextValue, value + 1);
                }
            }
            return enumValues.ToArray();
        }
    }
}
