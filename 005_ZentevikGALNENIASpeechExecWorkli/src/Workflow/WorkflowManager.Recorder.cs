using System;
using SpExec.Controls.Wpf.Common.ViewModels;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        // The recognition window's property panel (W16) and the recorder's standby warning (W7)
        // come with those jobs.

        private static void SaveCustomDictationProperties(IDictationProperty dictProp, DictationPropertiesVM dictPropsVM, string[] displayedProperties) { throw new NotImplementedException(); }

        private static void UpdateDictProps(DictationPropertiesVM dictPropsVM, string[] displayedProperties, string fileName) { throw new NotImplementedException(); }

        private static void DisplaySpeechOneRecStbyWarningIfNeeded() { throw new NotImplementedException(); }
    }
}
