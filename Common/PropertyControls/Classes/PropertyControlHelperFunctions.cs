using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using SpExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.PropertyControls.Classes
{
    /// <summary>Checks of the values entered in a property list.</summary>
    public static class PropertyControlHelperFunctions
    {
        /// <summary>Whether every dictation has a value in each property its configuration
        /// requires of the running role.</summary>
        public static bool validateAllRequiredAttributes(IDictationProperty[] dictations)
        {
            return Array.TrueForAll(dictations, d => validateAllRequiredAttributes(toPropertyColl(d)));
        }

        /// <summary>The directory check below, for the directory properties of each dictation.</summary>
        public static bool validateDirectoryAndFileAttributes(IDictationProperty[] dictations, bool bCreateMissing)
        {
            return Array.TrueForAll(dictations, d => validateDirectoryAndFileAttributes(toPropertyColl(d), bCreateMissing));
        }

        private static PropertyColl toPropertyColl(IDictationProperty dictation)
        {
            var properties = new PropertyColl();
            foreach (DictationPropertyInformation info in dictation.Configuration.Properties)
            {
                object value = null;
                dictation.GetCustomProperty(info.PropertyIdentifier, false, ref value);
                properties.Add(new Property(info.PropertyIdentifier, info.DisplayName, info.Type)
                {
                    Value = (string)value ?? "",
                    Required = ApplicationInfo.I.Role == Role.Author ? info.RequiredByAuthor : info.RequiredByTranscriptionist
                });
            }
            return properties;
        }

        /// <summary>Whether every required property has a value.</summary>
        public static bool validateAllRequiredAttributes(PropertyColl properties)
        {
            foreach (Property property in properties)
            {
                if (property.Required && string.IsNullOrWhiteSpace(property.Value)) return false;
            }
            return true;
        }

        /// <summary>
        /// Whether every filled directory property names an existing directory; a missing one is
        /// created when <paramref name="bCreateMissing"/> is set. The folder variables (e.g.
        /// %MYDOCUMENTS%) are resolved when given.
        /// </summary>
        public static bool validateDirectoryAndFileAttributes(PropertyColl properties, bool bCreateMissing, string[] folderVariables = null)
        {
            foreach (Property property in properties)
            {
                if (property.Type != enBasicTypes.Directory || string.IsNullOrWhiteSpace(property.Value)) continue;
                string path = folderVariables != null ? DirectoryHelper.resolvePath(property.Value) : Environment.ExpandEnvironmentVariables(property.Value);
                try
                {
                    if (!Path.IsPathRooted(path)) return false;
                    if (!Directory.Exists(path))
                    {
                        if (!bCreateMissing) return false;
                        Directory.CreateDirectory(path);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
