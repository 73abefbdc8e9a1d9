/*
 * Holds the state of the dictation properties dialog across calls made in order: PrepareDialogBox
 * reads fresh property objects and resets tabs and the canceled flag, ShowDialogBox runs
 * FrmDictationProperties modally, and SaveDictationProperties writes the objects. The form calls
 * back into the internal members to learn which configured properties to show, whether each is
 * required or editable, and to write edited text into every prepared dictation at once. Events let
 * the host veto closing, edit the hidden and ordered identifiers, and start or stop audio
 * playback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;

namespace Zentevik.GALNENIA.SpeechExec.DictPropUI
{
    /// <summary>
    /// The dictation properties dialog: which properties it shows for which role, in which order
    /// and whether locked, and what the user chose. The values edited go into the property
    /// objects of the prepared dictations (all of them when several are shown); saving writes
    /// them, a cancel reads them again from their files.
    /// </summary>
    public class DictationPropertyUI
    {
        private readonly Func<DictationPropertyConfiguration> m_configuration;
        /// <summary>
        /// Extra read-only tabs, each a tab name paired with its names and values arrays; every
        /// PrepareDialogBox clears them, so tabs are added after preparing.
        /// </summary>
        private readonly List<KeyValuePair<string, KeyValuePair<string[], string[]>>> m_namedTabs = new List<KeyValuePair<string, KeyValuePair<string[], string[]>>>();
        /// <summary>
        /// When false, VisibleProperties leaves out MainDocumentFileName.
        /// </summary>
        private bool m_bShowDocument = true;
        private bool m_bBypassLocked;
        private bool m_bAudioPanelVisible;

        public DictationPropertyUI(Func<DictationPropertyConfiguration> configuration)
        {
            m_configuration = configuration;
        }

        public event DictPropDialogButtonPressedEventHandler CloseDialogBox;
        public event EditDictationPropertiesVisibilityAndOrderEventHandler EditDictationPropertiesVisibilityAndOrder;
        public event Action<IDictationProperty> PropertiesLoaded;
        public event Action<bool> AudioCommonPlayButtonClick;
        public event Action AudioStopPlayback;

        public enWorklistUserRoleEnum Role { get; set; }

        /// <summary>The properties shown; null shows all.</summary>
        public List<string> AllowedDictPropIDs { get; set; }

        public List<string> HiddenPropertyIDs { get; set; }

        public List<string> PropertiesOrder { get; set; }

        public bool ShowAsLocked { get; set; }

        public bool ShowAuthorAsLocked { get; set; }

        public bool ShowWelcomeHelp { get; set; }

        public string OKButtonCaption { get; set; }

        public bool OKButtonVisible { get; set; } = true;

        /// <summary>The property whose field gets the focus.</summary>
        public string EditedPropertyID { get; set; }

        /// <summary>
        /// PrepareDialogBox sets it to true, and it stays true unless the form closes with
        /// DialogResult.OK.
        /// </summary>
        public bool DialogCanceled { get; set; }

        /// <summary>The properties of the dictations the dialog was prepared for.</summary>
        public IDictationProperty[] DictationProperties { get; private set; } = new IDictationProperty[0];

        public IDictationProperty DictationProperty
        {
            // Null when nothing is prepared; with several dictations only the first is returned.
            get { return DictationProperties.Length > 0 ? DictationProperties[0] : null; }
        }

        public void PrepareDialogBox(string dictFileSpec, bool showDocument)
        {
            // A single dictation, with the locked display not bypassed.
            PrepareDialogBox(new[] { dictFileSpec }, showDocument, false);
        }

        /// <summary>
        /// Reads the properties of the dictations for the dialog; bypassLocked lets them be edited
        /// although the dialog is asked to show them locked.
        /// </summary>
        public void PrepareDialogBox(string[] dictFileSpecs, bool showDocument, bool bypassLocked)
        {
            // Each call reads new objects from the files, so edits held from an earlier
            // preparation are dropped.
            DictationProperties = dictFileSpecs.Select(s => (IDictationProperty)new DictationProperty(s, m_configuration())).ToArray();
            m_bShowDocument = showDocument;
            m_bBypassLocked = bypassLocked;
            m_namedTabs.Clear();
            // Counts as canceled until a dialog is shown and confirmed.
            DialogCanceled = true;
        }

        /// <summary>A tab of its own that shows the given names and values (read-only).</summary>
        public void AddDictationPropertiesToNamedTab(string tabName, string[] names, string[] values)
        {
            m_namedTabs.Add(new KeyValuePair<string, KeyValuePair<string[], string[]>>(tabName, new KeyValuePair<string[], string[]>(names, values)));
        }

        public void SetAudioPanelVisible(bool visible)
        {
            m_bAudioPanelVisible = visible;
        }

        public void ShowDialogBox(IWin32Window owner)
        {
            ShowDialogBox(owner, false);
        }

        public void ShowDialogBox(IWin32Window owner, bool topMost)
        {
            // Handlers get only the first prepared dictation, or null when none is prepared.
            PropertiesLoaded?.Invoke(DictationProperty);
            // Computed once before the form opens, from the stored text of each visible required
            // property in each dictation: with two dictations and Author required, one empty
            // Author makes it false. With no required property visible it is true.
            bool bAllRequiredFilled = VisibleProperties.Where(isRequired).All(p => DictationProperties.All(d => valueText(d, p.PropertyIdentifier) != ""));
            using (FrmDictationProperties form = new FrmDictationProperties(this, m_namedTabs, m_bAudioPanelVisible))
            {
                form.TopMost = topMost;
                // The form asks before closing; a handler that sets Cancel makes this return
                // false, which keeps the form open.
                form.ButtonPressed += button =>
                {
                    DictPropDialogButtonPressedEventArgs e = new DictPropDialogButtonPressedEventArgs(button, DictationProperties, bAllRequiredFilled);
                    CloseDialogBox?.Invoke(e);
                    return !e.Cancel;
                };
                form.ShowDialog(owner);
                // Any result but OK counts as canceled.
                DialogCanceled = form.DialogResult != DialogResult.OK;
            }
            if (DialogCanceled)
            {
                // Reading again from the files drops the values the form wrote into the objects,
                // so a later save writes what the files already held.
                DictationProperties = DictationProperties.Select(d => (IDictationProperty)new DictationProperty(d.DictationFileName, m_configuration())).ToArray();
            }
        }

        /// <summary>The prepared dictation's properties (with the values edited), else those read from its file.</summary>
        public IDictationProperty getDictationPropertyObject(string dictFileSpec, bool fromCache)
        {
            // Paths are compared ignoring case; a path that was not prepared gets a new object
            // read from its file.
            return DictationProperties.FirstOrDefault(d => string.Equals(d.DictationFileName, dictFileSpec, StringComparison.OrdinalIgnoreCase))
                ?? new DictationProperty(dictFileSpec, m_configuration());
        }

        public void SaveDictationProperties()
        {
            SaveDictationProperties(enPropertySaveMode.Complete, null);
        }

        /// <summary>Writes the properties of the prepared dictations (only those listed, when a list is given).</summary>
        public void SaveDictationProperties(enPropertySaveMode mode, object dictationsToPropertySetOnServer)
        {
            // A null list or any object that is not a sequence of strings means every prepared
            // dictation is written.
            IEnumerable<string> only = dictationsToPropertySetOnServer as IEnumerable<string>;
            foreach (IDictationProperty dict in DictationProperties)
            {
                // A listed path that differs only in case still matches.
                if (only == null || only.Contains(dict.DictationFileName, StringComparer.OrdinalIgnoreCase))
                {
                    dict.SaveDictationProperties(mode);
                }
            }
        }

        #region what the dialog shows

        /// <summary>The configured properties shown: allowed, not hidden, in the given order.</summary>
        internal IEnumerable<DictationPropertyInformation> VisibleProperties
        {
            get
            {
                // Identifiers missing from the order list sort after all listed ones and keep
                // their configured order, because OrderBy is stable: with order [B] and configured
                // A, B, C the result is B, A, C.
                List<string> order = PropertiesOrder ?? new List<string>();
                // A null allowed or hidden list filters nothing.
                return m_configuration().Properties
                    .Where(p => AllowedDictPropIDs == null || AllowedDictPropIDs.Contains(p.PropertyIdentifier))
                    .Where(p => HiddenPropertyIDs == null || !HiddenPropertyIDs.Contains(p.PropertyIdentifier))
                    .Where(p => m_bShowDocument || p.PropertyIdentifier != "MainDocumentFileName")
                    .OrderBy(p => order.Contains(p.PropertyIdentifier) ? order.IndexOf(p.PropertyIdentifier) : int.MaxValue)
                    .ToList();
            }
        }

        internal bool isRequired(DictationPropertyInformation info)
        {
            // Every role other than Author uses the transcriptionist flags.
            return Role == enWorklistUserRoleEnum.Author ? info.RequiredByAuthor : info.RequiredByTranscriptionist;
        }

        internal bool isEditable(DictationPropertyInformation info)
        {
            // The locked display overrides the configured flags unless bypassLocked was given;
            // ShowAuthorAsLocked locks only the Author field.
            return (!ShowAsLocked || m_bBypassLocked)
                && (Role == enWorklistUserRoleEnum.Author ? info.EditableByAuthor : info.EditableByTranscriptionist)
                && !(ShowAuthorAsLocked && info.PropertyIdentifier == "Author");
        }

        /// <summary>The value the dictations share, "" when they differ.</summary>
        internal string sharedValueText(string propertyIdentifier)
        {
            string[] values = DictationProperties.Select(d => valueText(d, propertyIdentifier)).Distinct().ToArray();
            // With no prepared dictations the array is empty, which also yields "".
            return values.Length == 1 ? values[0] : "";
        }

        /// <summary>Sets the value (typed as configured) in all prepared dictations.</summary>
        internal void setValue(string propertyIdentifier, string text)
        {
            // The text is converted to the identifier's configured type; when convert returns
            // null, the raw text is stored instead.
            object value = DictController.DictationProperty.convert(text, DictController.DictationProperty.typeOf(propertyIdentifier, m_configuration()));
            foreach (IDictationProperty dict in DictationProperties)
            {
                // The same value goes into every prepared dictation, so one edited field
                // overwrites that property in all of them.
                dict.SetCustomProperty(propertyIdentifier, value ?? text);
            }
        }

        internal void raiseAudio(bool? specialInstruction)
        {
            // A value starts playback and is passed on to the handlers as it is; null stops
            // playback.
            if (specialInstruction.HasValue) AudioCommonPlayButtonClick?.Invoke(specialInstruction.Value);
            else AudioStopPlayback?.Invoke();
        }

        internal void raiseEditVisibilityAndOrder()
        {
            // The lists go out as comma-joined text, with a null list sent as empty text.
            EditDictationPropertiesVisibilityAndOrderEventArgs e = new EditDictationPropertiesVisibilityAndOrderEventArgs
            {
                HiddenProperties = string.Join(",", HiddenPropertyIDs ?? new List<string>()),
                PropertiesOrder = string.Join(",", PropertiesOrder ?? new List<string>()),
            };
            EditDictationPropertiesVisibilityAndOrder?.Invoke(e);
            // Both returned strings are parsed by HiddenDictPropertiesInfo, the order list
            // included, and replace the current lists.
            HiddenPropertyIDs = new HiddenDictPropertiesInfo(e.HiddenProperties).HiddenPropertyIDs;
            PropertiesOrder = new HiddenDictPropertiesInfo(e.PropertiesOrder).HiddenPropertyIDs;
        }

        private static string valueText(IDictationProperty dict, string propertyIdentifier)
        {
            object value = null;
            dict.GetCustomProperty(propertyIdentifier, false, ref value);
            // Without typing the stored text comes back; any value that is not a string counts as
            // "", which is what the required check and sharedValueText compare.
            return value as string ?? "";
        }

        #endregion
    }
}
