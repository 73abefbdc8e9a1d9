using SpExec.Functionality.Main;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using Zentevik.GALNENIA.SpeechExec.Core;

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

        /// <summary>
        /// The broker server's address (which the cloud client connects to and creates accounts
        /// at) is taken anew from this machine's setting, which AzureController reads.
        /// </summary>
        internal void InitializeAzureController()
        {
            Trace.LogEnter("WebDriveFunctionality", "InitializeAzureController");
            AzureController.BrokerServerAddress = null;
        }

        /// <summary>Send to and recall from the transcription service show while the account uses the service.</summary>
        internal void UpdateSendToTSToolbarTool()
        {
            Trace.LogEnter("WebDriveFunctionality", "UpdateSendToTSToolbarTool");
            var settingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
            bool visible = settingsController.IsWebDriveEnabled && settingsController.IsTranscriptionServiceEnabled;
            if (WorklistMainClass.I != null && WorklistMainClass.I.MainToolbarVM != null)
            {
                WorklistMainClass.I.MainToolbarVM.SetFunctionalityVisibility(MainFunctionality.SendForTranscriptionService, visible);
                WorklistMainClass.I.MainToolbarVM.SetFunctionalityVisibility(MainFunctionality.RecallFromTranscriptionService, visible);
            }
        }

        /// <summary>Send to the server recognition shows while the account uses it.</summary>
        internal void UpdateSendToSpeechLiveSRToolbarTool()
        {
            Trace.LogEnter("WebDriveFunctionality", "UpdateSendToSpeechLiveSRToolbarTool");
            var settingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
            bool visible = settingsController.IsWebDriveEnabled && settingsController.IsVoiceRecognitionEnabled;
            if (WorklistMainClass.I != null && WorklistMainClass.I.MainToolbarVM != null)
            {
                WorklistMainClass.I.MainToolbarVM.SetFunctionalityVisibility(MainFunctionality.SendForSpeechRecognition, visible);
            }
        }
    }
}
