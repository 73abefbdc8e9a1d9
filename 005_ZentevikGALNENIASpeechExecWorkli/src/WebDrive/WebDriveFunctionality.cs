using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive
{
    /// <summary>
    /// The Worklist's cloud functions: whether the cloud was switched on while the program
    /// started, the cloud commands of the toolbar and the connection to the cloud service.
    /// </summary>
    internal class WebDriveFunctionality
    {
        private static readonly WebDriveFunctionality _instance = new WebDriveFunctionality();

        internal static WebDriveFunctionality I
        {
            get { return _instance; }
        }

        /// <summary>Set when the start switched the cloud on; the main window then tells the user and goes online.</summary>
        internal bool ActivatedDuringStartup { get; set; }

        internal void InitializeAzureController()
        {
            Trace.LogEnter("WebDriveFunctionality", "InitializeAzureController");
            throw new NotImplementedException("W17: the cloud service connection is not joined yet.");
        }

        internal void UpdateSendToTSToolbarTool()
        {
            Trace.LogEnter("WebDriveFunctionality", "UpdateSendToTSToolbarTool");
            throw new NotImplementedException("W17: the cloud toolbar commands are not joined yet.");
        }

        internal void UpdateSendToSpeechLiveSRToolbarTool()
        {
            Trace.LogEnter("WebDriveFunctionality", "UpdateSendToSpeechLiveSRToolbarTool");
            throw new NotImplementedException("W17: the cloud toolbar commands are not joined yet.");
        }
    }
}
