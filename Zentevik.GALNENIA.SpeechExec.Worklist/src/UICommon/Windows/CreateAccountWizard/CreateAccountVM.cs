using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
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

        /// <summary>
        /// Has the broker server make the account (the e-mail address, the password and the
        /// registration data are posted to its accounts address; it answers the new account's
        /// ID). True once the account is made; an error is shown and gives false.
        /// </summary>
        public bool CreateAccount(string email, string password)
        {
            Trace.LogEnter("CreateAccountVM", "CreateAccount", "{0}", email);
            try
            {
                NameValueCollection values = new NameValueCollection();
                if (RegInfo != null)
                {
                    foreach (KeyValuePair<string, string> field in RegInfo)
                    {
                        values[field.Key] = field.Value;
                    }
                }
                values["email"] = email;
                values["password"] = password;
                using (WebClient client = new WebClient())
                {
                    string answer = Encoding.UTF8.GetString(client.UploadValues(BrokerServerAddress.TrimEnd('/') + "/accounts", values));
                    CreatedAccount = new CreateSpeechLiveAccountResult { AccountID = int.Parse(answer.Trim()), Email = email, Password = password };
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                MessageBox.Show(Owner, ex.Message, Worklist.Resources.WLStrings.TITLE_CREATE_SPEECHLIVE_ACCOUNT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
