namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums
{
    /// <summary>The product that the installed application is licensed as.</summary>
    public enum ProductType
    {
        None,
        Dictate,
        Transcribe
    }

    /// <summary>The product names that product keys are issued for.</summary>
    public enum ProductName
    {
        None,
        Dictate,
        Transcribe
    }

    /// <summary>The licence state of a product in trusted storage.</summary>
    public enum LicenseState
    {
        Unlicensed,
        Trial,
        Expired
    }

    public enum ProductKeyValidationResult
    {
        Ok,
        Empty,
        InvalidFormat,
        WrongProduct
    }
}
