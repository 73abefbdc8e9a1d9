using System.Globalization;
using System.Threading;

namespace Zentevik.GALNENIA.SpeechExec.Common.Resources
{
    /// <summary>
    /// Holds the UI language the program runs in. Threads that show or format text for the user
    /// (e.g. thread-pool threads) take it over from <see cref="CurrentSpeechExecCultureInfo"/>.
    /// </summary>
    public static class CultureInfoManager
    {
        private static CultureInfo m_currentCultureInfo = null;

        /// <summary>
        /// The language set by <see cref="changeCulture"/>, else the calling thread's UI language.
        /// </summary>
        public static CultureInfo CurrentSpeechExecCultureInfo
        {
            get { return m_currentCultureInfo ?? Thread.CurrentThread.CurrentUICulture; }
        }

        /// <summary>
        /// Makes the named culture (e.g. "de-DE") the language of the program and of the calling
        /// thread, for its texts and its formats. A name that is no culture leaves the default
        /// language.
        /// </summary>
        public static void changeCulture(string cultureInfoName)
        {
            CultureInfo cultureInfo;
            try
            {
                cultureInfo = CultureInfo.GetCultureInfo(cultureInfoName);
            }
            catch (CultureNotFoundException)
            {
                return;
            }
            m_currentCultureInfo = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(cultureInfoName);
        }
    }
}
