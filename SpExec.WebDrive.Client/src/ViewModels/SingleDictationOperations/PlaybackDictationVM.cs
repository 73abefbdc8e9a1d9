using System;
using SpExec.WebDrive.Client.Helpers;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    /// <summary>
    /// Fetches the current version of a cloud dictation before it is played back.
    /// </summary>
    public class PlaybackDictationVM
    {
        private readonly IWebDriveViewBase _view;

        public PlaybackDictationVM(IWebDriveViewBase view)
        {
            _view = view;
        }

        /// <summary>Fetches the server's version of the dictation, its audio file too.</summary>
        public bool Playback(string dictationFilePath)
        {
            Trace.LogEnter("PlaybackDictationVM", "Playback", "{0}", dictationFilePath);
            return WebDriveDictation.Perform(_view, dictationFilePath, (dictation, client) => dictation.Download(client, true));
        }
    }
}
