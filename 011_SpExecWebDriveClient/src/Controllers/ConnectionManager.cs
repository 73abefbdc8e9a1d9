namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// Whether the client is connected to the cloud server. It is offline until a connection is
    /// made (W17: connecting is not joined yet).
    /// </summary>
    public class ConnectionManager
    {
        public bool IsOffline { get; private set; } = true;
    }
}
