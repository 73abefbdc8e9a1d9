namespace SpExec.WebDrive.Client.Activation.Enums
{
    using Zentevik.GALNENIA.SpeechExec.Core.Attributes;
    using SpExec.WebDrive.Client.Properties;

    /// <summary>
    /// Speakers profile options for number of speakers.
    /// </summary>
    public enum NumberOfSpeakersOption
    {
        /// <summary>
        /// Always ask option.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionAlwaysAsk", typeof(Resources))]
        AlwaysAsk = 0,

        /// <summary>
        /// One speaker.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionOne", typeof(Resources))]
        One = 1,

        /// <summary>
        /// Two speakers.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionTwo", typeof(Resources))]
        Two = 2,

        /// <summary>
        /// Three speakers.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionThree", typeof(Resources))]
        Three = 3,

        /// <summary>
        /// Four to five speakers.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionFourToFive", typeof(Resources))]
        FourToFive = 4,

        /// <summary>
        /// Six and more speakers.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionSixAndMore", typeof(Resources))]
        SixAndMore = 5
    }
}
