/*
 * Trackball speed setting, stored as its number from 0 to 3.
 */
namespace Zentevik.GALNENIA.SpeechExec.AudioManager.Enums
{
    public enum SpeechMikeTrackballSpeed
    {
        Slow = 0,
        Medium = 1,
        Fast = 2,
        VeryFast = 3
    }
}
