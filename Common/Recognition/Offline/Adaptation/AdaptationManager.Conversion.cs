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

        /// <summary>The progress (0-100) of the conversion the host runs; -1 while none runs.</summary>
        public int ConversionProgress { get; private set; } = -1;

        /// <summary>Set to stop the running conversion at its next progress report.</summary>
        public bool IsConversionCancelled { get; set; }

        /// <summary>Why the last conversion failed; null after a finished one.</summary>
        public Exception ConversionError { get; private set; }

        public void ConversionProgressChanged(int progress, ref bool isCancel)
        {
            ConversionProgress = progress;
            isCancel = isCancel || IsConversionCancelled;
        }

        public void ConversionFinished()
        {
            ConversionProgress = -1;
            ConversionError = null;
        }

        public void ConversionFailed(Exception ex)
        {
            ConversionProgress = -1;
            ConversionError = ex;
        }
    }
}
