namespace Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Enums
{
    /// <summary>The page the licensing wizard opens on.</summary>
    public enum LicensingWizardPage
    {
        Start,
        ChangeProductKey,
        ChangePassword,
    }
}
