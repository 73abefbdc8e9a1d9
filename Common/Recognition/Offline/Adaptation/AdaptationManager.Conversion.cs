using System;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
    /// <summary>
    /// The audio conversion an adaptation asks its host for, and the host's answers; the profile
    /// settings the host hands on.
    /// </summary>
    public sealed partial class AdaptationManager
    {
        /// <summary>Reads and writes the properties of the adapted dictations.</summary>
        public DictationPropertyController DictPropControl { get; set; }

        /// <summary>The profile of the SR settings.</summary>
        public DragonProfile UsedProfile { get; set; }

        public bool IsRoamingUsed { get; set; }

        public string RoamingPath { get; private set; }

        public string RoamingProfileSubfolder { get; private set; }

        /// <summary>Whether all roaming profiles are adapted, not only the one of the SR settings.</summary>
        public bool IsAllRoamingProfileUsed { get; private set; }

        public void SetRoamingPath(string roamingPath, string roamingProfileSubfolder, bool isAllRoamingProfileUsed)
        {
            RoamingPath = roamingPath;
            RoamingProfileSubfolder = roamingProfileSubfolder;
            IsAllRoamingProfileUsed = isAllRoamingProfileUsed;
        }

        /// <summary>Asks the host to convert the dictation to the format the engine reads.</summary>
        public event TemplatedVoidTwoParamsDelegate<string, WAVEFORMATEX> ConversionStart;

        public void ConversionProgressChanged(int progress, ref bool isCancel)
        {
            throw new NotImplementedException("W16: converting audio for adaptation is not joined yet.");
        }

        public void ConversionFinished()
        {
            throw new NotImplementedException("W16: converting audio for adaptation is not joined yet.");
        }

        public void ConversionFailed(Exception ex)
        {
            throw new NotImplementedException("W16: converting audio for adaptation is not joined yet.");
        }
    }
}
