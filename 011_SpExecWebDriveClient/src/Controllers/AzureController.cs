namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// The client's hold on the cloud service: the address of its broker server, which account
    /// creation talks to. It is set when the connection is made (W17: connecting is not joined yet).
    /// </summary>
    public static class AzureController
    {
        public static string BrokerServerAddress { get; set; }
    }
}
