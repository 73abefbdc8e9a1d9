namespace Zentevik.GALNENIA.SpeechExec.Common.Interfaces
{
    /// <summary>
    /// A window that takes barcodes from a scanner: to open or create a dictation with them.
    /// </summary>
    public interface IBarcodeScan
    {
        void NewBarcodeScanned(BarcodeScanArgs args);

        void CreateNewDictationWithScannedBarcode(BarcodeScanArgs args);
    }
}
