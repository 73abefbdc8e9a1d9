namespace SpExec.WebDrive.Client
{
    /// <summary>
    /// Which files of a cloud dictation a synchronisation fetches.
    /// </summary>
    public enum GetWebDriveFileTypes
    {
        Dictation,
        DictationOnly,
        DictationsWithReplacementRules,
        LightWebdriveFiles_Undownloaded,
        DraFilesForDictationRestore,
        Both,
    }
}
