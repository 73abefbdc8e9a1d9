using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// Machine ID (MID) handling: the logon credentials are stored encrypted with the machine ID.
    /// The appropriate MID is the machine's GUID when the registry has one, else the machine ID
    /// that activation requests carry; text stored under the other MID is still read and then
    /// re-encrypted under the appropriate one.
    /// </summary>
    internal static class MIDManager
    {
        private static string _appropriateMID;

        /// <summary>The machine ID that activation requests carry, from the machine's name.</summary>
        internal static string HardwareMachineID
        {
            get
            {
                using (SHA256 sha = SHA256.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
                    return BitConverter.ToString(hash, 0, 12).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// Decides the MID for the product: the GUID without its quotes when given, else the
        /// machine ID in the activation request that the delegate creates.
        /// </summary>
        internal static void QueryRequiredMachineID(ProductType productType, string machineGuidWithQuotes, Func<string> getActivationRequestContent)
        {
            Trace.LogEnter("MIDManager", "QueryRequiredMachineID", "{0}", new object[] { productType });
            string guid = machineGuidWithQuotes?.Trim('"', ' ');
            if (!string.IsNullOrEmpty(guid))
            {
                _appropriateMID = guid;
                return;
            }
            string requestId = (string)XElement.Parse(getActivationRequestContent()).Element("MachineId");
            _appropriateMID = string.IsNullOrEmpty(requestId) ? HardwareMachineID : requestId;
        }

        internal static string EncryptWithAppropriateMID(string plainText)
        {
            Trace.LogEnter("MIDManager", "EncryptWithAppropriateMID");
            return EncryptWithMID(plainText, _appropriateMID ?? HardwareMachineID);
        }

        /// <summary>
        /// Decrypts with the appropriate MID, else with the hardware MID; in the latter case the text
        /// is re-encrypted with the appropriate MID and handed to <paramref name="storeReencrypted"/>.
        /// Text that neither MID decrypts gives "".
        /// </summary>
        internal static string DecryptWithAppropriateMID(string encryptedText, Action<string> storeReencrypted)
        {
            Trace.LogEnter("MIDManager", "DecryptWithAppropriateMID");
            if (string.IsNullOrEmpty(encryptedText))
            {
                return "";
            }
            string appropriateMID = _appropriateMID ?? HardwareMachineID;
            string plainText = DecryptWithMID(encryptedText, appropriateMID);
            if (plainText == null && appropriateMID != HardwareMachineID)
            {
                plainText = DecryptWithMID(encryptedText, HardwareMachineID);
                if (plainText != null)
                {
                    storeReencrypted?.Invoke(EncryptWithMID(plainText, appropriateMID));
                }
            }
            return plainText ?? "";
        }

        internal static string EncryptWithMID(string plainText, string mid)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return "";
            }
            using (Aes aes = CreateAes(mid))
            {
                aes.GenerateIV();
                using (var stream = new MemoryStream())
                {
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        /// <summary>Null when the text was not encrypted with this MID.</summary>
        internal static string DecryptWithMID(string encryptedText, string mid)
        {
            try
            {
                byte[] data = Convert.FromBase64String(encryptedText);
                using (Aes aes = CreateAes(mid))
                {
                    byte[] iv = new byte[16];
                    Array.Copy(data, iv, 16);
                    aes.IV = iv;
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                    }
                }
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException || ex is ArgumentException)
            {
                return null;
            }
        }

        private static Aes CreateAes(string mid)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(mid));
            }
            return aes;
        }
    }
}
