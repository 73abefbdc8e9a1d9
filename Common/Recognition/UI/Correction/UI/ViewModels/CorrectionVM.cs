using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.ViewModels
{
    /// <summary>
    /// What the correction window shows and does: the recognised document and its audio, the
    /// dictation properties panel and the automatic save.
    /// </summary>
    public class CorrectionVM
    {
        /// <summary>Asks the host to show the properties of the dictation (its path).</summary>
        public event Action<string> ShowDicationPropertiesDialog;

        /// <summary>Asks the host how many words the auto-backspace removes.</summary>
        public event Func<int> RequestAutoBackspaceWordsCount;

        public bool HasDisplayedDictationProperties { get; set; }

        public bool IsDictationPropertiesPanelVisible { get; set; }

        /// <summary>The view model of the dictation properties panel.</summary>
        public object DictationPropertiesVM { get; set; }

        public string AudioFilePath { get; private set; }

        public string DocumentFilePath { get; private set; }

        /// <summary>Seconds before the first automatic save and between the later ones.</summary>
        public int AutoSaveTimeAfterOpen { get; private set; }

        public int AutoSaveTime { get; private set; }

        /// <summary>Opens the audio and its document; false when either file is missing.</summary>
        public bool Open(string audioFilePath, string documentFilePath)
        {
            if (!File.Exists(audioFilePath) || !File.Exists(documentFilePath))
            {
                return false;
            }
            AudioFilePath = audioFilePath;
            DocumentFilePath = documentFilePath;
            return true;
        }

        public void InitializeAutoSaveTimer(int secondsAfterOpen, int secondsPeriod)
        {
            AutoSaveTimeAfterOpen = secondsAfterOpen;
            AutoSaveTime = secondsPeriod;
        }

        public void Close()
        {
            AudioFilePath = null;
            DocumentFilePath = null;
        }

        /// <summary>Drops the host's handlers.</summary>
        public void DeInitialize()
        {
            ShowDicationPropertiesDialog = null;
            RequestAutoBackspaceWordsCount = null;
        }
    }
}
