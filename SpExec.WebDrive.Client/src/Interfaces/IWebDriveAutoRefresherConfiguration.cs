namespace SpExec.WebDrive.Client.Interfaces
{
    /// <summary>
    /// When the background refresh of the cloud folders runs (periods in milliseconds).
    /// </summary>
    public interface IWebDriveAutoRefresherConfiguration
    {
        int TickInterval { get; }

        int RefreshPeriod { get; }

        bool IsRefreshEnabled { get; }
    }
}
