namespace SpExec.WebDrive.Client.Activation.Web
{
    /// <summary>
    /// The connection of the activation pages to the cloud server's web service (the Worklist
    /// only names it).
    /// </summary>
    public class WebDriveWrapper
    {
    }
}
