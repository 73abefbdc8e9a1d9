using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Interfaces
{
    public delegate void Conversion_EventHandler(ref ConversionEventArg a_oEventArg);

    public delegate void RecognitionDone_EventHandler(RecognitionDoneEventArg a_oEventArg);

    /// <summary>
    /// A speech recognition engine plug-in: it asks its host to convert the audio it cannot
    /// read, and reports when a recognition is done.
    /// </summary>
    public interface IRecognizerEngine
    {
        event Conversion_EventHandler Conversion;

        event RecognitionDone_EventHandler RecognitionDone;

        /// <summary>The format the engine reads for audio of the source format.</summary>
        void GetAcceptedFormat(WAVEFORMATEX sourceFormat, out WAVEFORMATEX acceptedFormat, ref SConversionStruct conversionData);
    }

    /// <summary>One file to convert for the engine: the source and the converted copy.</summary>
    public struct SConversionStruct
    {
        public string m_sSourceFileName;
        public string m_sConvertedFileName;
    }

    /// <summary>The files an engine asks its host to convert; Cancel stops the recognition.</summary>
    public class ConversionEventArg
    {
        public ConversionEventArg(IRecognizerEngine recognizerEngine, SConversionStruct[] conversionDataList)
        {
            RecognizerEngine = recognizerEngine;
            m_oConversionDataList = conversionDataList;
        }

        public IRecognizerEngine RecognizerEngine { get; private set; }

        public SConversionStruct[] m_oConversionDataList;

        public bool Cancel { get; set; }
    }

    public class RecognitionDoneEventArg
    {
    }
}
