using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Data;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.ViewModels
{
    /// <summary>The licensing wizard's view model for updating the registration data of a licence.</summary>
    public class UpdateRegistrationVM
    {
        public UpdateRegistrationVM(UpdateRegistrationStartupData startupData)
        {
            StartupData = startupData;
        }

        public UpdateRegistrationStartupData StartupData { get; }
    }
}
