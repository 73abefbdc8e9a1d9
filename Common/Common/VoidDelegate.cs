namespace Zentevik.GALNENIA.SpeechExec.Common
{
    public delegate void VoidDelegate();
}
