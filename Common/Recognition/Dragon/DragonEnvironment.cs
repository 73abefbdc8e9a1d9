using SpeechRecognitionEngine;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// Whether the recognition engine is there and usable, and what kind of recognition runs.
    /// </summary>
    public class DragonEnvironment
    {
        public DragonEnvironment()
        {
            DragonProductInfo = new DragonProductInfo();
        }

        public DragonProductInfo DragonProductInfo { get; private set; }

        public RecognitionType RecognitionType { get; set; }

        /// <summary>The engine answers (its profile store can be read).</summary>
        public bool IsDragonAvailable
        {
            get { return RecognitionEngine.Instance.Ping(); }
        }

        public bool IsDragonSupported
        {
            get { return IsDragonAvailable; }
        }

        public bool CheckDragon(bool showMessage)
        {
            return IsDragonAvailable;
        }
    }

    /// <summary>
    /// The edition of the installed engine and the licences it needs.
    /// </summary>
    public class DragonProductInfo
    {
        /// <summary>The engine stand-in is no EU edition of version 4.</summary>
        public bool IsDMPE4VersionEU
        {
            get { return false; }
        }

        /// <summary>The engine may be used with a speech recognition or a Dragon licence.</summary>
        public bool IsDragonProductCompatibleWithLicense(bool isSrLicenseAvailable, bool isDrLicenseAvailable)
        {
            return isSrLicenseAvailable || isDrLicenseAvailable;
        }
    }
}
