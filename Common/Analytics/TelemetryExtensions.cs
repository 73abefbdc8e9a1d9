using System;
using System.Security.Cryptography;
using System.Text;

namespace Zentevik.GALNENIA.SpeechExec.Analytics
{
    /// <summary>Values made fit for usage events.</summary>
    public static class TelemetryExtensions
    {
        /// <summary>A device serial number as usage events carry it: its SHA-256 hash, Base64 encoded, so the number itself is not sent.</summary>
        public static string HashAndEncodeSerial(this string serialNumber)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(serialNumber ?? "")));
            }
        }
    }
}
