namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>Whether edited properties are checked in while editing goes on or when it ends.</summary>
    public enum EditDictationPropertiesCheckInType
    {
        During,
        Finish,
    }
}
