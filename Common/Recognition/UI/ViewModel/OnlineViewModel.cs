using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SpeechRecognitionEngine;
using SpeechExec.Controls.Wpf.Toolbar.ItemsControls;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel
{
    /// <summary>
    /// What the online recognition window shows and does: the open dictation (.dra and its
    /// document), its priority, e-mail and auto-save options and the dictation properties panel.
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

        /// <summary>The open .dra session (the spoken words) and its document.</summary>
        public string DraFilePath { get; private set; }

        public string DocumentPath { get; private set; }

        /// <summary>The recognised text of the document.</summary>
        public string Text { get; set; }

        /// <summary>While set, what the author says is recognised into the document.</summary>
        public bool IsRecording { get; private set; }

        /// <summary>Opens the session: the document's text, else the template's.</summary>
        public void OpenDictation(string draFilePath, string documentPath, IDictionary<string, string> dictationPropertyValues)
        {
            DraFilePath = draFilePath;
            DocumentPath = documentPath;
            Text = File.Exists(documentPath) ? File.ReadAllText(documentPath)
                : !string.IsNullOrEmpty(TemplateDocumentPath) && File.Exists(TemplateDocumentPath) ? File.ReadAllText(TemplateDocumentPath) : string.Empty;
        }

        /// <summary>Acts as if the user pressed a recorder toolbar button.</summary>
        public void SimulateAction(RecorderToolbarItems item, bool isChecked, bool isOnlyInner)
        {
            if (item == RecorderToolbarItems.Record)
            {
                IsRecording = isChecked && !IsReadOnly;
            }
        }

        /// <summary>The author's spoken words join the session's audio and, recognised, its text.</summary>
        public void Dictate(string spokenWords)
        {
            if (!IsRecording || DraFilePath == null)
            {
                return;
            }
            string recognised = RecognitionEngine.Instance.RecognizeText(SingletonManager.DragonWrapper.ActualDragonProfile.Name, spokenWords);
            File.AppendAllText(DraFilePath, spokenWords + " ");
            Text = string.IsNullOrEmpty(Text) ? recognised : Text.TrimEnd() + " " + recognised;
        }

        /// <summary>Saves the document and the session; a new session's .dra is created.</summary>
        public void SaveDictation()
        {
            if (!File.Exists(DraFilePath))
            {
                File.WriteAllText(DraFilePath, string.Empty);
            }
            File.WriteAllText(DocumentPath, Text ?? string.Empty);
        }

        /// <summary>Writes the session's audio beside it as a .wav, and its text to the document given.</summary>
        public void ExtractDictation(string audioDraPath, string rtfPath)
        {
            File.Copy(audioDraPath, Path.ChangeExtension(audioDraPath, "wav"), true);
            if (string.Equals(audioDraPath, DraFilePath, StringComparison.OrdinalIgnoreCase))
            {
                File.WriteAllText(rtfPath, Text ?? string.Empty);
            }
            else if (!File.Exists(rtfPath))
            {
                File.WriteAllText(rtfPath, RecognitionEngine.Instance.RecognizeText(CurrentProfile.Name, File.ReadAllText(audioDraPath)));
            }
        }
    }
}
