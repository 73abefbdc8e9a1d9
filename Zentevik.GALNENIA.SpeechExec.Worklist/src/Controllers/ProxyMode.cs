namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// How the program reaches the internet: directly, through the system's proxy, or through the
    /// proxy the user set.
    /// </summary>
    internal enum ProxyMode
    {
        NoProxy = 0,
        SystemProxy = 1,
        CustomProxy = 2,
    }
}
