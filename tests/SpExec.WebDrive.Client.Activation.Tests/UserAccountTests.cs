/*
 * Checks how UserAccount packs credentials for the server: a device id derived from the machine
 * name, and a Base64 string of semicolon-separated fields that carries the decrypted password.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Xunit;

namespace SpExec.WebDrive.Client.Activation.Tests
{
    public class UserAccountTests
    {
        [Fact]
        public void ToBase64_PacksTheDecryptedCredentialsWithTheMachineDeviceId()
        {
            var account = new UserAccount(5, "anna@example.org", Encryption.I.EncryptString("s3cret"), UserRole.Author);

            // DeviceId is the SHA-256 of the upper-cased machine name in code page 1252, written
            // as 64 upper-case hex digits once BitConverter's dashes are removed.
            byte[] hash = new SHA256Managed().ComputeHash(Encoding.GetEncoding(1252).GetBytes(Environment.MachineName.ToUpperInvariant()));
            Assert.Equal(BitConverter.ToString(hash).Replace("-", ""), account.DeviceId);
            Assert.Equal("5;anna@example.org;s3cret;Author;E04A40C8-F65C-493F-8F23-02D876E96FFC;" + account.DeviceId,
                Encoding.GetEncoding(1252).GetString(Convert.FromBase64String(account.ToBase64())));

            // An empty password leaves an empty field between the account and the role name.
            var noPassword = new UserAccount(5, "anna@example.org", "", UserRole.Secretary);
            Assert.StartsWith("5;anna@example.org;;Secretary;", Encoding.GetEncoding(1252).GetString(Convert.FromBase64String(noPassword.ToBase64())));
        }
    }
}
