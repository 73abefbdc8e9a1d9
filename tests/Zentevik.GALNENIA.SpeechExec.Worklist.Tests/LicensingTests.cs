/*
 * Exercises the product licensing that the worklist runs through the shared NewLicController,
 * LicenseChecker, MIDManager and dongle manager instances: a refused activation, the 30-day trial
 * and its two stored copies, product-key checks, re-encryption of stored values under another
 * machine ID, and smart-key licence requests. Each test gets fresh instances of the class, so the
 * constructor points the controller at a new temp folder and registry key, and Dispose removes
 * them along with the SMARTKEY_DEVICES variable. Parallel test runs are disabled for the assembly
 * because these singletons and the process environment are shared across tests.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using SpExec.Common.Environment;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    public class LicensingTests : IDisposable
    {
        private readonly string _folder = TestEnvironment.NewTempFolder("wltest-");
        /// <summary>
        /// A second temp folder is created only so its unique name can serve as a per-test subkey
        /// under HKCU\Software.
        /// </summary>
        private readonly string _key = @"Software\" + Path.GetFileName(TestEnvironment.NewTempFolder("wltest-"));

        public LicensingTests()
        {
            // Setting both stores before any test body runs means trial records are written and
            // read only in this test's folder and key, and each test starts with no trial.
            NewLicController.I.StorageFolder = _folder;
            NewLicController.I.RegistryKeyPath = _key;
        }

        public void Dispose()
        {
            // Clears the smart-key device folder set by the dongle test, so later tests see no
            // key.
            Environment.SetEnvironmentVariable("SMARTKEY_DEVICES", null);
            // Passing false makes this a no-op when a test never created the key.
            Registry.CurrentUser.DeleteSubKeyTree(_key, false);
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        /// <summary>
        /// Writes one encrypted record to both the trial file and the registry value, as if a trial
        /// had started at the given UTC time. The round-trip "o" format in the invariant culture
        /// keeps the stored time independent of the machine's culture.
        /// </summary>
        private void StoreTrialStart(DateTime startUtc)
        {
            Directory.CreateDirectory(_folder);
            string record = MIDManager.EncryptWithMID(startUtc.ToString("o", CultureInfo.InvariantCulture), MIDManager.HardwareMachineID);
            File.WriteAllText(Path.Combine(_folder, "Dictate.trial"), record);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_key))
            {
                key.SetValue("Dictate.trial", record);
            }
        }

        [Fact]
        public void RefusedActivationLeavesTheProgramUnlicensed()
        {
            // The product key passes the format check, so the failure below comes from activation
            // itself.
            ProductInfo product = NewLicController.I.GetProductByProductType(ProductType.Dictate);
            product.ProductKey = new ProductKey("DK7Q2-4HX9P-M3Z8R-T5W1N-B6C0V");
            Assert.Equal(ProductKeyValidationResult.Ok, product.ProductKey.IsValidForProduct(ProductName.Dictate));

            // Activation must throw rather than return a failure, and the product, license type
            // and user email must all stay at their empty defaults afterwards.
            var refusal = Assert.Throws<LicenseActivationException>(() => NewLicController.I.ActivateProduct(product));

            Assert.Equal("ActivationRefused", refusal.ErrorCode);
            Assert.Contains("DK7Q2-4HX9P-M3Z8R-T5W1N-B6C0V", refusal.Message);
            ProductInfo after = NewLicController.I.GetProductByProductType(ProductType.Dictate);
            Assert.Equal(LicenseState.Unlicensed, after.State);
            Assert.Equal(DateTime.MinValue, after.ExpirationDate);
            Assert.Equal(SpeechExecLicenseType.None, LicenseChecker.I.LicenseType);
            Assert.Equal("", LicenseChecker.I.LoggedInUserEmail);
        }

        [Fact]
        public void TrialRunsThirtyDaysFromItsFirstLoadAndAnExpiredTrialStaysExpired()
        {
            ProductInfo product = NewLicController.I.GetProductByProductType(ProductType.Dictate);
            NewLicController.I.LoadTrialAsrForProduct(product);
            NewLicController.I.UpdateProduct(product);
            ProductInfo running = NewLicController.I.GetProductByProductType(ProductType.Dictate);
            Assert.Equal(LicenseState.Trial, running.State);
            // The 0.1-day lower margin (2.4 hours) allows for the time between the trial start
            // being recorded and this check.
            Assert.InRange(running.ExpirationDate, DateTime.Now.AddDays(29.9), DateTime.Now.AddDays(30));

            // A start 31 days back is one day past the 30-day window.
            StoreTrialStart(DateTime.UtcNow.AddDays(-31));
            ProductInfo expired = NewLicController.I.GetProductByProductType(ProductType.Dictate);
            NewLicController.I.LoadTrialAsrForProduct(expired);
            NewLicController.I.UpdateProduct(expired);
            ProductInfo reloaded = NewLicController.I.GetProductByProductType(ProductType.Dictate);
            // LoadTrialAsrForProduct updates the passed object itself, and the reloaded copy shows
            // the state was also stored.
            Assert.Equal(LicenseState.Expired, expired.State);
            Assert.Equal(LicenseState.Expired, reloaded.State);
            Assert.True(reloaded.ExpirationDate < DateTime.Now);

            // A start after today (clock turned back) and a record that does not decrypt count as expired.
            StoreTrialStart(DateTime.UtcNow.AddDays(2));
            Assert.Equal(LicenseState.Expired, NewLicController.I.GetProductByProductType(ProductType.Dictate).State);
            // Only the file copy is replaced here; the registry still holds the future start
            // written just above.
            File.WriteAllText(Path.Combine(_folder, "Dictate.trial"), Convert.ToBase64String(new byte[48]));
            Assert.Equal(LicenseState.Expired, NewLicController.I.GetProductByProductType(ProductType.Dictate).State);
        }

        [Fact]
        public void DeletingEitherTrialRecordGivesNoNewTrial()
        {
            ProductInfo product = NewLicController.I.GetProductByProductType(ProductType.Dictate);
            NewLicController.I.LoadTrialAsrForProduct(product);
            NewLicController.I.UpdateProduct(product);
            // The registry copy alone keeps the running trial.
            File.Delete(Path.Combine(_folder, "Dictate.trial"));
            Assert.Equal(LicenseState.Trial, NewLicController.I.GetProductByProductType(ProductType.Dictate).State);
            // Both copies now hold a start 45 days back, which is past the window.
            StoreTrialStart(DateTime.UtcNow.AddDays(-45));

            File.Delete(Path.Combine(_folder, "Dictate.trial"));
            ProductInfo reloaded = NewLicController.I.GetProductByProductType(ProductType.Dictate);
            // With the file gone, loading reads the registry copy, so the trial stays expired
            // instead of starting again, and the file is written back.
            NewLicController.I.LoadTrialAsrForProduct(reloaded);
            NewLicController.I.UpdateProduct(reloaded);
            Assert.Equal(LicenseState.Expired, reloaded.State);
            // The wizard's cancel path passes only a trial whose expiration is after now.
            Assert.True(reloaded.ExpirationDate < DateTime.Now);
            Assert.True(File.Exists(Path.Combine(_folder, "Dictate.trial")));

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_key))
            {
                // Now only the rewritten file remains, and it still gives Expired.
                key.DeleteValue("Dictate.trial");
            }
            Assert.Equal(LicenseState.Expired, NewLicController.I.GetProductByProductType(ProductType.Dictate).State);
        }

        /// <summary>
        /// Expected results: lowercase input is accepted, a valid key for another product gives
        /// WrongProduct, four groups give InvalidFormat, and whitespace only gives Empty.
        /// </summary>
        [Theory]
        [InlineData("dk7q2-4hx9p-m3z8r-t5w1n-b6c0v", ProductName.Dictate, ProductKeyValidationResult.Ok)]
        [InlineData("DK7Q2-4HX9P-M3Z8R-T5W1N-B6C0V", ProductName.Transcribe, ProductKeyValidationResult.WrongProduct)]
        [InlineData("DK7Q2-4HX9P-M3Z8R-T5W1N", ProductName.Dictate, ProductKeyValidationResult.InvalidFormat)]
        [InlineData(" ", ProductName.Dictate, ProductKeyValidationResult.Empty)]
        public void ProductKeyIsCheckedForFormAndProduct(string key, ProductName product, ProductKeyValidationResult expected)
        {
            Assert.Equal(expected, new ProductKey(key).IsValidForProduct(product));
        }

        [Fact]
        public void CredentialsUnderTheHardwareMidAreReadAndReencryptedUnderTheMachineGuid()
        {
            string stored = MIDManager.EncryptWithMID("user@example.org", MIDManager.HardwareMachineID);
            // A machine GUID is given here, so later decryption is expected to prefer the
            // GUID-based ID over the hardware ID.
            MIDManager.QueryRequiredMachineID(ProductType.Dictate, "\"6b1f0c4e-1111-4c2a-9d0e-2f3a4b5c6d7e\"", () => throw new InvalidOperationException());
            string reencrypted = null;

            // Decrypting a record made under the hardware ID still returns the text and hands the
            // callback a copy encrypted under the preferred ID.
            Assert.Equal("user@example.org", MIDManager.DecryptWithAppropriateMID(stored, s => reencrypted = s));
            Assert.NotNull(reencrypted);
            // The re-encrypted copy decrypts without asking for another re-encryption; the
            // throwing callback would fail the test if it were called.
            Assert.Equal("user@example.org", MIDManager.DecryptWithAppropriateMID(reencrypted, s => throw new InvalidOperationException()));
            // Input that decrypts under neither ID yields an empty string, with no callback
            // needed.
            Assert.Equal("", MIDManager.DecryptWithAppropriateMID(Convert.ToBase64String(new byte[48]), null));

            // Without a machine GUID the activation request's machine ID is the appropriate MID again.
            MIDManager.QueryRequiredMachineID(ProductType.Dictate, null, () => NewLicController.I.CreateActivationRequest(null).ActivationXMLContent);
            // The hardware-ID record now decrypts with no re-encryption requested.
            Assert.Equal("user@example.org", MIDManager.DecryptWithAppropriateMID(stored, s => throw new InvalidOperationException()));
        }

        [Fact]
        public void SmartKeyLicenceRequestFailsWithoutAKeyAndWithAKeyThatHoldsNoLicence()
        {
            // The Transcriptionist role selects the transcription licence; the role is set back to
            // Author at the end because ApplicationInfo.I is shared.
            ApplicationInfo.I.Role = Role.Transcriptionist;
            DongleLicenseId licenseId = EntLicHelper.GetRequestableLicenseId();
            Assert.Equal(DongleLicenseId.ProTranscribeLicense, licenseId);
            var manager = new DongleLicenseManager();

            // With SMARTKEY_DEVICES unset, no key is found at all.
            Assert.Throws<DongleNotFoundException>(() => manager.RequestLicense(licenseId));
            Assert.False(manager.IsConnectedDongleAvailableForDownload(licenseId, false));

            Directory.CreateDirectory(_folder);
            // The key file's name without its extension becomes the serial number checked below.
            File.WriteAllText(Path.Combine(_folder, "SK-0042.key"), "Full\n");
            Environment.SetEnvironmentVariable("SMARTKEY_DEVICES", _folder);
            // A key is now present but holds no licence, so the error type changes and the state
            // stays NotAcquired.
            Assert.Throws<DongleLicenseNotFoundException>(() => manager.RequestLicense(licenseId));
            Assert.Equal(DongleLicenseState.NotAcquired, manager.LicenseInformation.AcquiredLicenseState);
            Assert.Equal("SK-0042", manager.LicenseInformation.SerialNumber);
            Assert.True(manager.IsConnectedDongleAvailableForDownload(licenseId, true));
            Assert.False(manager.IsConnectedDongleAvailableForUpload(licenseId));
            ApplicationInfo.I.Role = Role.Author;
        }
    }
}
