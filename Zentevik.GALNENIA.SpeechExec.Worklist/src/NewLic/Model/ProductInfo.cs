using System;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model
{
    /// <summary>
    /// A product as trusted storage holds it: its key, licence version and licence state.
    /// ExpirationDate is DateTime.MinValue when the product has no trial.
    /// </summary>
    public class ProductInfo
    {
        public ProductType ProductType { get; set; }
        public ProductKey ProductKey { get; set; }
        public LicenseVersion LicenseVersion { get; set; }
        public LicenseState State { get; set; }
        public DateTime ExpirationDate { get; set; } = DateTime.MinValue;
        public string FulfillmentID { get; set; }
    }

    public class LicenseVersion
    {
        public LicenseVersion(string version)
        {
            Version = version;
        }

        public string Version { get; private set; }
    }

    /// <summary>An activation request for the licence server.</summary>
    public class ActivationRequest
    {
        public ActivationRequest(string activationXMLContent)
        {
            ActivationXMLContent = activationXMLContent;
        }

        public string ActivationXMLContent { get; private set; }
    }
}
