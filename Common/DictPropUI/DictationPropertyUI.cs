using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.DictPropUI
{
    /// <summary>
    /// The dictation properties dialog: which properties it shows for which role, in which order
    /// and whether locked, and what the user chose. Showing and editing (job W10) come with that
    /// job.
    /// </summary>
    public class DictationPropertyUI
    {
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

        public bool DialogCanceled { get; set; }

        /// <summary>The properties of the dictations the dialog was prepared for.</summary>
        public IDictationProperty[] DictationProperties { get; private set; } = new IDictationProperty[0];

        public IDictationProperty DictationProperty
        {
            get { return DictationProperties.Length > 0 ? DictationProperties[0] : null; }
        }

        public void PrepareDialogBox(string dictFileSpec, bool showDocument) { throw new NotImplementedException(); }
        public void PrepareDialogBox(string[] dictFileSpecs, bool showDocument, bool openReadOnly) { throw new NotImplementedException(); }
        public void AddDictationPropertiesToNamedTab(string tabName, string[] names, string[] values) { throw new NotImplementedException(); }
        public void SetAudioPanelVisible(bool visible) { throw new NotImplementedException(); }
        public void ShowDialogBox(IWin32Window owner) { throw new NotImplementedException(); }
        public void ShowDialogBox(IWin32Window owner, bool topMost) { throw new NotImplementedException(); }
        public IDictationProperty getDictationPropertyObject(string dictFileSpec, bool fromCache) { throw new NotImplementedException(); }
        public void SaveDictationProperties() { throw new NotImplementedException(); }
        public void SaveDictationProperties(enPropertySaveMode mode, object dictationsToPropertySetOnServer) { throw new NotImplementedException(); }
    }
}
