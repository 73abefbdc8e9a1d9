/*
 * Defines two small data holders for the adaptation forms. VocabularyExtensionAddTypeInfo pairs an
 * integer add-type code with the text shown for that choice.
 * ResetAdaptationDictationsStateThreadParam bundles the processed dictations, a progress form and
 * an adaptation manager into one object, so they can be passed along as a single value.
 */
using Zentevik.GALNENIA.SpeechExec.Global.Data;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.ViewModel;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using System.Windows;
using System.Windows.Forms;
using UICommon = Zentevik.GALNENIA.SpeechExec.UICommon;

// ReSharper disable once CheckNamespace
namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
    /// <summary>
    /// Helper class to associate UI choice with a type of addition
    /// </summary>
    internal class VocabularyExtensionAddTypeInfo
    {
        /// <summary>
        /// A plain int code for the add type; the shown code places no range on it.
        /// </summary>
        public int VocabularyExtensionAddType { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// The param for the ResetAdaptationDictationsState method
    /// </summary>
    internal class ResetAdaptationDictationsStateThreadParam
    {
        /// <summary>
        /// Stores the three references exactly as given, with no null checks, so a null argument
        /// stays null in its property.
        /// </summary>
        internal ResetAdaptationDictationsStateThreadParam(DictController.IDictationProperty[] processedDictations,
            FrmProgress progressForm,
            AdaptationManager adaptationManager)
        {
            Trace.LogEnter();
            ProgressForm = progressForm;
            ProcessedDictations = processedDictations;
            AdaptationManager = adaptationManager;
        }
        /// <summary>
        /// Only the constructor assigns these private setters, so the bundle does not change after
        /// it is created.
        /// </summary>
        internal DictController.IDictationProperty[] ProcessedDictations { get; private set; }
        internal FrmProgress ProgressForm { get; private set; }
        internal AdaptationManager AdaptationManager { get; private set; }
    }
}
