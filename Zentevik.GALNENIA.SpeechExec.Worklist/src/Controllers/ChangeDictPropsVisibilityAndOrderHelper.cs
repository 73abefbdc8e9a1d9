using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Answers which dictation properties (dialog) or list columns are hidden and in which order;
    /// without a window asked for, the given lists stay (empty: all shown in their own order).
    /// With one, the user chooses them (<see cref="FrmVisibilityAndOrder"/>); on OK the event
    /// arguments carry the choice, on cancel they stay as given.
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
                edit(e, WLStrings.TEXT_DICTATION_PROPERTIES_VISIBILITY_AND_ORDER,
                    DictContWrapper.AllDictPropInfos.Select(p => new KeyValuePair<string, string>(p.PropertyIdentifier, p.DisplayName)));
            }
        }

        internal void OnEditDictationListColumnsVisibilityAndOrder(EditDictationPropertiesVisibilityAndOrderEventArgs e)
        {
            Trace.LogEnter("ChangeDictPropsVisibilityAndOrderHelper", "OnEditDictationListColumnsVisibilityAndOrder", "{0}", e.ShowUI);
            if (e.ShowUI)
            {
                edit(e, WLStrings.TEXT_DICTATION_LIST_COLUMNS,
                    ((e.GridColumns as GridColumnCollection) ?? new GridColumnCollection()).Select(c => new KeyValuePair<string, string>(c.UniqueID, c.Caption)));
            }
        }

        private static void edit(EditDictationPropertiesVisibilityAndOrderEventArgs e, string title, IEnumerable<KeyValuePair<string, string>> items)
        {
            using (var form = new FrmVisibilityAndOrder(title, items, e.HiddenProperties, e.PropertiesOrder))
            {
                if (form.ShowDialog(FormManager.I.TopMostForm) == DialogResult.OK)
                {
                    e.HiddenProperties = form.HiddenProperties;
                    e.PropertiesOrder = form.PropertiesOrder;
                }
            }
        }
    }
}
