using System.IO;

namespace SpExec.WebDrive.Client.Advert
{
    /// <summary>
    /// Where an advert is placed in the program.
    /// </summary>
    public enum SEADPlacementType
    {
        WizardStart,
    }

    /// <summary>
    /// An advert image kept in the local advert cache, and the page it links to.
    /// </summary>
    public class AdImage
    {
        public string LocalCacheFilePath { get; set; }

        public string Url { get; set; }
    }

    /// <summary>
    /// The adverts of the local advert cache: for each placement an image "&lt;placement&gt;.png"
    /// with its link in "&lt;placement&gt;.url"; "default.url" holds the link shown without one.
    /// </summary>
    public class Advertiser
    {
        private static readonly Advertiser _instance = new Advertiser();

        public static Advertiser I
        {
            get { return _instance; }
        }

        public string CacheFolder { get; set; } = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SpeechExec", "Adverts");

        /// <summary>The cached advert of the placement; null when none is cached.</summary>
        public AdImage GetCurrentAdImage(SEADPlacementType placement)
        {
            string image = Path.Combine(CacheFolder, placement + ".png");
            if (!File.Exists(image))
            {
                return null;
            }
            return new AdImage { LocalCacheFilePath = image, Url = ReadLink(placement + ".url") };
        }

        public string GetDefaultAdUrl(SEADPlacementType placement)
        {
            return ReadLink("default.url");
        }

        /// <summary>Opens the page the advert links to, or the default page of the placement.</summary>
        public void OpenAdUrl(AdImage adImage, SEADPlacementType placement)
        {
            string url = adImage != null && adImage.Url != "" ? adImage.Url : GetDefaultAdUrl(placement);
            if (url != "")
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
            }
        }

        private string ReadLink(string fileName)
        {
            string file = Path.Combine(CacheFolder, fileName);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
        }
    }
}
