/*
 * Tests of the offline adaptation UI drive the static AdaptationUIHelper and the
 * AdaptationManager.I instance against a TestData fixture. The fixture creates dictations from a
 * name, a profile, a mode and a text, and reads back their metadata and the profile vocabularies.
 * Dialogs the helper opens are handled by the callback given to TestData.Drive, which acts on each
 * form by its type. Private controls are reached through TestData.Field. Event handlers are added
 * just before a start call and removed right after it, because both the helper's events and the
 * manager are reached statically. The word editor and word grouping cases work on a DSUnknownWords
 * data set with no dialog.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpeechExec.Core.UI.WinForms.Forms;
using SpeechRecognitionEngine;
using SpExec.Common.Environment;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests
{
    public class AdaptationTests
    {
        [Fact]
        public void AdaptationChoiceDialogShowsAndRestartsTheFolderMonitor()
        {
            using (var data = new TestData())
            using (var owner = new Form())
            {
                var monitor = new AdaptationFolderMonitor(owner);
                string title = null;
                // The task dialog's title is kept for the assertion, then its button numbered 2 is
                // pressed.
                using (TestData.Drive(f => { var d = f as FrmTaskDialog; if (d != null) { title = d.Title; d.PerformButtonClick(2); } return true; }))
                {
                    AdaptationUIHelper.ShowAdaptationForm(owner, monitor);
                }
                Assert.Equal(Strings.TEXT_START_ADAPTATION_TITLE, title);
                // After the choice the folder monitor runs again, and no DragonPinger is left in
                // the ObjectFactory.
                Assert.True(monitor.IsRunning);
                Assert.False(ObjectFactory.ContainsInstance<DragonPinger>());
                monitor.Stop();

                // A subscriber that takes over the adaptation keeps the dialog closed and the monitor as it is.
                System.Action<System.ComponentModel.CancelEventArgs> takeOver = e => e.Cancel = true;
                AdaptationUIHelper.AdaptationStartingPreview += takeOver;
                AdaptationUIHelper.ShowAdaptationForm(owner, monitor);
                // The event is static, so the handler is removed at once to keep it out of later
                // tests.
                AdaptationUIHelper.AdaptationStartingPreview -= takeOver;
                Assert.False(monitor.IsRunning);
            }
        }

        [Fact]
        public void VocabularyExtensionAddsTheReviewedUnknownWords()
        {
            using (var data = new TestData())
            using (var owner = new Form())
            {
                // d1 goes from mode 3 to Mode=2 and d2 from mode 1 to Adapted, as the final
                // assertions check.
                data.AdaptationDictation("d1", "anna", 3, "the patient has hypertension");
                data.AdaptationDictation("d2", "ben", 1, "the meeting is on monday");
                // ApplicationInfo.I is global, so this role stays set for any later test in the
                // same process.
                ApplicationInfo.I.Role = Role.Author;
                string[] reviewed = null;
                using (TestData.Drive(f =>
                {
                    // The progress form is closed only once its Continue button is visible.
                    // Earlier calls pass it by.
                    if (f is FrmAdaptationProgress progress && TestData.Field<Control>(progress, "btnContinue").Visible)
                    {
                        progress.CloseForm();
                    }
                    else if (f is FrmAddUnknownWords words)
                    {
                        // The expected list is has and hypertension. No word of ben's text, and no
                        // other word of anna's, is offered.
                        reviewed = words.UnknownWords.Select(r => r.WrittenForm).ToArray();
                        // Setting has to DoNotAdd before OK keeps it out of anna's vocabulary
                        // while hypertension is added.
                        words.UnknownWords.First(r => r.WrittenForm == "has").AddToVocabulary = (int)VocabularyExtensionAddType.DoNotAdd;
                        TestData.Field<Button>(words, "btnOK").PerformClick();
                    }
                    else if (f is FrmProgress done && done.CancelButtonText == Strings.TEXT_CLOSE)
                    {
                        done.Close();
                    }
                    return true;
                }))
                {
                    AdaptationUIHelper.StartVocabularyExtension(owner);
                }
                Assert.Equal(new[] { "has", "hypertension" }, reviewed);
                Assert.Contains("hypertension", data.Vocabulary("anna"));
                Assert.DoesNotContain("has", data.Vocabulary("anna"));
                Assert.Contains("Mode=2", data.Meta("d1"));
                Assert.Contains("State=Adapted", data.Meta("d2"));
                // The in-progress flag is cleared by the time the helper returns.
                Assert.False(AdaptationUIHelper.IsAdaptationInProgress);
            }
        }

        [Fact]
        public void AcousticAdaptationLearnsTheTextsAndSkipsDictationsWithoutProfile()
        {
            using (var data = new TestData())
            using (var owner = new Form())
            {
                data.AdaptationDictation("d1", "anna", 2, "the patient has hypertension");
                data.AdaptationDictation("d3", "carl", 2, "hello");
                // With auto-close on, StartAcousticAdaptation returns without any dialog being
                // driven.
                AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation = true;
                var skipped = new List<string>();
                // Each skip reports an id and a reason text; only the reason is kept.
                Common.EventHandling.TemplatedVoidTwoParamsDelegate<int, string> onSkip = (id, reason) => skipped.Add(reason);
                AdaptationManager.I.DictationSkipped += onSkip;
                AdaptationUIHelper.StartAcousticAdaptation(owner);
                AdaptationManager.I.DictationSkipped -= onSkip;

                Assert.Contains("hypertension\t1", File.ReadAllText(Path.Combine(data.Root, "Profiles", "anna", "acoustic.txt")));
                Assert.Contains("State=Adapted", data.Meta("d1"));
                // carl has no profile, so d3 stays Pending and the skip reason names carl.
                Assert.Contains("State=Pending", data.Meta("d3"));
                Assert.Contains(skipped, s => s.Contains("carl"));
                // No .backup folder is left in anna's profile after a successful run.
                Assert.False(Directory.Exists(Path.Combine(data.Root, "Profiles", "anna", ".backup")));
            }
        }

        [Fact]
        public void StoppedAcousticAdaptationPutsTheUndoneDictationBackToPending()
        {
            using (var data = new TestData())
            using (var owner = new Form())
            {
                data.AdaptationDictation("d1", "anna", 3, "the patient has hypertension");
                data.AdaptationDictation("d2", "anna", 2, "the patient was seen today");
                AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation = true;
                FrmAdaptationProgress progress = null;
                // The user presses Stop once the first dictation is adapted.
                Common.EventHandling.TemplatedVoidDelegate<Offline.Adaptation.EventHandling.AdaptationProgressEventArgs> stopAfterFirst = e =>
                {
                    // ID 1 with Succeeded is the moment the first dictation is done. The click
                    // goes through Invoke so it runs on the form's thread whichever thread raises
                    // the event.
                    if (e.ID == 1 && e.OperationState == AdaptationOperationState.Succeeded)
                    {
                        progress = Application.OpenForms.OfType<FrmAdaptationProgress>().Single();
                        progress.Invoke(new System.Action(TestData.Field<Button>(progress, "btnCancel").PerformClick));
                    }
                };
                AdaptationManager.I.PreviewAdaptationProgress += stopAfterFirst;
                AdaptationUIHelper.StartAcousticAdaptation(owner);
                AdaptationManager.I.PreviewAdaptationProgress -= stopAfterFirst;

                Assert.Equal(AdaptationFinishReason.UserCanceled, progress.FinishReason);
                // Although d1 had finished, the stop rolls anna's profile back, so no acoustic
                // file remains. d1 keeps mode 3 and goes back to Pending.
                Assert.False(File.Exists(Path.Combine(data.Root, "Profiles", "anna", "acoustic.txt")));
                Assert.Contains("Mode=3", data.Meta("d1"));
                Assert.Contains("State=Pending", data.Meta("d1"));
                Assert.Contains("State=Pending", data.Meta("d2"));
                // The first row of the progress data set reports how many dictations were
                // collected, here 2.
                var firstLine = (DSAdaptationProgress.MainOperationRow)TestData.Field<DSAdaptationProgress>(progress, "_ds").MainOperation.Rows[0];
                Assert.Equal(string.Format(Recognition.Resources.Strings.ADAPTATION_DICTATIONS_COLLECTED, 2), firstLine.Description);
            }
        }

        [Fact]
        public void RollBackResetsTakenDictationsAndTheRecognizerCheckFollowsTheEngine()
        {
            using (var data = new TestData())
            using (var owner = new Form())
            {
                data.AdaptationDictation("d1", "anna", 1, "the patient has hypertension");
                // Taking dictations for vocabulary extension with the true flag marks them
                // InProgress in their metadata.
                Dictionary<DragonProfile, DictController.IDictationProperty[]> taken = AdaptationManager.I.GetDictationsForAdaptation(AdaptationMode.AdaptationVocabularyExtension, true, null);
                Assert.Contains("State=InProgress", data.Meta("d1"));
                AdaptationUIHelper.ResetAdaptationDictationsState(AdaptationManager.I, taken, owner);
                Assert.Contains("State=Pending", data.Meta("d1"));

                Assert.True(AdaptationUIHelper.CheckDragonIsAlive(false));
                // Pointing the engine at a folder that does not exist makes the alive check return
                // false.
                RecognitionEngine.Instance.ProfilesRoot = Path.Combine(data.Root, "gone");
                Assert.False(AdaptationUIHelper.CheckDragonIsAlive(false));
            }
        }

        [Fact]
        public void StoppedOrFailedAdaptationsRollBackTheirDictationsAndProfiles()
        {
            using (var data = new TestData())
            {
                data.AdaptationDictation("d1", "anna", 1, "the patient has hypertension");
                // Setting Cancel at the first progress report stops the collection. The finish
                // event then reports UserCanceled, and d1 is back to Pending.
                Common.EventHandling.TemplatedVoidDelegate<Offline.Adaptation.EventHandling.AdaptationProgressEventArgs> stop = e => e.Cancel = true;
                AdaptationFinishReason collectReason = AdaptationFinishReason.Completed;
                Common.EventHandling.TemplatedVoidDelegate<Offline.Adaptation.EventHandling.CollectUnknownWordsFinishedEventArgs> finished = e => collectReason = e.FinishReason;
                AdaptationManager.I.PreviewAdaptationProgress += stop;
                AdaptationManager.I.CollectUnknownWordsFinished += finished;
                AdaptationManager.I.StartCollectingUnknownWords(null);
                AdaptationManager.I.PreviewAdaptationProgress -= stop;
                AdaptationManager.I.CollectUnknownWordsFinished -= finished;
                Assert.Equal(AdaptationFinishReason.UserCanceled, collectReason);
                Assert.Contains("State=Pending", data.Meta("d1"));

                // The vocabulary extension stopped at the profile restores the profile's saved state.
                var words = new VocabularyExtensionData();
                words.Words["hypertension"] = "";
                Common.EventHandling.TemplatedVoidDelegate<Offline.Adaptation.EventHandling.VocabularyExtensionProgressEventArgs> stopExtension = e => e.Cancel = true;
                AdaptationManager.I.PreviewVocabularyExtensionProgress += stopExtension;
                AdaptationManager.I.StartVocabularyExtension(new Dictionary<DragonProfile, VocabularyExtensionData> { { new DragonProfile("anna"), words } }, null);
                AdaptationManager.I.PreviewVocabularyExtensionProgress -= stopExtension;
                // Cancelling at the profile leaves anna's vocabulary without the word.
                Assert.DoesNotContain("hypertension", data.Vocabulary("anna"));
            }
        }

        [Fact]
        public void WordEditorRejectsEmptyAndCaseSensitiveDuplicateWords()
        {
            var ds = new DSUnknownWords();
            ds.UnknownWords.AddWords(new Dictionary<string, DragonProfile[]> { { "Smith", new DragonProfile[0] }, { "Jones", new DragonProfile[0] } });
            // Rows keep insertion order, so index 1 is Jones, which the editor then renames.
            DSUnknownWords.UnknownWordsRow editing = ds.UnknownWords[1];
            var vm = new WordEditorViewModel(ds, editing);
            Assert.True(vm.IsOKEnabled);

            vm.WrittenForm = "";
            Assert.False(vm.IsOKEnabled);
            Assert.Equal(Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_EMPTY_WORD, vm.GetError((int)Validation.Word));

            // Duplicate checks are case-sensitive: smith is accepted next to Smith, but Smith
            // itself clashes with the first row.
            vm.WrittenForm = "smith";
            Assert.True(vm.IsOKEnabled);
            vm.WrittenForm = "Smith";
            Assert.Equal(Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST, vm.GetError((int)Validation.Word));
            // A spoken form equal to the written one clashes with the word without spoken form.
            vm.SpokenForm = "Smith";
            Assert.Equal(Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM, vm.GetError((int)Validation.Word));
            // A distinct spoken form makes the pair unique again, so OK is enabled.
            vm.SpokenForm = "smiff";
            Assert.True(vm.IsOKEnabled);

            // SaveChanges writes both forms back into the edited row.
            vm.SaveChanges();
            Assert.Equal("Smith", editing.WrittenForm);
            Assert.Equal("smiff", editing.SpokenForm);
        }

        [Fact]
        public void WordsAreGroupedByTheProfilesTheyGoTo()
        {
            using (var data = new TestData())
            {
                var anna = new DragonProfile("anna");
                var ds = new DSUnknownWords();
                ds.UnknownWords.AddWords(new Dictionary<string, DragonProfile[]> { { "hypertension", new[] { anna } }, { "counsel", new[] { new DragonProfile("ben") } }, { "metoprolol", new[] { anna } } });
                // counsel, the only word for ben, is set to DoNotAdd and metoprolol to
                // AddToAllUserProfiles. So anna gets hypertension and metoprolol, and ben gets
                // only metoprolol.
                ds.UnknownWords[1].AddToVocabulary = (int)VocabularyExtensionAddType.DoNotAdd;
                ds.UnknownWords[2].AddToVocabulary = (int)VocabularyExtensionAddType.AddToAllUserProfiles;

                Dictionary<DragonProfile, VocabularyExtensionData> groups = AdaptationManager.I.GroupWordsByProfile(ds.UnknownWords);

                Assert.Equal(new[] { "hypertension", "metoprolol" }, groups[anna].Words.Keys.OrderBy(w => w));
                // The lookup uses a new DragonProfile named ben, so profiles must compare equal by
                // name.
                Assert.Equal(new[] { "metoprolol" }, groups[new DragonProfile("ben")].Words.Keys);
                // Grouping also fills each row's relevant topic, Medical for hypertension.
                Assert.Equal("Medical", ds.UnknownWords[0].RelevantTopic);
            }
        }
    }
}
