using System;
using System.Collections.Generic;
using System.Linq;
using SmartKey;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing
{
    /// <summary>
    /// Requests licences from the connected smart key and tells whether a key fits a licence
    /// transfer: uploads need a recovery key, full downloads a full key, 30-day downloads any key.
    /// </summary>
    public class DongleLicenseManager
    {
        /// <summary>The result of the last RequestLicense; null before the first.</summary>
        public DongleLicenseInformation LicenseInformation { get; private set; }

        /// <summary>
        /// Takes a licence for the application from the first connected key. Throws
        /// DongleNotFoundException without a key and DongleLicenseNotFoundException when its slot is
        /// empty; LicenseInformation then tells that no licence was acquired.
        /// </summary>
        public void RequestLicense(DongleLicenseId licenseId)
        {
            SmartKeyInfo key = SmartKeyDevice.GetConnectedKeys().FirstOrDefault();
            if (key == null)
            {
                LicenseInformation = new DongleLicenseInformation(DongleLicenseState.NotAcquired, "", TimeSpan.Zero);
                throw new DongleNotFoundException();
            }
            SmartKeyLicenseSlot slot = SmartKeyDevice.ReadLicenseSlot(key, (int)licenseId);
            if (slot.LicenseCount <= 0 || slot.RemainingDays <= 0)
            {
                LicenseInformation = new DongleLicenseInformation(DongleLicenseState.NotAcquired, key.SerialNumber, TimeSpan.Zero);
                throw new DongleLicenseNotFoundException(ConvertLicenseIdToProperAppName(licenseId), key.SerialNumber);
            }
            LicenseInformation = new DongleLicenseInformation(DongleLicenseState.Acquired, key.SerialNumber, TimeSpan.FromDays(slot.RemainingDays));
        }

        public bool IsConnectedDongleAvailableForUpload(DongleLicenseId licenseId)
        {
            return licenseId != DongleLicenseId.None && SmartKeyDevice.GetConnectedKeys().Any(k => k.Kind == SmartKeyKind.Recovery);
        }

        public bool IsConnectedDongleAvailableForDownload(DongleLicenseId licenseId, bool fullLicenseKeyNeeded)
        {
            IList<SmartKeyInfo> keys = SmartKeyDevice.GetConnectedKeys();
            return licenseId != DongleLicenseId.None && (fullLicenseKeyNeeded ? keys.Any(k => k.Kind == SmartKeyKind.Full) : keys.Count > 0);
        }

        public string ConvertLicenseIdToProperAppName(DongleLicenseId licenseId)
        {
            switch (licenseId)
            {
                case DongleLicenseId.DictateLicense:
                    return "SpeechExec Dictate";
                case DongleLicenseId.ProTranscribeLicense:
                    return "SpeechExec Transcribe";
                case DongleLicenseId.SERecorderLicense:
                    return "SpeechExec Recorder";
                default:
                    return licenseId.ToString();
            }
        }
    }
}
