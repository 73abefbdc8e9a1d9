namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    /// <summary>
    /// The pedal layouts a foot control can be set to. kCustom is a mapping that matches none of
    /// them; kDisabledVariant names the picture shown when no style can be read. Each name is
    /// also the name of its picture in DevConfWizResources.
    /// </summary>
    public enum enFootControlPedalStyle
    {
        kCustom,
        kVariant1,
        kVariant2,
        kVariant3,
        kDisabledVariant
    }
}
