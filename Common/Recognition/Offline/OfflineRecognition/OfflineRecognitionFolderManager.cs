namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition
{
    /// <summary>
    /// Holds the dictation property configuration that the automatic transcription queue reads
    /// for the dictations it finds.
    /// </summary>
    public class OfflineRecognitionFolderManager
    {
        public string ConfigurationFilePath { get; private set; }

        public void Initialize(string configurationFilePath)
        {
            ConfigurationFilePath = configurationFilePath;
        }

        public void Deinitialize()
        {
            ConfigurationFilePath = null;
        }
    }
}
