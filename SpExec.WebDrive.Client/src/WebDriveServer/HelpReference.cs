namespace SpExec.WebDrive.Client.WebDriveServer
{
    /// <summary>
    /// Help reference of a WebDrive server fault (a data contract of the server service); carried
    /// in GenericFaultDetail.
    /// </summary>
    public partial class HelpReference
    {
    }
}
