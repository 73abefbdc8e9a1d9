using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings
{
    /// <summary>Whether the dictation list is filtered, and by which filter.</summary>
    public class FilteringInfo
    {
        public FilteringInfo(bool filterActive, GridFilter filter)
        {
            FilterActive = filterActive;
            Filter = filter;
        }

        public bool FilterActive { get; private set; }

        public GridFilter Filter { get; private set; }
    }
}
