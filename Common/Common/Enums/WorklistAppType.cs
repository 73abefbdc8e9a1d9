/*
 * Worklist application kinds, stored as numbers 0 to 2.
 */
namespace Zentevik.GALNENIA.SpeechExec.Common.Enums
{
    public enum WorklistAppType
    {
        FullApp = 0,
        Standard = 1,
        Live = 2,
    }
}
