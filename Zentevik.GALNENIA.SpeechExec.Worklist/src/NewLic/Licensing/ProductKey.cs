using System.Text.RegularExpressions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// A product key: five groups of five letters or digits joined by '-', whose first letter
    /// names the product ('D' Dictate, 'T' Transcribe). A key of the right form only lets the
    /// licensing wizard ask the licence server; it licenses nothing by itself.
    /// </summary>
    public class ProductKey
    {
        private static readonly Regex KeyFormat = new Regex("^[A-Z0-9]{5}(-[A-Z0-9]{5}){4}$");

        public ProductKey(string key)
        {
            Key = key;
        }

        public string Key { get; set; }

        public ProductKeyValidationResult IsValidForProduct(ProductName productName)
        {
            Trace.LogEnter(nameof(ProductKey), nameof(IsValidForProduct));
            if (string.IsNullOrWhiteSpace(Key))
            {
                return ProductKeyValidationResult.Empty;
            }
            string key = Key.Trim().ToUpperInvariant();
            if (!KeyFormat.IsMatch(key))
            {
                return ProductKeyValidationResult.InvalidFormat;
            }
            bool fits = (key[0] == 'D' && productName == ProductName.Dictate) || (key[0] == 'T' && productName == ProductName.Transcribe);
            return fits ? ProductKeyValidationResult.Ok : ProductKeyValidationResult.WrongProduct;
        }
    }
}
