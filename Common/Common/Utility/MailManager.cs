using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Stand-in for the mail server: no mail is sent. It fills the template's {Name}
    /// placeholders with the parameters and logs what would have gone out.
    /// </summary>
    public class MailManager
    {
        public void SendMailWithTemplate(string recipient, string subject, string bodyTemplate, Dictionary<string, string> parameters)
        {
            string body = bodyTemplate;
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                body = body.Replace("{" + parameter.Key + "}", parameter.Value);
            }
            Logger.GetLogger("MailManager").Warn(string.Format("Mail not sent (no mail server) to {0}: {1}, {2} characters", recipient, subject, body.Length));
        }
    }
}
