using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller.Common;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.ExecDictMetaDataHandling
{
    /// <summary>
    /// The adaptation data a dictation of the adaptation folder carries beside its audio file
    /// ("name.wav"): the file "name.adp" with the lines Profile=, Mode= (the AdaptationMode
    /// flags still to do) and State=, and the corrected text in "name.txt".
    /// </summary>
    public sealed class ExecDictMetaData
    {
        public const string MetaDataExtension = ".adp";
        public const string AudioExtension = ".wav";
        public const string TextExtension = ".txt";

        private ExecDictMetaData(string audioFile)
        {
            AudioFile = audioFile;
        }

        public string AudioFile { get; private set; }

        public string MetaDataFile => Path.ChangeExtension(AudioFile, MetaDataExtension);

        public string TextFile => Path.ChangeExtension(AudioFile, TextExtension);

        public string Profile { get; set; }

        public AdaptationMode Mode { get; set; }

        public DictAdaptationState State { get; set; }

        public string CorrectedText => File.Exists(TextFile) ? File.ReadAllText(TextFile) : string.Empty;

        /// <summary>
        /// Reads the data of the dictation whose audio file or meta data file is given.
        /// </summary>
        public static ExecDictMetaData Read(string file)
        {
            var data = new ExecDictMetaData(Path.ChangeExtension(file, AudioExtension));
            Dictionary<string, string> values = File.ReadAllLines(data.MetaDataFile)
                .Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);
            string value;
            data.Profile = values.TryGetValue("Profile", out value) ? value : string.Empty;
            data.Mode = values.TryGetValue("Mode", out value) ? (AdaptationMode)int.Parse(value) : AdaptationMode.None;
            data.State = values.TryGetValue("State", out value) ? (DictAdaptationState)Enum.Parse(typeof(DictAdaptationState), value) : DictAdaptationState.Pending;
            return data;
        }

        /// <summary>Makes the data of a dictation put into the adaptation folder, waiting for the modes.</summary>
        public static ExecDictMetaData Create(string audioFile, string profile, AdaptationMode mode)
        {
            var data = new ExecDictMetaData(audioFile) { Profile = profile, Mode = mode, State = DictAdaptationState.Pending };
            data.Write();
            return data;
        }

        public void Write()
        {
            File.WriteAllLines(MetaDataFile, new[] { "Profile=" + Profile, "Mode=" + (int)Mode, "State=" + State });
        }
    }
}
