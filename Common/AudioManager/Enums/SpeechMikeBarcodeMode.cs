namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
    /// <summary>
    /// How scanned barcodes reach the computer: typed as keyboard input (hot key) or sent as a
    /// device (HID) event.
    /// </summary>
    public enum SpeechMikeBarcodeMode
    {
        Keyboard = 0,
        EventTrigger = 1,
        HotKeyBarcodeScan = Keyboard,
        HidBarcodeScan = EventTrigger
    }
}
