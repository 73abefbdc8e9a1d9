using System;
using System.Threading;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.AutoRefresh
{
    /// <summary>
    /// Asks for a refresh of the cloud folder shown once its refresh period has passed: it ticks
    /// at the configuration's tick interval, counts the time while refreshing is enabled, and
    /// raises RefreshRequested when the count reaches the refresh period (then counts anew).
    /// </summary>
    public class WebDriveAutoRefresher
    {
        private IWebDriveAutoRefresherConfiguration _configuration;
        private Timer _timer;
        private int _elapsed;

        public event Action RefreshRequested;

        public void Initialize(IWebDriveAutoRefresherConfiguration configuration)
        {
            _configuration = configuration;
        }

        public void Start()
        {
            _timer = new Timer(s => Tick(), null, _configuration.TickInterval, _configuration.TickInterval);
        }

        /// <summary>Counts the period anew (after a refresh made otherwise).</summary>
        public void Reset()
        {
            Interlocked.Exchange(ref _elapsed, 0);
        }

        public void Deinitialize()
        {
            Timer timer = Interlocked.Exchange(ref _timer, null);
            timer?.Dispose();
        }

        internal void Tick()
        {
            if (!_configuration.IsRefreshEnabled)
            {
                return;
            }
            if (Interlocked.Add(ref _elapsed, _configuration.TickInterval) >= _configuration.RefreshPeriod)
            {
                Reset();
                RefreshRequested?.Invoke();
            }
        }
    }
}
