namespace SpeechExecLogTool.Properties
{
    /// <summary>
    /// The data files embedded in the tool: the driver settings template (SampleDriver.ini) and
    /// the component tables of the applications and drivers (DSLogTool-shaped XML).
    /// </summary>
    internal class Resources
    {
        internal static string SampleDriver { get { return Read("SampleDriver.ini"); } }

        internal static string SELogComponents { get { return Read("SELogComponents.xml"); } }

        internal static string DriverLogComponents { get { return Read("DriverLogComponents.xml"); } }

        private static string Read(string sName)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("SpeechExecLogTool.Properties." + sName))
            using (var reader = new global::System.IO.StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
