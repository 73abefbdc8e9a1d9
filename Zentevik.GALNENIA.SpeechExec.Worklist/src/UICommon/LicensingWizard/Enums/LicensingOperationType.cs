namespace Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Enums
{
    /// <summary>What the user did in the licensing wizard.</summary>
    public enum LicensingOperationType
    {
        None,
        Logging,
        ActivateTrialLicense,
        RepairLicense,
    }
}
