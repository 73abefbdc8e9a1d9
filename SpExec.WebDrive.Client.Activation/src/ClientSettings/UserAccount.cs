/*
 * Holds one account's subscription id, user name, stored password and role, and packs them into a
 * single Base64 string along with a fixed device type and a device id derived from the machine
 * name. The password is stored as given and goes through decryption only when it is read. The
 * device id is recomputed from the machine name on every read.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public class UserAccount
    {
        private string _encryptedPassword;
        private Encoding _encoding;

        public UserAccount(int subscriptionId, string userName, string encryptedPassword, UserRole userRole)
        {
            SubscriptionId = subscriptionId;
            UserName = userName;
            _encryptedPassword = encryptedPassword;
            UserRole = userRole;
            // Code page 1252 is used both to hash the machine name and to encode the packed
            // string, so both depend on the same byte mapping.
            _encoding = Encoding.GetEncoding(1252);
        }

        public int SubscriptionId { get; private set; }

        public string UserName { get; private set; }

        public string DecryptedPassword
        {
            get
            {
                // A null or empty stored password yields null without calling decryption.
                return !string.IsNullOrEmpty(_encryptedPassword) ?
                    Encryption.I.DecryptString(_encryptedPassword) :
                    null;
            }
        }

        public UserRole UserRole { get; private set; }

        public string DeviceType
        {
            get { return "E04A40C8-F65C-493F-8F23-02D876E96FFC"; }
        }

        public string DeviceId
        {
            get
            {
                // Currently, a device will be represented by its name only.               
                byte[] bytes = _encoding.GetBytes(Environment.MachineName.ToUpperInvariant());
                // SHA-256 yields 32 bytes, so the id is always 64 uppercase hex characters.
                // Upper-casing the name first makes names that differ only in case give the same
                // id.
                return GetHexString((new SHA256Managed()).ComputeHash(bytes));
            }
        }

        public string ToBase64()
        {
            // Six fields are joined by ';' in fixed order, and UserRole is written by its enum
            // name. A null password leaves an empty field, as in "7;ann;;...".
            return Convert.ToBase64String(
                _encoding.GetBytes(SubscriptionId.ToString(CultureInfo.InvariantCulture) + ";" + UserName + ";" + DecryptedPassword + ";" + UserRole + ";" + DeviceType + ";" + DeviceId));
        }

        public static string GetHexString(byte[] bytes)
        {
            string s = string.Empty;

            for (int i = 0; i < bytes.Length; i++)
            {
                byte b = bytes[i];
                int n, lowNibble, highNibble;
                n = b;
                lowNibble = n & 0x0F;
                highNibble = (n >> 4) & 0x0F;

                // Nibbles above 9 map to 'A' through 'F' via 0x41. For example, byte 0xAF gives
                // high nibble 10 as 'A' and low nibble 15 as 'F', so "AF". Leading zeros are kept,
                // so 0x05 gives "05".
                if (highNibble > 9)
                    s += ((char)(highNibble - 10 + 0x41)).ToString();
                else
                    s += highNibble.ToString();

                if (lowNibble > 9)
                    s += ((char)(lowNibble - 10 + 0x41)).ToString();
                else
                    s += lowNibble.ToString();
            }

            return s;
        }
    }
}
