namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>What renaming a cloud dictation is given.</summary>
    public class RenameDictationThreadParam : WebDriveThreadParamBase
    {
        public RenameDictationThreadParam(string dictationFileSpec, string newDictationFileSpec)
        {
            DictationFileSpec = dictationFileSpec;
            NewDictationFileSpec = newDictationFileSpec;
        }

        /// <summary>The dictation; the rename sets the path it ended up at.</summary>
        public string DictationFileSpec { get; set; }

        public string NewDictationFileSpec { get; private set; }
    }
}
