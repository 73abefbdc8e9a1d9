/*
 * Maps a ProductType to the ProductName that product keys are issued for, through one shared
 * instance.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model
{
    /// <summary>Maps the installed product type to the product name its keys are issued for.</summary>
    public class ExistingVersionsOfProducts
    {
        public static ExistingVersionsOfProducts I { get; } = new ExistingVersionsOfProducts();

        public ProductName GetProductNameForSE11ProductType(ProductType productType)
        {
            switch (productType)
            {
                case ProductType.Dictate:
                    return ProductName.Dictate;
                case ProductType.Transcribe:
                    return ProductName.Transcribe;
                // Any other type, ProductType.None among them, gives ProductName.None, and
                // IsValidForProduct returns WrongProduct for every well-formed key checked against
                // that name.
                default:
                    return ProductName.None;
            }
        }
    }
}
