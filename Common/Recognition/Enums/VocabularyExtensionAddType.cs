namespace Zentevik.GALNENIA.SpeechExec.Recognition.Enums
{
    /// <summary>
    /// Where an unknown word is added.
    /// </summary>
    public enum VocabularyExtensionAddType
    {
        DoNotAdd = 0,
        AddToRelevantProfiles = 1,
        AddToAllUserProfiles = 2,
    }
}
