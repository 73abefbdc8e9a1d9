using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpExec.WebDrive.Client;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Windows.CreateAccountWizard
{
    /// <summary>
    /// The create-account wizard's model: where the account is made (the broker server), the
    /// owner form, the registration data to prefill, and the account made (null if cancelled).
    /// </summary>
    public class CreateAccountVM
    {
        public CreateAccountVM(string brokerServerAddress, IWin32Window owner, IDictionary<string, string> regInfo)
        {
            BrokerServerAddress = brokerServerAddress;
            Owner = owner;
            RegInfo = regInfo;
        }

        public string BrokerServerAddress { get; }

        public IWin32Window Owner { get; }

        public IDictionary<string, string> RegInfo { get; }

        /// <summary>Closes the wizard; set by the caller.</summary>
        public Action Close { get; set; }

        public CreateSpeechLiveAccountResult CreatedAccount { get; set; }
    }
}
