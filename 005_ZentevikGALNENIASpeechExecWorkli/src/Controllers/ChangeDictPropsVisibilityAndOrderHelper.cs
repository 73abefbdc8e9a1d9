using System;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Answers which dictation properties (dialog) or list columns are hidden and in which order;
    /// without a window asked for, the given lists stay (empty: all shown in their own order). The
    /// window that edits them comes with job W10.
    /// </summary>
    internal class ChangeDictPropsVisibilityAndOrderHelper
    {
        private static ChangeDictPropsVisibilityAndOrderHelper m_instance;

        internal static ChangeDictPropsVisibilityAndOrderHelper I
        {
            get { return m_instance ?? (m_instance = new ChangeDictPropsVisibilityAndOrderHelper()); }
        }

        internal void OnEditDictationPropertiesVisibilityAndOrder(EditDictationPropertiesVisibilityAndOrderEventArgs e)
        {
            Trace.LogEnter("ChangeDictPropsVisibilityAndOrderHelper", "OnEditDictationPropertiesVisibilityAndOrder", "{0}", e.ShowUI);
            if (e.ShowUI)
            {
                throw new NotImplementedException();
            }
        }

        internal void OnEditDictationListColumnsVisibilityAndOrder(EditDictationPropertiesVisibilityAndOrderEventArgs e)
        {
            Trace.LogEnter("ChangeDictPropsVisibilityAndOrderHelper", "OnEditDictationListColumnsVisibilityAndOrder", "{0}", e.ShowUI);
            if (e.ShowUI)
            {
                throw new NotImplementedException();
            }
        }
    }
}
