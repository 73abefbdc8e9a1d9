using System;
using System.Collections.Generic;
using System.IO;
using AudioDevice;
using Zentevik.GALNENIA.SpeechExec.Common.Audio;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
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

        /// <summary>
        /// Records a sequenced dictation into the output folder: the parts ("..._part001.dss",
        /// "..._part002.dss", ...) begin with each new sequence (by command, or every interval
        /// when automatic); each part is a dictation of its own, and the parts are joined into
        /// one dictation as well when chosen.
        /// </summary>
        internal void CreateNewSequencedDictation()
        {
            Trace.LogEnter("SequencedRecordingManager", "CreateNewSequencedDictation");
            if (SelectedOutputFolderItem == null)
            {
                return;
            }
            bool standardPlay = RecordingFormat == enAudioFormat.DSS_SP;
            WAVEFORMATEX format = standardPlay ? SupportedAudioFormats.STANDARDPLAY.WaveFormatEx : SupportedAudioFormats.QUALITYPLAY.WaveFormatEx;
            string folder = DirectoryHelper.resolvePath(SelectedOutputFolderItem.Path);
            string firstXml = Path.Combine(folder, WorkflowManager.generateTempDictationName(standardPlay ? "dss" : "ds2", true));
            string firstPart = firstXml.Substring(0, firstXml.Length - DictationProperty.XML_EXTENSION.Length);
            UserSettController.I.increaseFileCounter();
            WorkflowManager.createDictationXML(firstXml);
            PlayRecController.I.createNewDictationFile(firstPart, format, "");

            bool suspended = false;
            PlayRecCancelEventHandler onSuspend = e => suspended = true;
            PlayRecController.I.SuspendClicked += onSuspend;
            PlayRecResult result;
            List<string> parts = new List<string> { firstPart };
            try
            {
                PlayRecStartingInfo startingInfo = new PlayRecStartingInfo();
                startingInfo.DictationFileSpec = firstPart;
                startingInfo.OriginalDictationFileSpec = firstPart;
                startingInfo.DictationProperty = DictContWrapper.getDictationPropertyObject(firstPart);
                startingInfo.CreateSequencesAutomatically = CreateSequencesAutomatically;
                PlayRecController.I.Dictation.SequencedRecording = true;
                result = PlayRecController.I.recordFile(startingInfo);
                parts.AddRange(PlayRecController.I.SequenceFileSpecs);
            }
            finally
            {
                PlayRecController.I.SuspendClicked -= onSuspend;
                PlayRecController.I.SequenceFileSpecs.Clear();
            }

            finishParts(firstXml, parts, suspended ? enDictationState.stateSuspended : enDictationState.stateTranscribed, result);
        }

        /// <summary>
        /// Each part becomes a dictation with the first part's properties, its own length and the
        /// state; joined into the full dictation as well when chosen.
        /// </summary>
        internal void finishParts(string propertiesFileSpec, List<string> parts, enDictationState state, PlayRecResult result)
        {
            Trace.LogEnter("SequencedRecordingManager", "finishParts", "{0}, {1}", parts.Count, state);
            foreach (string part in parts)
            {
                finishPart(propertiesFileSpec, part, state, result);
            }
            if (CreateFullDictationFromParts && parts.Count > 1)
            {
                string full = getSequenceFileSpec(parts[0], -1);
                AudioPlayerRecorder.Join(full, parts.ToArray());
                finishPart(propertiesFileSpec, full, state, result);
            }
        }

        private static void finishPart(string propertiesFileSpec, string part, enDictationState state, PlayRecResult result)
        {
            if (!File.Exists(part + DictationProperty.XML_EXTENSION))
            {
                File.Copy(propertiesFileSpec, part + DictationProperty.XML_EXTENSION);
            }
            WorkflowManager.updateXMLFromSoundFile(part + DictationProperty.XML_EXTENSION, part, true, result);
            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(part);
            dict.State = state;
            dict.RecordedWith = RecordingSource.REALTIME;
            dict.SaveDictationProperties();
        }

        /// <summary>
        /// The file of a part: the first "AB0007_part001.dss" has "AB0007_part002.dss" as its
        /// second (sequence 1); sequence -1 is the joined dictation "AB0007.dss".
        /// </summary>
        internal static string getSequenceFileSpec(string firstPartFileSpec, int sequence)
        {
            string name = Path.GetFileNameWithoutExtension(firstPartFileSpec);
            int part = name.LastIndexOf("_part", StringComparison.Ordinal);
            name = (part < 0 ? name : name.Substring(0, part)) + (sequence < 0 ? "" : "_part" + (sequence + 1).ToString("000"));
            return Path.Combine(Path.GetDirectoryName(firstPartFileSpec), name + Path.GetExtension(firstPartFileSpec));
        }
    }
}
