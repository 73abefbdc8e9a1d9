/*
 * Gives typed access to three localized strings. Each property looks up its key through one
 * ResourceManager, which is created on first use, with the culture set in Culture; while Culture
 * is null, the lookup uses the thread's current UI culture.
 */
namespace SpExec.Core.UI.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the Strings resources.
    /// </summary>
    public class Strings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        public static ResourceManager ResourceManager
        {
            get
            {
                // Created on the first read and reused by every later lookup.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("SpExec.Core.UI.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// A culture set here applies to every string read afterwards; setting null returns to the
        /// current UI culture.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string ERROR_GENERIC_TITLE
        {
            // The key passed to GetString must match the resource name exactly; the property name
            // does not take part in the lookup.
            get { return ResourceManager.GetString("ERROR_GENERIC_TITLE", resourceCulture); }
        }
            public static string MESSAGE_CONFIRM_SYSTEM_SHUTDOWN
        {
            get { return ResourceManager.GetString("MESSAGE_CONFIRM_SYSTEM_SHUTDOWN", resourceCulture); }
        }

        public static string MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN
        {
            get { return ResourceManager.GetString("MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN", resourceCulture); }
        }
    }
}
