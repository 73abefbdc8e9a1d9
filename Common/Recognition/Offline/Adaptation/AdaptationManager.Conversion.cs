using System;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
    /// <summary>
    /// The audio conversion an adaptation asks its host for, and the host's answers.
    /// </summary>
    public sealed partial class AdaptationManager
    {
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
