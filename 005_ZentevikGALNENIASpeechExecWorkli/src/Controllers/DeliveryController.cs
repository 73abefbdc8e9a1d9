using System;
using System.Collections;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The Worklist's side of dictation delivery (e-mail, FTP, the quick send with the default
    /// mail program): it runs the delivery in the background and answers which ways of delivery
    /// are set up. The sending itself (job W14) comes with that job.
    /// </summary>
    internal class DeliveryController
    {
        private static DeliveryController m_instance;

        internal static DeliveryController I
        {
            get { return m_instance ?? (m_instance = new DeliveryController()); }
        }

        /// <summary>
        /// The background delivery runs (between start and requestStop).
        /// </summary>
        internal bool IsDeliveryRunning { get; private set; }

        internal void start()
        {
            Trace.LogEnter("DeliveryController", "start");
            IsDeliveryRunning = true;
        }

        internal void requestStop()
        {
            Trace.LogEnter("DeliveryController", "requestStop");
            IsDeliveryRunning = false;
        }

        #region Delivery (W14)

        internal static bool IsDeliverySubsystemAvailable { get { throw new NotImplementedException(); } }
        internal static bool IsDeliveryTransferPossible { get { throw new NotImplementedException(); } }
        internal static bool IsAnyEmailAvailable { get { throw new NotImplementedException(); } }
        internal static bool IsDictFinishDelEmailAvailable { get { throw new NotImplementedException(); } }
        internal static bool IsDictFinishDelFTPAvailable { get { throw new NotImplementedException(); } }
        internal bool dictFinishEMailDeliverDictationIfConfigured(string dictFileSpec) { throw new NotImplementedException(); }
        internal bool dictFinishFTPDeliverDictationIfConfigured(string dictFileSpec) { throw new NotImplementedException(); }
        internal bool manualEMailDeliverDictationIfConfigured(string dictFileSpec) { throw new NotImplementedException(); }
        internal bool manualFTPDeliverDictationIfConfigured(string dictFileSpec) { throw new NotImplementedException(); }
        internal void manualEMailTranscriptionistNotificationsIfConfigured(string xmlFileSpec, string replyToAddresses, bool askAttachments) { throw new NotImplementedException(); }
        internal bool quickSendDictationsWithDefaultProgram(string[] dictFileSpecs, string mailContentsXml) { throw new NotImplementedException(); }
        internal void QuickSendDictationContentWithDefaultProgram(string text) { throw new NotImplementedException(); }
        internal void QuickSendDictationDocumentWithDefaultProgram(string documentFileSpec) { throw new NotImplementedException(); }
        internal void showDictationDeliveryPropDialog(string dictFileSpec, string delivery) { throw new NotImplementedException(); }
        internal void TestPlugins(ArrayList results) { throw new NotImplementedException(); }

        #endregion
    }
}
