using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using LicenseServer;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// The products and their licences in trusted storage. Trusted storage keeps, per product, the
    /// start of its trial encrypted with the machine ID, in a file and in the licensing registry
    /// key; a record missing from one place is read from the other and put back. A trial runs
    /// TrialPeriodDays from that start, and loading the trial again never moves it, so an expired
    /// trial stays expired. A record that cannot be read, or a start after today, counts as
    /// expired. Only the licence server activates a product.
    /// </summary>
    internal class NewLicController
    {
        internal const int TrialPeriodDays = 30;
        internal const string CurrentLicenseVersion = "11.0";
        private const string TrialRecordExtension = ".trial";

        internal static NewLicController I { get; } = new NewLicController();

        /// <summary>The folder of trusted storage.</summary>
        internal string StorageFolder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zentevik", "SpeechExec", "Licensing");

        /// <summary>The current user's registry key that keeps a copy of the trial records.</summary>
        internal string RegistryKeyPath { get; set; } = LicensingSettings.RegistryKeyPath;

        /// <summary>The product with its state read from trusted storage; null for ProductType.None.</summary>
        internal ProductInfo GetProductByProductType(ProductType productType)
        {
            Trace.LogEnter("NewLicController", "GetProductByProductType", "{0}", new object[] { productType });
            if (productType == ProductType.None)
            {
                return null;
            }
            var product = new ProductInfo
            {
                ProductType = productType,
                ProductKey = new ProductKey(""),
                LicenseVersion = new LicenseVersion(CurrentLicenseVersion)
            };
            ReadTrial(product);
            return product;
        }

        /// <summary>
        /// Loads the product's trial: a product that never had one starts it now; one that had it
        /// keeps its stored start, so its state and expiration stay as they were.
        /// </summary>
        internal void LoadTrialAsrForProduct(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "LoadTrialAsrForProduct");
            if (ReadTrialRecord(product.ProductType) != null)
            {
                ReadTrial(product);
                return;
            }
            product.ExpirationDate = DateTime.Now.AddDays(TrialPeriodDays);
            product.State = LicenseState.Trial;
        }

        /// <summary>Writes the product's trial into trusted storage unless a trial is stored already.</summary>
        internal void UpdateProduct(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "UpdateProduct");
            if (product.State != LicenseState.Trial || ReadTrialRecord(product.ProductType) != null)
            {
                return;
            }
            string start = product.ExpirationDate.AddDays(-TrialPeriodDays).ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
            WriteTrialRecord(product.ProductType, MIDManager.EncryptWithMID(start, MIDManager.HardwareMachineID));
        }

        /// <summary>The activation request for the product, carrying this machine's ID.</summary>
        internal ActivationRequest CreateActivationRequest(ProductInfo product, bool includeLicenseVersion = false)
        {
            Trace.LogEnter("NewLicController", "CreateActivationRequest");
            var request = new XElement("ActivationRequest",
                new XElement("RequestId", Guid.NewGuid().ToString()),
                new XElement("ProductType", product?.ProductType ?? ProductType.None),
                new XElement("ProductKey", product?.ProductKey?.Key ?? ""),
                new XElement("MachineId", MIDManager.HardwareMachineID));
            if (includeLicenseVersion && product?.LicenseVersion != null)
            {
                request.Add(new XElement("LicenseVersion", product.LicenseVersion.Version));
            }
            return new ActivationRequest(request.ToString());
        }

        /// <summary>
        /// Sends the product's activation request to the licence server. A refusal is thrown as a
        /// LicenseActivationException and leaves the product and trusted storage as they were.
        /// </summary>
        internal void ActivateProduct(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "ActivateProduct");
            ActivationResponse response = ActivationServer.Activate(CreateActivationRequest(product, true).ActivationXMLContent);
            if (!response.IsActivated)
            {
                throw new LicenseActivationException(response.ErrorCode, response.Message);
            }
        }

        private string TrialRecordPath(ProductType productType)
        {
            return Path.Combine(StorageFolder, productType + TrialRecordExtension);
        }

        /// <summary>
        /// The product's trial record from its file, else from the registry; a record found in one
        /// place only is written to the other. Null when neither holds one.
        /// </summary>
        private string ReadTrialRecord(ProductType productType)
        {
            string path = TrialRecordPath(productType);
            string inFile = File.Exists(path) ? File.ReadAllText(path) : null;
            string inRegistry;
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
            {
                inRegistry = key?.GetValue(productType + TrialRecordExtension) as string;
            }
            string record = inFile ?? inRegistry;
            if (record != null && (inFile == null || inRegistry == null))
            {
                WriteTrialRecord(productType, record);
            }
            return record;
        }

        private void WriteTrialRecord(ProductType productType, string record)
        {
            Directory.CreateDirectory(StorageFolder);
            File.WriteAllText(TrialRecordPath(productType), record);
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
            {
                key.SetValue(productType + TrialRecordExtension, record);
            }
        }

        private void ReadTrial(ProductInfo product)
        {
            string record = ReadTrialRecord(product.ProductType);
            if (record == null)
            {
                product.State = LicenseState.Unlicensed;
                product.ExpirationDate = DateTime.MinValue;
                return;
            }
            DateTime start;
            string stored = MIDManager.DecryptWithMID(record, MIDManager.HardwareMachineID);
            if (stored == null || !DateTime.TryParse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out start) || start > DateTime.UtcNow)
            {
                product.State = LicenseState.Expired;
                product.ExpirationDate = DateTime.MinValue;
                return;
            }
            product.ExpirationDate = start.AddDays(TrialPeriodDays).ToLocalTime();
            product.State = product.ExpirationDate > DateTime.Now ? LicenseState.Trial : LicenseState.Expired;
        }
    }

    /// <summary>The licence server refused an activation.</summary>
    internal class LicenseActivationException : Exception
    {
        internal LicenseActivationException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        internal string ErrorCode { get; private set; }
    }
}
