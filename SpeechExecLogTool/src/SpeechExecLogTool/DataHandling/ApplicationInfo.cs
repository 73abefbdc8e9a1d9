namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// An installed SpeechExec application: its folder (ending in a backslash) and its
    /// configuration files, as its registry key names them.
    /// </summary>
    internal class ApplicationInfo
    {
        internal SEApplicationType AppType { get; set; }

        internal string ApplicationDir { get; set; } = "";

        internal string SEERootDir { get; set; } = "";

        internal string DictConfigFile { get; set; } = "";

        internal string SysDefaultFile { get; set; } = "";

        internal string UserCfgFile { get; set; } = "";
    }
}
