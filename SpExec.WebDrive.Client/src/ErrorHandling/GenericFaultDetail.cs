using System;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.ErrorHandling
{
    /*FaultException<T> T parameter as such all exposed property are getting serialized to the client*/
    public class GenericFaultDetail
    {
        /// <summary>
        /// Each public property here is serialized to the client as the fault detail, so added
        /// properties travel too.
        /// </summary>
        public Exception Exception { get; set; }
        public HelpReference HelpReference { get; set; }
        public ActionsToProvide ActionsToProvide { get; set; }
        public string DictationFilePath { get; set; }
    }
}
