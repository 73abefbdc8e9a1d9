/*
 * Generic handler types that take one or two arguments and return nothing.
 */
namespace Zentevik.GALNENIA.SpeechExec.Common.EventHandling
{
    public delegate void TemplatedVoidDelegate<T>(T arg);

    public delegate void TemplatedVoidTwoParamsDelegate<T1, T2>(T1 arg1, T2 arg2);
}
