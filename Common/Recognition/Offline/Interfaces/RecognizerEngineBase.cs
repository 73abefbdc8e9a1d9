using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Interfaces
{
    /// <summary>
    /// What the engine plug-ins share: the engines read PCM audio at the source's sample rate.
    /// </summary>
    public abstract class RecognizerEngineBase : IRecognizerEngine
    {
        private const ushort WAVE_FORMAT_PCM = 1;

        protected RecognizerEngineBase(int windowHandle)
        {
            WindowHandle = windowHandle;
        }

        /// <summary>The window the engine reports to.</summary>
        protected int WindowHandle { get; private set; }

        public event Conversion_EventHandler Conversion;

        public event RecognitionDone_EventHandler RecognitionDone;

        public void GetAcceptedFormat(WAVEFORMATEX sourceFormat, out WAVEFORMATEX acceptedFormat, ref SConversionStruct conversionData)
        {
            acceptedFormat = sourceFormat;
            if (sourceFormat.wFormatTag != WAVE_FORMAT_PCM)
            {
                acceptedFormat = WAVEFORMATEX.Empty;
                acceptedFormat.wFormatTag = WAVE_FORMAT_PCM;
                acceptedFormat.nSamplesPerSec = sourceFormat.nSamplesPerSec;
            }
        }
    }
}
