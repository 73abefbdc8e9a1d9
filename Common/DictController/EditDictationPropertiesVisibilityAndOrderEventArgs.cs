using System;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    public delegate void EditDictationPropertiesVisibilityAndOrderEventHandler(EditDictationPropertiesVisibilityAndOrderEventArgs e);

    /// <summary>
    /// Asks which dictation properties (or list columns) are hidden and in which order they show,
    /// each as a ","-separated list of identifiers; with ShowUI the user edits them.
    /// </summary>
    public class EditDictationPropertiesVisibilityAndOrderEventArgs : EventArgs
    {
        public string HiddenProperties { get; set; }

        public string PropertiesOrder { get; set; }

        /// <summary>The columns of the dictation list, when the list asks.</summary>
        public object GridColumns { get; set; }

        public bool ShowUI { get; set; } = true;
    }
}
