using System;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using SpExec.Core.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// Training of the engine's user profiles.
    /// </summary>
    public sealed class TrainManager
    {
        private static readonly TrainManager _instance = new TrainManager();

        public static TrainManager I
        {
            get { return _instance; }
        }

        /// <summary>Raised before a training starts; a handler may cancel it.</summary>
        public event TemplatedVoidDelegate<CancelEventArgs> TrainUserStartingPreview;

        public void TrainUser(IWindow owner, DragonProfile profile, Action trainingFinished = null)
        {
            var e = new CancelEventArgs();
            TrainUserStartingPreview?.Invoke(e);
            if (e.Cancel)
            {
                return;
            }
            throw new NotImplementedException("W16: profile training is not joined yet.");
        }

        public bool IsProfileTrained(string profileFolder, string userName, int speaker)
        {
            throw new NotImplementedException("W16: profile training is not joined yet.");
        }

        public bool IsAudioSetupForOpenedProfile(IWindow owner)
        {
            throw new NotImplementedException("W16: profile training is not joined yet.");
        }
    }
}
