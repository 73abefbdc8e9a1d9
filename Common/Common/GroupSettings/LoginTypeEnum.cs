namespace Zentevik.GALNENIA.SpeechExec.Common.GroupSettings
{
    /// <summary>
    /// How users log on: with their Windows user name, or with a name of their own.
    /// </summary>
    public enum LoginTypeEnum
    {
        Windows = 0,
        Custom = 1,
    }
}
