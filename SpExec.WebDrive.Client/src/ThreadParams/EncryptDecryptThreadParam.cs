namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>
    /// The dictations to encrypt or decrypt, synchronised with the cloud in their own thread
    /// first; afterwards the paths to use (renamed on conflict, unsynchronised ones dropped).
    /// </summary>
    public class EncryptDecryptThreadParam : WebDriveThreadParamBase
    {
        public EncryptDecryptThreadParam(string[] dictationFilePaths)
        {
            DictationFilePaths = dictationFilePaths;
        }

        public string[] DictationFilePaths { get; set; }
    }
}
