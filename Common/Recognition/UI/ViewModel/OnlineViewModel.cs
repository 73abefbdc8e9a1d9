using System;
using System.Collections.Generic;
using System.Drawing;
using SpeechExec.Controls.Wpf.Toolbar.ItemsControls;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel
{
    /// <summary>
    /// What the online recognition window shows and does: the open dictation (.dra and its
    /// document), its priority, e-mail and auto-save options and the dictation properties panel.
    /// Dictating into it needs the recognition engine, which is not part of this build.
    /// </summary>
    public class OnlineViewModel
    {
        /// <summary>Asks the host to show the properties of the dictation (its .dra path).</summary>
        public event Action<string> ShowDicationPropertiesDialog;

        /// <summary>Asks the host to e-mail the document (RTF path, plain text).</summary>
        public event Action<string, string> EmailDocument;

        /// <summary>The recognition profile the window dictates with.</summary>
        public DragonProfile CurrentProfile { get; set; }

        public EmailDocumentOption EmailOption { get; set; }

        public bool IsRecordCustomColorsVisible { get; set; }

        public Color RtfRecordingBackColor { get; set; }

        /// <summary>The template the document starts from; empty for none.</summary>
        public string TemplateDocumentPath { get; set; }

        public bool HasDisplayedDictationProperties { get; set; }

        public bool IsDictationPropertiesPanelVisible { get; set; }

        /// <summary>The view model of the dictation properties panel.</summary>
        public object DictationPropertiesVM { get; set; }

        /// <summary>Seconds between automatic saves, and before the first one after opening.</summary>
        public int AutoSaveTime { get; set; }

        public int AutoSaveTimeAfterOpen { get; set; }

        public bool IsAutoSaveEnabled { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsEmailDocumentEnabled { get; set; }

        /// <summary>The priority the user set in the window.</summary>
        public int Priority { get; set; }

        /// <summary>Shows the dictation's priority on the priority button.</summary>
        public int PriorityButtonValue
        {
            get { return Priority; }
            set { Priority = value; }
        }

        /// <summary>Starts a session: nothing is open yet and nothing is saved automatically.</summary>
        public void Initialize()
        {
            TemplateDocumentPath = "";
            IsAutoSaveEnabled = false;
        }

        /// <summary>Ends the session: the host's handlers are dropped.</summary>
        public void DeInitialize()
        {
            ShowDicationPropertiesDialog = null;
            EmailDocument = null;
            IsAutoSaveEnabled = false;
        }

        /// <summary>Opens the recognition engine with the current profile.</summary>
        public bool OpenUser(RecognitionHelper.InitializingFor initializingFor)
        {
            return RecognitionHelper.InitializeDragonWithProgress(CurrentProfile, initializingFor);
        }

        public void OpenDictation(string draFilePath, string documentPath, IDictionary<string, string> dictationPropertyValues)
        {
            throw new NotImplementedException("W16: online recognition needs the recognition engine.");
        }

        /// <summary>Acts as if the user pressed a recorder toolbar button.</summary>
        public void SimulateAction(RecorderToolbarItems item, bool isChecked, bool isOnlyInner)
        {
            throw new NotImplementedException("W16: online recognition needs the recognition engine.");
        }

        public void SaveDictation()
        {
            throw new NotImplementedException("W16: online recognition needs the recognition engine.");
        }

        public void ExtractDictation(string audioDraPath, string rtfPath)
        {
            throw new NotImplementedException("W16: online recognition needs the recognition engine.");
        }
    }
}
