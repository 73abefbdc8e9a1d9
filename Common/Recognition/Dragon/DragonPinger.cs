using System;
using System.Threading;
using SpeechRecognitionEngine;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// Checks that the speech recognizer still responds; when started, it checks every few
    /// seconds and keeps the last answer in IsAlive.
    /// </summary>
    public sealed class DragonPinger
    {
        private const int PingPeriodMs = 5000;
        private Timer _timer;

        public DragonPinger() : this(false) { }

        public DragonPinger(bool startPinging)
        {
            IsAlive = true;
            if (startPinging)
            {
                _timer = new Timer(s => PingDragon(), null, 0, PingPeriodMs);
            }
        }

        public bool IsAlive { get; private set; }

        public bool PingDragon()
        {
            IsAlive = RecognitionEngine.Instance.Ping();
            return IsAlive;
        }

        public void Stop()
        {
            Timer timer = Interlocked.Exchange(ref _timer, null);
            timer?.Dispose();
        }
    }
}
