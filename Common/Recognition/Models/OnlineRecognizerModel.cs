using System;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Models
{
    /// <summary>
    /// The engine's state while a dictation is recognised online, and its playback of the
    /// recognised audio.
    /// </summary>
    public sealed class OnlineRecognizerModel
    {
        private static readonly OnlineRecognizerModel _instance = new OnlineRecognizerModel();

        public static OnlineRecognizerModel I
        {
            get { return _instance; }
        }

        public RecognitionState RecognitionState { get; private set; }

        public void Initialize()
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }

        public void PrepareRecognition()
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }

        public void UnprepareRecognition()
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }

        public void Play(int startPosition, int endPosition)
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }

        public void Stop()
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }
    }
}
