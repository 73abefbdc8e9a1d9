using System;
using System.Collections.Generic;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The Worklist's access to dictations: their properties (the ".xml" file beside the audio
    /// file), the dictation property configuration and the audio information.
    /// </summary>
    internal static partial class DictContWrapper
    {
        /// <summary>
        /// The priority from which a dictation counts as urgent (the priority command sets it).
        /// </summary>
        private const int URGENT_PRIORITY = 8;

        private static DictationPropertyConfiguration m_configuration = null;

        /// <summary>
        /// The dictation property configuration, read on first use.
        /// </summary>
        internal static DictationPropertyConfiguration Configuration
        {
            get
            {
                if (m_configuration == null)
                {
                    loadConfiguration();
                }
                return m_configuration;
            }
        }

        /// <summary>
        /// Reads the dictation property configuration file (again); a file that cannot be read
        /// gives no configured properties.
        /// </summary>
        internal static void loadConfiguration()
        {
            Trace.LogEnter("DictContWrapper", "loadConfiguration");
            try
            {
                m_configuration = DictationPropertyConfiguration.Load(SpeechExecEnvironment.I.DictationPropertyConfigurationFilePath);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                m_configuration = new DictationPropertyConfiguration();
            }
        }

        internal static IDictationPropertyInformation[] AllDictPropInfos
        {
            get { return Configuration.Properties.ToArray(); }
        }

        /// <summary>
        /// The properties of the dictation named by its audio file or its ".xml" file.
        /// </summary>
        internal static IDictationProperty getDictationPropertyObject(string dictationFileSpec)
        {
            Trace.LogEnter("DictContWrapper", "getDictationPropertyObject", "{0}", dictationFileSpec);
            return new DictationProperty(dictationFileSpec, Configuration);
        }

        /// <summary>
        /// The configured definition of the property, or null.
        /// </summary>
        internal static IDictationPropertyInformation getDictationPropertyInfoObject(string propertyIdentifier)
        {
            return Configuration[propertyIdentifier];
        }

        internal static bool isExistingDictPropertyID(string propertyIdentifier)
        {
            return Configuration[propertyIdentifier] != null;
        }

        /// <summary>
        /// The audio format and length of the dictation's audio file; null when the file cannot be
        /// read.
        /// </summary>
        internal static IDictationFileAudioInformation getDictationAudioInfoObject(string audioFileSpec)
        {
            Trace.LogEnter("DictContWrapper", "getDictationAudioInfoObject", "{0}", audioFileSpec);
            try
            {
                return new DictationFileAudioInformation(audioFileSpec);
            }
            catch (Exception ex)
            {
                Trace.LogError("Audio information of " + audioFileSpec + " cannot be read", ex);
                return null;
            }
        }

        /// <summary>
        /// The text of the enum property's value; the number itself when it has no text.
        /// </summary>
        internal static string getEnumText(string propertyIdentifier, int value)
        {
            IDictationPropertyInformation info = Configuration[propertyIdentifier];
            IEnumDescription description = info?.EnumValues?.FirstOrDefault(e => e.Value == value);
            return description != null ? description.Identifier : value.ToString();
        }

        /// <summary>
        /// The texts of a multi-enum value, stored as its numbers separated by ",".
        /// </summary>
        internal static string[] getMultiEnumTextArray(string propertyIdentifier, string value)
        {
            List<string> texts = new List<string>();
            foreach (string part in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int number;
                texts.Add(Int32.TryParse(part.Trim(), out number) ? getEnumText(propertyIdentifier, number) : part.Trim());
            }
            return texts.ToArray();
        }

        internal static bool isUrgent(int priority)
        {
            return priority >= URGENT_PRIORITY;
        }

        /// <summary>
        /// Locked for the current user: marked locked, or in work by someone else.
        /// </summary>
        internal static bool isLockedForCurrentUser(bool locked, enDictationState state, string lastUserName)
        {
            bool byOtherUser = !String.IsNullOrEmpty(lastUserName) && !String.Equals(lastUserName, SpeechExecEnvironment.I.UserName, StringComparison.OrdinalIgnoreCase);
            return locked || (Utilities.isDictationInProgress(state) && byOtherUser);
        }
    }
}
