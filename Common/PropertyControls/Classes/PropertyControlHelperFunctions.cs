using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.PropertyControls.Classes
{
    /// <summary>Checks of the values entered in a property list.</summary>
    public static class PropertyControlHelperFunctions
    {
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
