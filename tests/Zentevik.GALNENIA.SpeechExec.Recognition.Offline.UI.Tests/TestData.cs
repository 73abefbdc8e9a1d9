/*
 * Gives each test a fresh temp folder with two user profiles and an adaptation folder, and points
 * the process-wide RecognitionEngine and AdaptationManager singletons at it; Dispose deletes the
 * folder. Helpers write adaptation dictations, read back metadata and vocabularies, read private
 * fields by reflection, and drive modal dialogs from a WinForms timer. Parallel test runs are
 * turned off for the assembly because every test repoints the same singletons.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpeechRecognitionEngine;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests
{
    /// <summary>
    /// A folder with user profiles, an adaptation folder and dictations, made for each test.
    /// </summary>
    internal sealed class TestData : IDisposable
    {
        public TestData()
        {
            // The "N" format gives 32 hex digits without hyphens, so each instance gets its own
            // root.
            Root = Path.Combine(Path.GetTempPath(), "p006test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "Adaptation"));
            Profile("anna", "Medical", "the patient was seen today for a follow up");
            Profile("ben", "Legal", "the meeting is on monday");
            RecognitionEngine.Instance.ProfilesRoot = Path.Combine(Root, "Profiles");
            RecognitionEngine.Instance.CurrentUser = "anna";
            AdaptationManager.I.AdaptationFolderPath = Path.Combine(Root, "Adaptation");
            AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation = false;
        }

        public string Root { get; }

        public string Profile(string name, string topic, string words)
        {
            string dir = Path.Combine(Root, "Profiles", name);
            Directory.CreateDirectory(dir);
            // One word per line; the split is on single spaces, so two spaces in a row would write
            // an empty line.
            File.WriteAllLines(Path.Combine(dir, "vocabulary.txt"), words.Split(' '));
            File.WriteAllText(Path.Combine(dir, "topic.txt"), topic);
            return dir;
        }

        /// <summary>A dictation of the adaptation folder: spoken words, corrected text, data.</summary>
        public string AdaptationDictation(string name, string profile, int mode, string text)
        {
            string audio = Path.Combine(Root, "Adaptation", name + ".wav");
            // The .wav holds the text itself, not audio; the .txt and .adp share its base name.
            File.WriteAllText(audio, text);
            File.WriteAllText(Path.ChangeExtension(audio, ".txt"), text);
            // Metadata as three key=value lines starting in state Pending; Meta returns this file
            // whole.
            File.WriteAllLines(Path.ChangeExtension(audio, ".adp"), new[] { "Profile=" + profile, "Mode=" + mode, "State=Pending" });
            return audio;
        }

        public string Meta(string name) => File.ReadAllText(Path.Combine(Root, "Adaptation", name + ".adp"));

        public string Vocabulary(string profile) => File.ReadAllText(Path.Combine(Root, "Profiles", profile, "vocabulary.txt"));

        public void Dispose()
        {
            // Only IOException is swallowed, leaving the folder behind; other failures propagate.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        /// <summary>
        /// Only non-public instance fields are searched; an unknown name gives a null FieldInfo and
        /// the call throws.
        /// </summary>
        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// While a modal dialog runs, calls <paramref name="act"/> with the topmost open form
        /// every 100 ms until it returns true for the given form.
        /// </summary>
        public static Timer Drive(Func<Form, bool> act)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The last visible form in OpenForms is taken as the topmost.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top != null)
                {
                    timer.Stop();
                    // Stopped while act runs so a dialog it opens cannot re-enter this handler,
                    // and restarted even if act throws; the caller must stop or dispose the
                    // returned timer.
                    try { act(top); } finally { timer.Start(); }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
