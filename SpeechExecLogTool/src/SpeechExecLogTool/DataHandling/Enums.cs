namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// Log levels of a component. Multiple is shown for a parent whose children differ; Detail is
    /// the level of a driver whose logging is on.
    /// </summary>
    internal enum enLogLevel
    {
        Off,
        Fatal,
        Error,
        Warn,
        Info,
        Debug,
        Detail,
        Multiple
    }

    /// <summary>
    /// The SpeechExec applications; each name is the application's exe file name.
    /// </summary>
    internal enum SEApplicationType
    {
        SEDict,
        SETrans,
        SEPDict,
        SEPTrans,
        SEEDict,
        SEETrans
    }

    /// <summary>
    /// Variables that a log file path may hold between percent signs.
    /// </summary>
    internal enum enPathVariable
    {
        TEMP,
        SPEXECAPPDATA,
        EXEFILENAME
    }
}
