using System.Xml.Linq;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Helpers
{
    /// <summary>Reads and writes the XML of activation requests.</summary>
    internal static class FlexnetXmlParser
    {
        /// <summary>The activation request with this machine's ID in its MachineId element.</summary>
        internal static string WriteMachineIDToActivationRequest(string activationRequestXml)
        {
            XElement request = XElement.Parse(activationRequestXml);
            request.SetElementValue("MachineId", MIDManager.HardwareMachineID);
            return request.ToString();
        }
    }
}
