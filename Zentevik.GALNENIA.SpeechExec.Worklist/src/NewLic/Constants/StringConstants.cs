namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants
{
    /// <summary>
    /// Name and command line parameters of the smart key licence tool that uploads or downloads a
    /// licence between the dongle and this machine.
    /// </summary>
    internal static class StringConstants
    {
        internal const string SMARTKEYLICENSETOOL_APP_NAME = "SmartKeyLicenseTool.exe";
        internal const string SMARTKEYLICENSETOOL_PARAM_UPLOAD = "/upload";
        internal const string SMARTKEYLICENSETOOL_PARAM_DOWNLOAD = "/download";
        internal const string SMARTKEYLICENSETOOL_PARAM_HIDDEN = "/hidden";
        internal const string SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_PRODICTATE = "ProDictate";
        internal const string SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_PROTRANSCRIBE = "ProTranscribe";
        internal const string SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_TRANSCRIBE = "Transcribe";
    }
}
