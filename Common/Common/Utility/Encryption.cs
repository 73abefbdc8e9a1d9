using System;
using System.Security.Cryptography;
using System.Text;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Encrypts the passwords that the settings store, for the current user, with the framework's
    /// data protection; the stored form is Base64.
    /// </summary>
    public class Encryption
    {
        public static Encryption I { get; } = new Encryption();

        // Mono makes the user's key pair at the first call, unguarded: two threads meeting there
        // each store a key of their own.
        private static readonly object KeyLock = new object();

        public string EncryptString(string plainText)
        {
            byte[] data;
            lock (KeyLock) data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public string DecryptString(string encryptedText)
        {
            byte[] data;
            lock (KeyLock) data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedText), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
