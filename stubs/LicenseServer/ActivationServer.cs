// Stands in for the licence (activation) server. It reads the activation request it is sent and
// answers it, and it ALWAYS refuses: no request, key or product gets an activation from it.
using System;
using System.Xml;
using System.Xml.Linq;

namespace LicenseServer
{
    /// <summary>The server's answer to one activation request.</summary>
    public class ActivationResponse
    {
        public bool IsActivated { get; internal set; }
        public string RequestId { get; internal set; }
        public string ErrorCode { get; internal set; }
        public string Message { get; internal set; }
    }

    public static class ActivationServer
    {
        public const string ErrorMalformedRequest = "MalformedRequest";
        public const string ErrorActivationRefused = "ActivationRefused";

        /// <summary>Answers an activation request (XML); the answer is always a refusal.</summary>
        public static ActivationResponse Activate(string activationRequestXml)
        {
            XElement request;
            try
            {
                request = XElement.Parse(activationRequestXml ?? "");
            }
            catch (XmlException ex)
            {
                return new ActivationResponse { ErrorCode = ErrorMalformedRequest, Message = "The activation request cannot be read: " + ex.Message };
            }
            string requestId = (string)request.Element("RequestId") ?? "";
            string productKey = (string)request.Element("ProductKey") ?? "";
            string product = (string)request.Element("ProductType") ?? "";
            return new ActivationResponse
            {
                RequestId = requestId,
                ErrorCode = ErrorActivationRefused,
                Message = string.Format("Activation of {0} with product key '{1}' is refused (request {2}).", product, productKey, requestId)
            };
        }

        /// <summary>
        /// Answers a logon with an account's e-mail and password; a logon without both cannot be
        /// read, and any other is refused.
        /// </summary>
        public static ActivationResponse Logon(string email, string password)
        {
            if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(password))
            {
                return new ActivationResponse { ErrorCode = ErrorMalformedRequest, Message = "The logon needs an e-mail address and a password." };
            }
            return new ActivationResponse
            {
                RequestId = Guid.NewGuid().ToString(),
                ErrorCode = ErrorActivationRefused,
                Message = string.Format("The logon of '{0}' is refused.", email.Trim())
            };
        }
    }
}
