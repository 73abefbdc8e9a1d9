namespace SpExec.WebDrive.Client.WebDriveServer
{
    /// <summary>
    /// Actions a WebDrive server fault offers the user (a data contract of the server service);
    /// carried in GenericFaultDetail.
    /// </summary>
    public partial class ActionsToProvide
    {
    }
}
