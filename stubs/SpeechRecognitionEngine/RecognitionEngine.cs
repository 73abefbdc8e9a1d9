// Stand-in for the desktop speech recognition engine (a host the recognition parts drive).
// It keeps user profiles as folders under a profile store: "vocabulary.txt" (one word a line,
// "written<TAB>spoken"), "topic.txt" (the profile's topic) and "acoustic.txt" (the word counts
// learnt by acoustic adaptation). The audio of a dictation is stood in for by a UTF-8 text file
// holding the spoken words. Recognition maps each spoken word to the profile's vocabulary
// (a known word as it is, an unknown one to its closest known word by edit distance, weighted
// by what acoustic adaptation learnt); unknown words are the words of a corrected text that the
// vocabulary lacks; "sources.txt" lists the profile's dictation sources (one a line: Microphone,
// DigitalRecorder or WAV); vocabulary extension adds words; acoustic adaptation counts the words of
// the corrected text; training leaves "trained.txt" (when it was trained); "language.txt" holds the
// profile's language (a culture name). Words spoken between "[" and "]" are spoken instructions.
// The profile store is set by ProfilesRoot (default: the
// SR_ENGINE_PROFILES environment variable, else a folder under the local application data).
// EngineAudio keeps the engine's recording volume and preferred playback device as they are set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SpeechRecognitionEngine
{
    /// <summary>Raised when the engine cannot serve a call (store gone, profile missing).</summary>
    public class RecognitionEngineException : Exception
    {
        public RecognitionEngineException(string message) : base(message) { }
    }

    public sealed class RecognitionEngine
    {
        private const string VocabularyFile = "vocabulary.txt", TopicFile = "topic.txt", AcousticFile = "acoustic.txt", BackupFolder = ".backup";
        private static readonly Regex WordPattern = new Regex(@"[\p{L}\p{N}'-]+", RegexOptions.Compiled);
        private readonly object _lock = new object();

        public static RecognitionEngine Instance { get; } = new RecognitionEngine();

        public RecognitionEngine()
        {
            ProfilesRoot = Environment.GetEnvironmentVariable("SR_ENGINE_PROFILES")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SpeechRecognitionEngine", "Profiles");
        }

        public string ProfilesRoot { get; set; }

        /// <summary>The engine's audio settings, shared by all who record or play through it.</summary>
        public EngineAudio Audio { get; } = new EngineAudio();

        /// <summary>The profile that offline recognition uses; the first profile when not set.</summary>
        public string CurrentUser
        {
            get => _currentUser ?? GetProfileNames().FirstOrDefault();
            set => _currentUser = value;
        }
        private string _currentUser;

        /// <summary>The engine answers while its profile store can be read.</summary>
        public bool Ping() => Directory.Exists(ProfilesRoot);

        public string[] GetProfileNames()
        {
            if (!Ping()) return new string[0];
            return Directory.GetDirectories(ProfilesRoot).Select(Path.GetFileName).Where(n => !n.StartsWith(".")).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToArray();
        }

        public bool ProfileExists(string profile) => !string.IsNullOrEmpty(profile) && Directory.Exists(ProfilePath(profile));

        public string GetTopic(string profile)
        {
            string file = Path.Combine(ProfilePath(profile), TopicFile);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
        }

        /// <summary>The profile's dictation sources.</summary>
        public string[] GetSources(string profile)
        {
            string file = Path.Combine(ProfilePath(profile), "sources.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() : new string[0];
        }

        /// <summary>The written forms of the profile's vocabulary.</summary>
        public HashSet<string> GetVocabulary(string profile)
        {
            lock (_lock)
            {
                string file = Path.Combine(CheckedProfilePath(profile), VocabularyFile);
                var words = new HashSet<string>(StringComparer.Ordinal);
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        string written = line.Split('\t')[0].Trim();
                        if (written.Length > 0) words.Add(written);
                    }
                }
                return words;
            }
        }

        public static string[] SplitWords(string text) => WordPattern.Matches(text ?? string.Empty).Cast<Match>().Select(m => m.Value).ToArray();

        /// <summary>Recognises the spoken words of <paramref name="audioFile"/> with the profile;
        /// <paramref name="progress"/> gets the percentage done and may return false to stop.</summary>
        public string Recognize(string profile, string audioFile, Func<int, bool> progress)
        {
            HashSet<string> vocabulary = GetVocabulary(profile);
            Dictionary<string, int> learnt = ReadAcoustic(profile);
            if (!File.Exists(audioFile)) throw new RecognitionEngineException("Audio file not found: " + audioFile);
            string[] spoken = SplitWords(File.ReadAllText(audioFile, Encoding.UTF8));
            var text = new List<string>(spoken.Length);
            for (int i = 0; i < spoken.Length; i++)
            {
                text.Add(BestMatch(spoken[i], vocabulary, learnt));
                int percent = (i + 1) * 100 / spoken.Length;
                if (progress != null && (percent != i * 100 / spoken.Length || i == 0) && !progress(percent)) return null;
            }
            return string.Join(" ", text);
        }

        /// <summary>Recognises spoken words as they are dictated (online recognition).</summary>
        public string RecognizeText(string profile, string spoken)
        {
            HashSet<string> vocabulary = GetVocabulary(profile);
            Dictionary<string, int> learnt = ReadAcoustic(profile);
            return string.Join(" ", SplitWords(spoken).Select(w => BestMatch(w, vocabulary, learnt)));
        }

        private static string BestMatch(string word, HashSet<string> vocabulary, Dictionary<string, int> learnt)
        {
            if (vocabulary.Contains(word)) return word;
            string lower = word.ToLowerInvariant();
            string best = word;
            double bestScore = double.MaxValue;
            foreach (string known in vocabulary)
            {
                int distance = EditDistance(lower, known.ToLowerInvariant());
                if (distance > Math.Max(1, word.Length / 3)) continue;
                learnt.TryGetValue(known, out int count);
                double score = distance - Math.Min(0.9, count * 0.1);
                if (score < bestScore) { bestScore = score; best = known; }
            }
            return best;
        }

        private static int EditDistance(string a, string b)
        {
            var d = new int[a.Length + 1, b.Length + 1];
            for (int i = 0; i <= a.Length; i++) d[i, 0] = i;
            for (int j = 0; j <= b.Length; j++) d[0, j] = j;
            for (int i = 1; i <= a.Length; i++)
                for (int j = 1; j <= b.Length; j++)
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
            return d[a.Length, b.Length];
        }

        /// <summary>The words of the corrected text that the profile's vocabulary lacks, in order of first use.</summary>
        public string[] CollectUnknownWords(string profile, string correctedText)
        {
            HashSet<string> vocabulary = GetVocabulary(profile);
            return SplitWords(correctedText).Where(w => !vocabulary.Contains(w) && !w.All(char.IsDigit)).Distinct(StringComparer.Ordinal).ToArray();
        }

        /// <summary>Adds the words (written form, spoken form) the profile lacks; returns how many were added.</summary>
        public int AddWords(string profile, IEnumerable<KeyValuePair<string, string>> words)
        {
            lock (_lock)
            {
                HashSet<string> vocabulary = GetVocabulary(profile);
                var lines = words.Where(w => !string.IsNullOrEmpty(w.Key) && vocabulary.Add(w.Key))
                                 .Select(w => string.IsNullOrEmpty(w.Value) ? w.Key : w.Key + "\t" + w.Value).ToList();
                File.AppendAllLines(Path.Combine(ProfilePath(profile), VocabularyFile), lines, Encoding.UTF8);
                return lines.Count;
            }
        }

        /// <summary>Learns the words of the corrected text for the profile; returns the number of words learnt.</summary>
        public int AdaptAcoustic(string profile, string audioFile, string correctedText)
        {
            lock (_lock)
            {
                if (!File.Exists(audioFile)) throw new RecognitionEngineException("Audio file not found: " + audioFile);
                Dictionary<string, int> learnt = ReadAcoustic(profile);
                string[] words = SplitWords(correctedText);
                foreach (string w in words) { learnt.TryGetValue(w, out int c); learnt[w] = c + 1; }
                File.WriteAllLines(Path.Combine(ProfilePath(profile), AcousticFile), learnt.Select(p => p.Key + "\t" + p.Value), Encoding.UTF8);
                return words.Length;
            }
        }

        private Dictionary<string, int> ReadAcoustic(string profile)
        {
            string file = Path.Combine(CheckedProfilePath(profile), AcousticFile);
            var learnt = new Dictionary<string, int>(StringComparer.Ordinal);
            if (File.Exists(file))
            {
                foreach (string[] parts in File.ReadAllLines(file, Encoding.UTF8).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                {
                    learnt[parts[0]] = int.Parse(parts[1]);
                }
            }
            return learnt;
        }

        /// <summary>Makes a new profile with the dictation source; false when one of that name exists.</summary>
        public bool CreateProfile(string profile, string source)
        {
            if (string.IsNullOrWhiteSpace(profile) || ProfileExists(profile)) return false;
            Directory.CreateDirectory(ProfilePath(profile));
            File.WriteAllText(Path.Combine(ProfilePath(profile), "sources.txt"), source);
            return true;
        }

        /// <summary>Trains the profile with the words read out in the training; returns how many it learnt.</summary>
        public int Train(string profile, string readText)
        {
            int learnt = AddWords(profile, SplitWords(readText).Select(w => new KeyValuePair<string, string>(w, null)));
            File.WriteAllText(Path.Combine(ProfilePath(profile), "trained.txt"), DateTime.Now.ToString("o"));
            return learnt;
        }

        public bool IsTrained(string profile) => ProfileExists(profile) && File.Exists(Path.Combine(ProfilePath(profile), "trained.txt"));

        /// <summary>The culture name of the profile's language; empty when the profile names none.</summary>
        public string GetLanguage(string profile)
        {
            string file = Path.Combine(CheckedProfilePath(profile), "language.txt");
            return File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
        }

        /// <summary>Splits the spoken words of the audio into the dictation and its spoken instructions (spoken between "[" and "]").</summary>
        public static void SplitSpokenInstructions(string spoken, out string dictation, out string instructions)
        {
            var inside = Regex.Matches(spoken ?? string.Empty, @"\[([^\]]*)\]").Cast<Match>().Select(m => m.Groups[1].Value.Trim());
            instructions = string.Join(" ", inside.Where(i => i.Length > 0));
            dictation = string.Join(" ", SplitWords(Regex.Replace(spoken ?? string.Empty, @"\[[^\]]*\]", " ")));
        }

        /// <summary>Keeps a copy of the profile's files to restore after a failed or stopped change.</summary>
        public void SaveProfile(string profile) => CopyFiles(CheckedProfilePath(profile), Path.Combine(ProfilePath(profile), BackupFolder));

        public void RestoreProfile(string profile)
        {
            string backup = Path.Combine(CheckedProfilePath(profile), BackupFolder);
            if (!Directory.Exists(backup)) throw new RecognitionEngineException("No saved state of profile " + profile);
            foreach (string file in Directory.GetFiles(ProfilePath(profile))) File.Delete(file);
            CopyFiles(backup, ProfilePath(profile));
        }

        public void CleanupProfile(string profile)
        {
            string backup = Path.Combine(ProfilePath(profile), BackupFolder);
            if (Directory.Exists(backup)) Directory.Delete(backup, true);
        }

        private static void CopyFiles(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
        }

        private string ProfilePath(string profile) => Path.Combine(ProfilesRoot, profile ?? string.Empty);

        private string CheckedProfilePath(string profile)
        {
            if (!Ping()) throw new RecognitionEngineException("The recognition engine does not respond.");
            if (!ProfileExists(profile)) throw new RecognitionEngineException("User profile not found: " + profile);
            return ProfilePath(profile);
        }
    }

    /// <summary>The engine's audio settings: recording volume and the preferred playback device.</summary>
    public sealed class EngineAudio
    {
        public int GlobalWaveInVolume { get; set; }

        public int PreferredWaveOutDeviceId { get; set; }
    }
}
