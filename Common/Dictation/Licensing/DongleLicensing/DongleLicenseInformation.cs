/*
 * Holds the outcome of one smart-key licence request: whether the licence was acquired, the key's
 * serial number and the remaining time, fixed by the constructor.
 */
using System;

namespace Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing
{
    public enum DongleLicenseState
    {
        NotAcquired,
        Acquired
    }

    /// <summary>
    /// What the last licence request got from the smart key.
    /// </summary>
    public class DongleLicenseInformation
    {
        public DongleLicenseInformation(DongleLicenseState acquiredLicenseState, string serialNumber, TimeSpan remainingTime)
        {
            AcquiredLicenseState = acquiredLicenseState;
            SerialNumber = serialNumber;
            RemainingTime = remainingTime;
        }

        public DongleLicenseState AcquiredLicenseState { get; private set; }
        public string SerialNumber { get; private set; }
        /// <summary>
        /// Zero when nothing was acquired.
        /// </summary>
        public TimeSpan RemainingTime { get; private set; }
    }
}
