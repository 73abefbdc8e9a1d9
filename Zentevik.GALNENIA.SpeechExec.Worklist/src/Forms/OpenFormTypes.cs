using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// The kinds of window that the worklist waits for before it runs background work.
    /// </summary>
    [Flags]
    internal enum OpenFormTypes
    {
        None = 0,
        Adaptation = 1,
        AdaptationProgress = 2,
        AddUnknownWords = 4,
        CorrectionWindow = 8,
        DigitalRecorderPlayer = 16,
        DpmSourceTrainingInfo = 32,
        FlexNetLicenseWindow = 64,
        GeneralSettings = 128,
        OnlineRecorder = 256,
        OpenUser = 512,
        TrainUser = 1024,
    }
}
