namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The proxy the program uses; the credentials of a custom proxy stay in their encrypted form
    /// as the settings keep them.
    /// </summary>
    public class ProxySettings
    {
        private readonly string m_userNameEncrypted;
        private readonly string m_passwordEncrypted;

        internal ProxySettings(string userNameEncrypted, string passwordEncrypted)
        {
            m_userNameEncrypted = userNameEncrypted;
            m_passwordEncrypted = passwordEncrypted;
        }

        internal ProxyMode ProxyMode { get; set; }

        internal string ProxyServerAddress { get; set; }

        internal int ProxyServerPort { get; set; }

        internal bool UseCustomProxyAuthentication { get; set; }

        /// <summary>Whether the program goes through a proxy (the system's or the user's).</summary>
        internal bool IsProxyServerUsed()
        {
            return ProxyMode != ProxyMode.NoProxy;
        }

        internal string GetCustomAuthenticationUserNameEncrypted()
        {
            return m_userNameEncrypted;
        }

        internal string GetCustomAuthenticationPasswordEncrypted()
        {
            return m_passwordEncrypted;
        }
    }
}
