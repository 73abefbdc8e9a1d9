namespace SpExec.WebDrive.Client.Activation.Configuration.Windows
{
    /// <summary>
    /// The WebDrive settings window as its pages use it.
    /// </summary>
    public interface IWebDriveConfigurationWindow
    {
        void ShowWarning(string message);
    }
}
