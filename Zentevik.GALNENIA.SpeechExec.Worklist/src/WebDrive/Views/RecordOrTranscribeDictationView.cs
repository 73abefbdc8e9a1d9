/*
 * Holds two settable flags for a record or transcribe operation: whether a simple player is wanted
 * and whether checkout was stopped. The class adds no behaviour of its own.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using SpExec.WebDrive.Client.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class RecordOrTranscribeDictationView : WebDriveViewBase, IRecordOrTranscribeDictationView
    {
        public RecordOrTranscribeDictationView()
        {
        }

        public RecordOrTranscribeDictationView(IProgressCallback progressForm)
            : base(progressForm)
        {
        }

        public bool SimplePlayerRequested { get; set; }
        public bool IsCheckOutStopped { get; set; }
    }
}
