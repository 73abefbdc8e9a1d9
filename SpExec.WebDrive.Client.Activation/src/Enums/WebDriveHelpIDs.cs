namespace SpExec.WebDrive.Client.Activation.Enums
{
    /// <summary>
    /// WebDrive Help IDs.
    /// </summary>
    public static class WebDriveHelpIDs
    {
        /// <summary>
        /// The help id for WebDriveActivation.
        /// </summary>
        public const int WebDriveActivation = 136;

        /// <summary>
        /// The help id for WebDriveChangeAccount.
        /// </summary>
        public const int WebDriveChangeAccount = 137;

        /// <summary>
        /// The help id for WebDriveSettings.
        /// </summary>
        public const int WebDriveSettings = 138;
    }
}
