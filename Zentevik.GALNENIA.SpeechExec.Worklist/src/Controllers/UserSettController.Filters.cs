using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal partial class UserSettController
    {
        /// <summary>
        /// The user's saved filters (setting WL_Filters).
        /// </summary>
        internal FilterList getFilterList()
        {
            return FilterList.FromBase64(getStringItem(SettingIDs.WL_Filters).Value);
        }

        /// <summary>
        /// The default one of the saved filters, or null.
        /// </summary>
        internal GridFilter getDefaultFilter()
        {
            return getFilterList().DefaultFilter;
        }

        /// <summary>
        /// Filters locked by the administrator cannot be changed or chosen.
        /// </summary>
        internal FilterLockType GetFilterLockType()
        {
            return getStringItem(SettingIDs.WL_Filters).Locked ? FilterLockType.Full : FilterLockType.None;
        }
    }
}
