/*
 * Gives typed, read-only access to two strings in the assembly's embedded Resources table. Each
 * property looks its key up through one shared ResourceManager, in the culture held by Culture.
 */
namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the Resources resources.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // Made on first access and then reused. The name must match the embedded
                    // resource's full name, or every lookup throws.
                    resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            // Null, the starting value, lets each lookup use the thread's current UI culture.
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string SleepModeValues
        {
            get { return ResourceManager.GetString("SleepModeValues", resourceCulture); }
        }

        public static string PowerOffModeValues
        {
            get { return ResourceManager.GetString("PowerOffModeValues", resourceCulture); }
        }
    }
}
