namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// Whether the profiles are kept in a folder of the user's choice, and which.
    /// </summary>
    public class DragonCustomProfileFolderOptions
    {
        public bool UseCustomDragonProfileFolderPath { get; set; }

        public string CustomDragonProfileFolderPath { get; set; }
    }
}
