namespace Zentevik.GALNENIA.SpeechExec.Common.Interfaces
{
    /// <summary>
    /// A barcode read by a scanner device, and how it is to be stored in the dictation.
    /// </summary>
    public class BarcodeScanArgs
    {
        public string ScannedBarcode { get; set; }

        /// <summary>The scan was triggered by an event (the scan button) rather than read on start.</summary>
        public bool EventTriggeredScan { get; set; }

        /// <summary>The user confirms the barcode before it is stored.</summary>
        public bool ConfirmScan { get; set; }

        /// <summary>The dictation properties that receive the barcode.</summary>
        public string[] ScanToPropertyIDs { get; set; } = new string[0];

        public bool Cancel { get; set; }

        public object ClientState { get; set; }
    }
}
