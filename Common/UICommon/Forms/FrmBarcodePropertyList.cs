namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// The property list shown after a barcode scan: the properties the scan may fill, in the
    /// configured order, for the user to enter or confirm (a scanner types its code into the
    /// focused value cell); OK hands back the entered values in <see cref="FrmPropertyList.Properties"/>.
    /// </summary>
    public class FrmBarcodePropertyList : FrmPropertyList
    {
    }
}
