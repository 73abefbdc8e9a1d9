using System;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using SpExec.Core.UI;
using SpeechRecognitionEngine;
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
            // The engine's training dialog: the user reads out a text, the profile learns its words.
            if (!RecognitionEngine.Instance.ProfileExists(profile?.Name))
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR);
            }
            string readText = EngineDialog.Ask(owner, "Train " + profile.Name, true);
            if (readText == null)
            {
                return;
            }
            RecognitionEngine.Instance.Train(profile.Name, readText);
            trainingFinished?.Invoke();
        }

        public bool IsProfileTrained(string profileFolder, string userName, int speaker)
        {
            return RecognitionEngine.Instance.IsTrained(userName);
        }

        /// <summary>The opened profile has a dictation source to record from.</summary>
        public bool IsAudioSetupForOpenedProfile(IWindow owner)
        {
            DragonProfile profile = SingletonManager.DragonWrapper.ActualDragonProfile;
            return profile != null && RecognitionEngine.Instance.GetSources(profile.Name).Length > 0;
        }
    }
}
