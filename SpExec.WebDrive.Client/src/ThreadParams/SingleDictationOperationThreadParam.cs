namespace SpExec.WebDrive.Client.ThreadParams
{
    /// <summary>What an operation on one cloud dictation is given.</summary>
    public class SingleDictationOperationThreadParam : WebDriveThreadParamBase
    {
        public SingleDictationOperationThreadParam(string dictationFileSpec)
        {
            DictationFileSpec = dictationFileSpec;
        }

        /// <summary>The dictation; the operation may set the path it ended up at.</summary>
        public string DictationFileSpec { get; set; }
    }
}
