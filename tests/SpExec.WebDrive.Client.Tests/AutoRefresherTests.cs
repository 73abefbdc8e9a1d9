/*
 * Drives WebDriveAutoRefresher by hand with Tick calls instead of a timer, so the elapsed time
 * counted against the refresh period can be traced tick by tick.
 */
using SpExec.WebDrive.Client.AutoRefresh;
using SpExec.WebDrive.Client.Interfaces;
using Xunit;

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>The background refresh of the cloud folder shown.</summary>
    public class AutoRefresherTests
    {
        private class Configuration : IWebDriveAutoRefresherConfiguration
        {
            public int TickInterval => 1000;
            public int RefreshPeriod => 3000;
            public bool IsRefreshEnabled { get; set; } = true;
        }

        [Fact]
        public void RefreshIsRequestedOncePerPeriodOnlyWhileEnabled()
        {
            var configuration = new Configuration();
            var refresher = new WebDriveAutoRefresher();
            refresher.Initialize(configuration);
            int requests = 0;
            refresher.RefreshRequested += () => requests++;

            // With 1000 ms ticks and a 3000 ms period, every third tick requests a refresh: six
            // ticks give two requests.
            for (int i = 0; i < 6; i++) refresher.Tick();
            Assert.Equal(2, requests);

            configuration.IsRefreshEnabled = false;
            // While refresh is disabled, no tick requests anything.
            for (int i = 0; i < 6; i++) refresher.Tick();
            Assert.Equal(2, requests);

            configuration.IsRefreshEnabled = true;
            refresher.Tick();
            // After Reset only two ticks, 2000 ms, have counted, which is short of the 3000 ms
            // period, so no request follows.
            refresher.Reset();
            refresher.Tick();
            refresher.Tick();
            Assert.Equal(2, requests);
        }
    }
}
