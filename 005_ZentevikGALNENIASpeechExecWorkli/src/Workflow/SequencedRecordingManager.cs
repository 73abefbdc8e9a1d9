using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    /// <summary>
    /// Holds the choices of the sequenced recording dialog (format, output folder, parts joined
    /// or not, automatic sequences and their interval in minutes) and creates the sequenced
    /// dictation from them.
    /// </summary>
    internal class SequencedRecordingManager
    {
        private static readonly SequencedRecordingManager s_instance = new SequencedRecordingManager();

        internal static SequencedRecordingManager I
        {
            get { return s_instance; }
        }

        internal enAudioFormat RecordingFormat { get; set; } = enAudioFormat.DSS_QP;

        internal FolderItem SelectedOutputFolderItem { get; set; }

        internal bool CreateFullDictationFromParts { get; set; }

        internal bool CreateSequencesAutomatically { get; set; }

        internal int AutomaticSequencesInterval { get; set; } = 1;

        internal void CreateNewSequencedDictation()
        {
            Trace.LogEnter("SequencedRecordingManager", "CreateNewSequencedDictation");
            throw new NotImplementedException("W: sequenced recording");
        }

        /// <summary>The file of a later part: "seq.dss" has "seq_002.dss" as its second part.</summary>
        internal static string getSequenceFileSpec(string firstPartFileSpec, int sequence)
        {
            return Path.Combine(Path.GetDirectoryName(firstPartFileSpec), Path.GetFileNameWithoutExtension(firstPartFileSpec) + "_" + (sequence + 1).ToString("000") + Path.GetExtension(firstPartFileSpec));
        }
    }
}
