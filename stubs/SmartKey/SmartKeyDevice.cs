// Stands in for the smart-key (USB licence dongle) device driver. There is no dongle on this
// machine: a plugged-in key is a file "<serial>.key" in the folder that the environment variable
// SMARTKEY_DEVICES names, its first line "Recovery" or "Full" telling the key's kind. A stand-in
// key holds no licence: every licence slot reads as empty, so no licence check passes through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartKey
{
    public enum SmartKeyKind
    {
        Full,
        Recovery
    }

    /// <summary>A connected smart key.</summary>
    public class SmartKeyInfo
    {
        public string SerialNumber { get; internal set; }
        public SmartKeyKind Kind { get; internal set; }
    }

    /// <summary>One licence slot of a key: how many licences it holds and for how many days.</summary>
    public class SmartKeyLicenseSlot
    {
        public int SlotId { get; internal set; }
        public int LicenseCount { get; internal set; }
        public int RemainingDays { get; internal set; }
    }

    public static class SmartKeyDevice
    {
        public const string DeviceFolderVariable = "SMARTKEY_DEVICES";

        /// <summary>The keys plugged in now, in serial number order.</summary>
        public static IList<SmartKeyInfo> GetConnectedKeys()
        {
            var keys = new List<SmartKeyInfo>();
            string folder = Environment.GetEnvironmentVariable(DeviceFolderVariable);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return keys;
            }
            string[] files = Directory.GetFiles(folder, "*.key");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                string firstLine = File.ReadAllText(file).Split('\n')[0].Trim();
                keys.Add(new SmartKeyInfo
                {
                    SerialNumber = Path.GetFileNameWithoutExtension(file),
                    Kind = string.Equals(firstLine, "Recovery", StringComparison.OrdinalIgnoreCase) ? SmartKeyKind.Recovery : SmartKeyKind.Full
                });
            }
            return keys;
        }

        /// <summary>Reads a licence slot of a connected key; a stand-in key's slots are empty.</summary>
        public static SmartKeyLicenseSlot ReadLicenseSlot(SmartKeyInfo key, int slotId)
        {
            if (key == null || !GetConnectedKeys().Any(k => k.SerialNumber == key.SerialNumber))
            {
                throw new IOException("Smart key " + key?.SerialNumber + " is not connected.");
            }
            return new SmartKeyLicenseSlot { SlotId = slotId, LicenseCount = 0, RemainingDays = 0 };
        }
    }
}
