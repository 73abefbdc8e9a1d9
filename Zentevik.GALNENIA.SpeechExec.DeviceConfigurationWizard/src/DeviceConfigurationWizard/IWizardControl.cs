namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    /// <summary>The page control that FrmDialogWizard drives with its Back, Next and Finish buttons.</summary>
    public interface IWizardControl
    {
        bool IsFirstPage { get; }

        bool IsLastPage { get; }

        /// <summary>True when Next leads to a page where a choice must be made before going on.</summary>
        bool IsMandatorySelectionPage { get; }

        /// <summary>Title of the first page.</summary>
        string FirstPage { get; }

        /// <summary>Reads the device and shows its settings; false when the wizard cannot run.</summary>
        bool LoadWizard();

        /// <summary>Writes the chosen settings to the device.</summary>
        enDevConfWizResult UploadDeviceSettings();

        /// <summary>Shows the next page and returns its title.</summary>
        string ShowNextPage();

        /// <summary>Shows the previous page and returns its title.</summary>
        string ShowPreviousPage();
    }
}
