/*
 * Looks up the log tool's localizable strings by key through one ResourceManager that is created
 * on first use and then kept, in the culture set in Culture.
 */
namespace SpeechExecLogTool.Resources
{
    /// <summary>
    /// Strongly typed access to the localizable strings of the log tool (SELogToolStrings.resx).
    /// </summary>
    internal class SELogToolStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must equal the embedded resource's name; if no matching table is
                // found, lookups throw MissingManifestResourceException.
                if (resourceMan == null) resourceMan = new global::System.Resources.ResourceManager("SpeechExecLogTool.Resources.SELogToolStrings", typeof(SELogToolStrings).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// While null, every lookup uses the current UI culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Null when the key is in no culture's table.
        /// </summary>
        internal static string TEXT_MULTIPLE_SELECTIONS { get { return ResourceManager.GetString("TEXT_MULTIPLE_SELECTIONS", Culture); } }

        internal static string TEXT_MULTIPLE_PATH_SELECTIONS { get { return ResourceManager.GetString("TEXT_MULTIPLE_PATH_SELECTIONS", Culture); } }

        internal static string MESSAGE_TEXT_APPTYPE_DOES_NOT_EXIST { get { return ResourceManager.GetString("MESSAGE_TEXT_APPTYPE_DOES_NOT_EXIST", Culture); } }
    }
}
