namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Stand-in for the advertisement/teaser service: no teaser is shown.
    /// </summary>
    internal static class TeaserHelper
    {
        internal static void ShowTeasersByNumberOfStartups(int numberOfStartups, bool doNotShowTeaser)
        {
            Trace.LogEnter("TeaserHelper", "ShowTeasersByNumberOfStartups", "{0} {1}", numberOfStartups, doNotShowTeaser);
            // stand-in: no teaser service, nothing is shown
        }
    }
}
