namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>A command handler that needs no input.</summary>
    internal delegate void DelVoidFunctionality();

    /// <summary>A command handler shared by several commands; it gets the ID it runs for.</summary>
    internal delegate void DelAudioFunctionality(FunctionalityID funcID);

    /// <summary>An adaptive playback handler; it gets the ID it runs for.</summary>
    internal delegate void DelAdaptivePBFunctionality(FunctionalityID funcID);

    internal delegate void DelFunctionalityEnabledChanged(FunctionalityID funcID, bool bNewEnabledState);

    internal delegate void DelFunctionalityLockedChanged(FunctionalityID funcID, bool bNewLockedState);

    internal delegate void DelFunctionalityAdded(FunctionalityID funcID);

    internal delegate void DelFunctionalityRemoved(FunctionalityID funcID);
}
