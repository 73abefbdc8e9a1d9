using System;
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

        public bool Playback(string dictationFilePath)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }
}
