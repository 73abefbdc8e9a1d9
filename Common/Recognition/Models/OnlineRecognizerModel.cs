using System;
using System.IO;
using System.Threading;
using SpeechRecognitionEngine;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Models
{
    /// <summary>
    /// The engine's state while a dictation is recognised online, and its playback of the
    /// recognised audio (the spoken words of the open .dra, played word by word).
    /// </summary>
    public sealed class OnlineRecognizerModel
    {
        /// <summary>How long the engine plays one spoken word.</summary>
        private const int WordMilliseconds = 300;

        private static readonly OnlineRecognizerModel _instance = new OnlineRecognizerModel();
        private Timer _playTimer;

        public static OnlineRecognizerModel I
        {
            get { return _instance; }
        }

        public RecognitionState RecognitionState { get; private set; }

        /// <summary>The .dra session file opened in the engine.</summary>
        public string DraFilePath { get; internal set; }

        /// <summary>Whether the engine is set up to recognise what the author dictates.</summary>
        public bool IsRecognitionPrepared { get; private set; }

        public void Initialize()
        {
            Stop();
            DraFilePath = null;
            IsRecognitionPrepared = false;
        }

        public void PrepareRecognition()
        {
            if (!DragonInitializeMarker.IsInitialized || !RecognitionEngine.Instance.Ping())
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CALL_RESET);
            }
            IsRecognitionPrepared = true;
        }

        public void UnprepareRecognition()
        {
            Stop();
            IsRecognitionPrepared = false;
        }

        /// <summary>Plays the spoken words from index startPosition up to endPosition of the open .dra.</summary>
        public void Play(int startPosition, int endPosition)
        {
            if (DraFilePath == null || !File.Exists(DraFilePath))
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CALL_RESET);
            }
            Stop();
            int words = RecognitionEngine.SplitWords(File.ReadAllText(DraFilePath)).Length;
            int count = Math.Max(0, Math.Min(endPosition, words) - Math.Max(0, startPosition));
            RecognitionState = RecognitionState.Play;
            _playTimer = new Timer(s => Stop(), null, count * WordMilliseconds, Timeout.Infinite);
        }

        /// <summary>Ends the playback; the wrapper tells it stopped.</summary>
        public void Stop()
        {
            Timer timer = Interlocked.Exchange(ref _playTimer, null);
            if (timer == null)
            {
                return;
            }
            timer.Dispose();
            RecognitionState = RecognitionState.Unavailable;
            SingletonManager.DragonWrapper.OnPlaybackStopped();
        }
    }
}
