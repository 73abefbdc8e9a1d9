namespace SpExec.WebDrive.Client.Activation.Windows
{
    using System;

    /// <summary>
    /// WebDrive configuration wizard dialog interface.
    /// </summary>
    public interface IWebDriveConfigurationWizard
    {
        /// <summary>
        /// Show parameterized WebDrive dialog.
        /// </summary>
        /// <param name="parentWindowHandle">Parent window to the activation wizard.</param>
        void ShowConfigurationWizard(IntPtr parentWindowHandle);
    }
}
