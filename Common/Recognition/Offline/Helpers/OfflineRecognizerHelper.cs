using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Helpers
{
    /// <summary>
    /// The temp folder that offline recognition works in.
    /// </summary>
    public class OfflineRecognizerHelper
    {
        public bool DoesSrTempDirectoryExist()
        {
            return Directory.Exists(OfflineRecognizerModel.SRAudioTempDirectoryPath);
        }

        public void CreateSrTempDirectory()
        {
            Directory.CreateDirectory(OfflineRecognizerModel.SRAudioTempDirectoryPath);
        }
    }

    public static class OfflineRecognizerModel
    {
        /// <summary>Where the audio copies for offline recognition are made.</summary>
        public static string SRAudioTempDirectoryPath
        {
            get { return Path.Combine(Path.GetTempPath(), "SpeechExec", "SRAudio"); }
        }
    }
}
