/*
 * Adapts speech recognizer user profiles using the metadata files in the adaptation folder, and
 * keeps each dictation's adaptation state on disk in those files. GetDictationsForAdaptation picks
 * the dictations that ask for a mode, marks them InProgress and groups them by profile. From
 * there, one path collects unknown words, a host builds the word table, GroupWordsByProfile turns
 * it into per-profile data, and StartVocabularyExtension adds the words. The other path is
 * StartAcousticAdaptation. Each run saves a profile before changing it and restores it when the
 * run is cancelled or fails. In its finally block it cleans up the saved copies and rolls
 * InProgress dictations back to Pending, so an interrupted run leaves nothing stuck.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpeechRecognitionEngine;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller.Common;
using Zentevik.GALNENIA.SpeechExec.Global.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.ExecDictMetaDataHandling;
using Strings = Zentevik.GALNENIA.SpeechExec.Recognition.Resources.Strings;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
    /// <summary>
    /// Runs the adaptations of the speech recognizer's user profiles from the dictations of the
    /// adaptation folder: collecting unknown words, vocabulary extension, acoustic adaptation,
    /// saving/restoring/cleaning up the profiles around a change, and the adaptation state of the
    /// dictations with its roll-back. Every step is reported by an event; a progress handler sets
    /// Cancel on the event to stop the run.
    /// </summary>
    public sealed partial class AdaptationManager
    {
        /// <summary>ID of the progress row of the dictation collection (dictations count from 1).</summary>
        public const int ID_DICT_COLLECT = 0;
        /// <summary>Rows of profile steps (save, restore, cleanup) start here, apart from the dictation rows.</summary>
        private const int ID_PROFILE_BASE = 1000;

        private AdaptationManager() { }

        public static AdaptationManager I { get; } = new AdaptationManager();

        #region Events
        public event TemplatedVoidDelegate<DictCollectProgressEventArgs> PreviewDictationCollectProgress;
        /// <summary>
        /// The first argument is a negative row ID (-1, -2, ...), so skipped rows never collide
        /// with ID_DICT_COLLECT (0), with dictation rows counted from 1, or with profile rows from
        /// 1001.
        /// </summary>
        public event TemplatedVoidTwoParamsDelegate<int, string> DictationSkipped;
        public event TemplatedVoidDelegate<AdaptationProgressEventArgs> PreviewAdaptationProgress;
        public event TemplatedVoidDelegate<CollectUnknownWordsFinishedEventArgs> CollectUnknownWordsFinished;
        public event TemplatedVoidDelegate<AdaptationFinishReason> AcousticAdaptationFinished;
        public event TemplatedVoidDelegate<SaveDragonProfileProgressEventArgs> PreviewSaveDragonUserProgress;
        public event TemplatedVoidDelegate<RollbackDictStateProgressEventArgs> RollbackDictStateProgress;
        public event TemplatedVoidDelegate<VocabularyExtensionProgressEventArgs> PreviewVocabularyExtensionProgress;
        public event TemplatedVoidDelegate<AdaptationFinishReason> VocabularyExtensionFinished;
        public event TemplatedVoidDelegate<RestoreDragonProfileProgressEventArgs> PreviewRestoreDragonUserProgress;
        public event TemplatedVoidDelegate<CleanupDragonProfileProgressEventArgs> PreviewCleanupDragonUserProgress;
        /// <summary>
        /// This event is raised with the dictations still waiting after every collection and every
        /// rollback, so a listener can refresh its list.
        /// </summary>
        public event AdaptationFolderMonitor.AdaptationFolderContentChangedEventHandler AdaptationFolderContentChanged;
        #endregion

        #region Properties
        public string AdaptationFolderPath { get; set; }

        /// <summary>
        /// A null or empty path counts as no folder, so ReadMetaData returns an empty set instead
        /// of asking the file system.
        /// </summary>
        public bool IsAdaptationFolderExists => !string.IsNullOrEmpty(AdaptationFolderPath) && Directory.Exists(AdaptationFolderPath);

        public bool AutoCloseProgressFormAfterSuccessfulAdaptation { get; set; }

        private static RecognitionEngine Engine => RecognitionEngine.Instance;
        #endregion

        #region Adaptation folder
        /// <summary>
        /// The dictations of the adaptation folder that still wait for an adaptation.
        /// </summary>
        public AdaptationInformation[] GetAdaptationInformation()
        {
            // Dictations whose mode is None ask for nothing and are left out, as are finished
            // ones. Dictations still InProgress from an interrupted run are listed.
            return ReadMetaData().Where(m => m.State != DictAdaptationState.Adapted && m.Mode != AdaptationMode.None)
                .Select(m => new AdaptationInformation(Path.GetFileName(m.AudioFile), m.Mode)).ToArray();
        }

        private IEnumerable<ExecDictMetaData> ReadMetaData()
        {
            // When the folder is missing, there are simply no dictations to offer.
            if (!IsAdaptationFolderExists)
            {
                return new ExecDictMetaData[0];
            }
            // Sorting by name (case-insensitive) gives a fixed processing order whatever order the
            // file system returns. ToList reads every metadata file once, so later enumerations do
            // not go back to the disk.
            return Directory.GetFiles(AdaptationFolderPath, "*" + ExecDictMetaData.MetaDataExtension)
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase).Select(ExecDictMetaData.Read).ToList();
        }

        /// <summary>
        /// The dictations that ask for the adaptation, grouped by the profile of their author.
        /// Dictations whose profile or audio is missing are reported as skipped. With
        /// <paramref name="takeForAdaptation"/> the dictations are marked as in progress and the
        /// collection is reported; without, it only looks again.
        /// </summary>
        public Dictionary<DragonProfile, IDictationProperty[]> GetDictationsForAdaptation(AdaptationMode mode, bool takeForAdaptation, IBeginEndCallback callback)
        {
            // Collection progress is reported only when dictations are being taken; a plain
            // look-again call stays silent.
            if (takeForAdaptation) PreviewDictationCollectProgress?.Invoke(new DictCollectProgressEventArgs(AdaptationOperationState.Running, Strings.ADAPTATION_COLLECTING_DICTATIONS));
            var groups = new Dictionary<DragonProfile, List<IDictationProperty>>();
            int skipped = 0;
            // Mode is a flag set, so a dictation asking for acoustic and vocabulary adaptation
            // passes for either mode. InProgress dictations are not excluded, so one left over by
            // an aborted run is taken again.
            foreach (ExecDictMetaData meta in ReadMetaData().Where(m => (m.Mode & mode) != 0 && m.State != DictAdaptationState.Adapted))
            {
                string fileName = Path.GetFileName(meta.AudioFile);
                // If the profile is missing, the no-profile message is used even when the audio is
                // missing as well. The no-audio message appears only when the profile exists. The
                // counter is pre-incremented before negation, so the first skip is -1.
                if (!Engine.ProfileExists(meta.Profile) || !File.Exists(meta.AudioFile))
                {
                    DictationSkipped?.Invoke(-(++skipped), string.Format(Engine.ProfileExists(meta.Profile) ? Strings.ADAPTATION_DICTATION_SKIPPED_NO_AUDIO : Strings.ADAPTATION_DICTATION_SKIPPED_NO_PROFILE, fileName, meta.Profile));
                    continue;
                }
                if (takeForAdaptation)
                {
                    // The InProgress state is written to disk right away, so it survives until
                    // MarkDone or RollBack changes it.
                    meta.State = DictAdaptationState.InProgress;
                    meta.Write();
                }
                // A new DragonProfile is built for each dictation. Dictations of one author
                // therefore share a group only if equal-named DragonProfile instances match as
                // dictionary keys.
                var profile = new DragonProfile(meta.Profile);
                if (!groups.ContainsKey(profile))
                {
                    groups[profile] = new List<IDictationProperty>();
                }
                groups[profile].Add(new DictationFile(meta.AudioFile, meta.Profile));
            }
            // The reported total sums every group, so it counts dictations across all profiles,
            // not profiles.
            if (takeForAdaptation) PreviewDictationCollectProgress?.Invoke(new DictCollectProgressEventArgs(AdaptationOperationState.Succeeded, string.Format(Strings.ADAPTATION_DICTATIONS_COLLECTED, groups.Values.Sum(g => g.Count))));
            // States may just have changed to InProgress, so listeners get the current waiting
            // list.
            AdaptationFolderContentChanged?.Invoke(GetAdaptationInformation());
            return groups.ToDictionary(g => g.Key, g => g.Value.ToArray());
        }
        #endregion

        #region Vocabulary extension
        /// <summary>
        /// Collects the words of the dictations' corrected texts that their profiles lack. A
        /// dictation without unknown words needs no vocabulary extension and is marked done.
        /// </summary>
        public void StartCollectingUnknownWords(IBeginEndCallback callback)
        {
            // The reason starts as Completed and is overwritten by every exit other than a normal
            // finish. The finally block reads it to decide on rollback.
            AdaptationFinishReason reason = AdaptationFinishReason.Completed;
            var words = new Dictionary<string, List<DragonProfile>>();
            var groups = new Dictionary<DragonProfile, IDictationProperty[]>();
            try
            {
                // Returning early here still runs the finally block. groups is still empty, so the
                // rollback touches nothing and the finish event reports DragonCrashed with no
                // words.
                if (!Engine.Ping())
                {
                    reason = AdaptationFinishReason.DragonCrashed;
                    return;
                }
                groups = GetDictationsForAdaptation(AdaptationMode.AdaptationVocabularyExtension, true, callback);
                // The groups are flattened into (profile, dictation) pairs, so progress counts
                // over all dictations. For example, groups of 3 and 2 dictations give rows 1 to 5
                // of 5.
                var dictations = groups.SelectMany(g => g.Value.Select(d => new KeyValuePair<DragonProfile, IDictationProperty>(g.Key, d))).ToList();
                for (int i = 0; i < dictations.Count; i++)
                {
                    DragonProfile profile = dictations[i].Key;
                    // The metadata is read again for each dictation to get its corrected text from
                    // disk.
                    ExecDictMetaData meta = ExecDictMetaData.Read(dictations[i].Value.DictationFileName);
                    string name = Path.GetFileName(meta.AudioFile);
                    var running = new AdaptationProgressEventArgs(i + 1, dictations.Count, name, AdaptationOperation.CollectingUnknownWords, AdaptationOperationState.Running, Strings.ADAPTATION_COLLECTING_UNKNOWN_WORDS);
                    PreviewAdaptationProgress?.Invoke(running);
                    // Cancel is checked after the Running event and before the engine call, so the
                    // current dictation is left untouched and is rolled back with the rest.
                    if (running.Cancel)
                    {
                        reason = AdaptationFinishReason.UserCanceled;
                        break;
                    }
                    string[] unknown = Engine.CollectUnknownWords(profile.Name, meta.CorrectedText);
                    foreach (string word in unknown)
                    {
                        // Each word maps to a list of distinct profiles. A word found in two
                        // dictations of profile A and one of profile B ends up as [A, B].
                        if (!words.ContainsKey(word))
                        {
                            words[word] = new List<DragonProfile>();
                        }
                        if (!words[word].Contains(profile))
                        {
                            words[word].Add(profile);
                        }
                    }
                    // Only dictations without unknown words are finished here. Dictations with
                    // unknown words stay InProgress after a completed run until
                    // StartVocabularyExtension marks them done or rolls them back.
                    if (unknown.Length == 0)
                    {
                        MarkDone(meta, AdaptationMode.AdaptationVocabularyExtension);
                    }
                    PreviewAdaptationProgress?.Invoke(new AdaptationProgressEventArgs(i + 1, dictations.Count, name, AdaptationOperation.CollectingUnknownWords, AdaptationOperationState.Succeeded, string.Format(Strings.ADAPTATION_UNKNOWN_WORDS_COLLECTED, unknown.Length)));
                }
            }
            catch (Exception ex) when (ex is RecognitionEngineException || ex is IOException)
            {
                // Pinging after the error separates a failed operation (engine still answers) from
                // a crashed engine.
                reason = Engine.Ping() ? AdaptationFinishReason.Failed : AdaptationFinishReason.DragonCrashed;
                // The failure row uses the profile-row ID base with a total of 0, so it does not
                // replace any dictation row.
                PreviewAdaptationProgress?.Invoke(new AdaptationProgressEventArgs(ID_PROFILE_BASE, 0, string.Empty, AdaptationOperation.CollectingUnknownWords, AdaptationOperationState.Failed, string.Format(Strings.ADAPTATION_OPERATION_FAILED, ex.Message)));
            }
            finally
            {
                // RollBack resets only InProgress dictations, so the ones MarkDone already moved
                // to Pending or Adapted keep their new state.
                if (reason != AdaptationFinishReason.Completed)
                {
                    RollBack(groups.Values.SelectMany(d => d), false);
                }
                // This event is raised on every path, including the early return. It hands over
                // both the words and the groups, so the caller can build the unknown-words table
                // and later roll back.
                CollectUnknownWordsFinished?.Invoke(new CollectUnknownWordsFinishedEventArgs(reason, words.ToDictionary(w => w.Key, w => w.Value.ToArray()), groups));
            }
        }

        /// <summary>
        /// The words marked for adding, grouped by the profiles they go to: the profiles they were
        /// found for, or every profile of the recognizer.
        /// </summary>
        public Dictionary<DragonProfile, VocabularyExtensionData> GroupWordsByProfile(DSUnknownWords.UnknownWordsDataTable unknownWords)
        {
            var result = new Dictionary<DragonProfile, VocabularyExtensionData>();
            foreach (DSUnknownWords.UnknownWordsRow row in unknownWords)
            {
                IEnumerable<DragonProfile> profiles;
                // The AddToVocabulary column is read as the enum. Any value other than the two add
                // types skips the row entirely.
                switch ((VocabularyExtensionAddType)row.AddToVocabulary)
                {
                    case VocabularyExtensionAddType.AddToRelevantProfiles:
                        profiles = row.RelevantProfiles;
                        break;
                    case VocabularyExtensionAddType.AddToAllUserProfiles:
                        // The profile list is taken from the engine at call time, so every
                        // existing profile gets the word, not just those it was found for.
                        profiles = Engine.GetProfileNames().Select(n => new DragonProfile(n));
                        break;
                    default:
                        continue;
                }
                foreach (DragonProfile profile in profiles)
                {
                    if (!result.ContainsKey(profile))
                    {
                        result[profile] = new VocabularyExtensionData();
                    }
                    // Words are keyed by written form. A later row with the same written form
                    // replaces the spoken form for that profile.
                    result[profile].Words[row.WrittenForm] = row.SpokenForm;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the words to each profile (saved before, restored when the run fails or is
        /// stopped) and marks the profile's dictations as done for vocabulary extension.
        /// </summary>
        public void StartVocabularyExtension(Dictionary<DragonProfile, VocabularyExtensionData> adaptationData, IBeginEndCallback callback)
        {
            AdaptationFinishReason reason = AdaptationFinishReason.Completed;
            var saved = new List<DragonProfile>();
            var done = new List<string>();
            DragonProfile current = null;
            // index is 1-based within the loop, and ID_PROFILE_BASE + index is the row ID shared
            // by the profile's save, restore and cleanup rows.
            int count = adaptationData.Count, index = 0;
            try
            {
                foreach (KeyValuePair<DragonProfile, VocabularyExtensionData> data in adaptationData)
                {
                    current = data.Key;
                    index++;
                    // When the save listener cancels, the profile is already saved and in saved,
                    // so cleanup still removes the copy. No restore is needed because nothing has
                    // changed yet.
                    if (!SaveProfile(current, ID_PROFILE_BASE + index, saved))
                    {
                        reason = AdaptationFinishReason.UserCanceled;
                        break;
                    }
                    // The percentage is computed before the work on this profile. With 3 profiles,
                    // the second profile shows 33 while running and 66 when done.
                    var running = new VocabularyExtensionProgressEventArgs(index, count, current.Name, AdaptationOperation.PerformingModificationsOnDragonProfile, AdaptationOperationState.Running, string.Format(Strings.ADAPTATION_ADDING_WORDS, data.Value.Words.Count, current.Name), (index - 1) * 100 / count);
                    PreviewVocabularyExtensionProgress?.Invoke(running);
                    if (running.Cancel)
                    {
                        reason = AdaptationFinishReason.UserCanceled;
                        // This restore undoes nothing but the save itself, because the words have
                        // not been added yet.
                        RestoreProfile(current, ID_PROFILE_BASE + index);
                        break;
                    }
                    // The count the engine returns is used only for the success message.
                    int added = Engine.AddWords(current.Name, data.Value.Words);
                    // Only dictations listed in this profile's data are marked done. done records
                    // them so the final rollback skips them.
                    foreach (string path in data.Value.DictationPaths)
                    {
                        MarkDone(ExecDictMetaData.Read(path), AdaptationMode.AdaptationVocabularyExtension);
                        done.Add(path);
                    }
                    PreviewVocabularyExtensionProgress?.Invoke(new VocabularyExtensionProgressEventArgs(index, count, current.Name, AdaptationOperation.PerformingModificationsOnDragonProfile, AdaptationOperationState.Succeeded, string.Format(Strings.ADAPTATION_WORDS_ADDED, added, current.Name), index * 100 / count));
                }
            }
            catch (Exception ex) when (ex is RecognitionEngineException || ex is IOException)
            {
                reason = Engine.Ping() ? AdaptationFinishReason.Failed : AdaptationFinishReason.DragonCrashed;
                // Math.Max keeps the divisor at least 1 when computing the progress percentage.
                PreviewVocabularyExtensionProgress?.Invoke(new VocabularyExtensionProgressEventArgs(index, count, current?.Name, AdaptationOperation.PerformingModificationsOnDragonProfile, AdaptationOperationState.Failed, string.Format(Strings.ADAPTATION_OPERATION_FAILED, ex.Message), index * 100 / Math.Max(count, 1)));
                // Only a profile that was actually saved is restored. If SaveProfile itself threw,
                // current is not in saved.
                if (current != null && saved.Contains(current))
                {
                    RestoreProfile(current, ID_PROFILE_BASE + index);
                }
            }
            finally
            {
                // Cleanup covers every saved profile, including restored ones, so no saved copy is
                // left behind.
                CleanupProfiles(saved);
                // Dictations that were not marked done go back to Pending. A null profile is
                // enough because RollBack uses only the file name.
                RollBack(adaptationData.Values.SelectMany(d => d.DictationPaths).Except(done).Select(p => new DictationFile(p, null)), false);
                VocabularyExtensionFinished?.Invoke(reason);
            }
        }
        #endregion

        #region Acoustic adaptation
        /// <summary>
        /// Adapts each profile to its dictations (audio and corrected text); the profile is saved
        /// before and restored when the run fails or is stopped, and its dictations adapted so far
        /// wait again.
        /// </summary>
        public void StartAcousticAdaptation(IBeginEndCallback callback)
        {
            AdaptationFinishReason reason = AdaptationFinishReason.Completed;
            var saved = new List<DragonProfile>();
            var done = new List<IDictationProperty>();
            var groups = new Dictionary<DragonProfile, IDictationProperty[]>();
            DragonProfile current = null;
            // index counts dictations across all profiles for the progress rows, while
            // profileIndex counts profiles for the save, restore and cleanup rows.
            int index = 0, profileIndex = 0;
            try
            {
                // As with word collection, a dead engine ends the run before any dictation is
                // taken, and the finally block has nothing to roll back.
                if (!Engine.Ping())
                {
                    reason = AdaptationFinishReason.DragonCrashed;
                    return;
                }
                groups = GetDictationsForAdaptation(AdaptationMode.AdaptationAcoustic, true, callback);
                int count = groups.Values.Sum(g => g.Length);
                foreach (KeyValuePair<DragonProfile, IDictationProperty[]> group in groups)
                {
                    current = group.Key;
                    // profileIndex is pre-incremented, so the first profile gets ID 1001. This
                    // matches the ID that CleanupProfiles derives from the profile's position in
                    // saved plus 1.
                    if (!SaveProfile(current, ID_PROFILE_BASE + ++profileIndex, saved))
                    {
                        reason = AdaptationFinishReason.UserCanceled;
                        break;
                    }
                    foreach (IDictationProperty dictation in group.Value)
                    {
                        ExecDictMetaData meta = ExecDictMetaData.Read(dictation.DictationFileName);
                        string name = Path.GetFileName(meta.AudioFile);
                        var running = new AdaptationProgressEventArgs(++index, count, name, AdaptationOperation.AcousticAdaptation, AdaptationOperationState.Running, string.Format(Strings.ADAPTATION_ACOUSTIC_ADAPTING, current.Name));
                        PreviewAdaptationProgress?.Invoke(running);
                        if (running.Cancel)
                        {
                            reason = AdaptationFinishReason.UserCanceled;
                            // This break leaves only the dictation loop. The check below restores
                            // the profile and ends the outer loop.
                            break;
                        }
                        int learnt = Engine.AdaptAcoustic(current.Name, meta.AudioFile, meta.CorrectedText);
                        // The dictation is marked done only after the engine call returns. If the
                        // call throws, the dictation stays InProgress and is rolled back.
                        MarkDone(meta, AdaptationMode.AdaptationAcoustic);
                        done.Add(dictation);
                        PreviewAdaptationProgress?.Invoke(new AdaptationProgressEventArgs(index, count, name, AdaptationOperation.AcousticAdaptation, AdaptationOperationState.Succeeded, string.Format(Strings.ADAPTATION_ACOUSTIC_ADAPTED, learnt)));
                    }
                    if (reason == AdaptationFinishReason.UserCanceled)
                    {
                        // Only this group's adapted dictations are reopened. Profiles finished
                        // earlier in the run keep their learning and their done state.
                        RestoreAcousticProfile(current, ID_PROFILE_BASE + profileIndex, group.Value.Intersect(done));
                        break;
                    }
                }
            }
            catch (Exception ex) when (ex is RecognitionEngineException || ex is IOException)
            {
                reason = Engine.Ping() ? AdaptationFinishReason.Failed : AdaptationFinishReason.DragonCrashed;
                // The failure row reuses the current index as both position and total.
                PreviewAdaptationProgress?.Invoke(new AdaptationProgressEventArgs(index, index, current?.Name, AdaptationOperation.AcousticAdaptation, AdaptationOperationState.Failed, string.Format(Strings.ADAPTATION_OPERATION_FAILED, ex.Message)));
                if (current != null && saved.Contains(current))
                {
                    RestoreAcousticProfile(current, ID_PROFILE_BASE + profileIndex, groups[current].Intersect(done));
                }
            }
            finally
            {
                CleanupProfiles(saved);
                // Adapted dictations are excluded here. Any whose profile was restored were
                // already set to Pending by RestoreAcousticProfile.
                RollBack(groups.Values.SelectMany(d => d).Except(done), false);
                AcousticAdaptationFinished?.Invoke(reason);
            }
        }

        /// <summary>
        /// Restores the profile; its adapted dictations, whose learning the restore undid, wait
        /// again for the acoustic adaptation with their mode.
        /// </summary>
        private void RestoreAcousticProfile(DragonProfile profile, int id, IEnumerable<IDictationProperty> adapted)
        {
            // If the restore fails, the learning stays in the profile, so the dictations stay
            // marked done.
            if (RestoreProfile(profile, id))
            {
                foreach (IDictationProperty dictation in adapted)
                {
                    ExecDictMetaData meta = ExecDictMetaData.Read(dictation.DictationFileName);
                    // OR-ing the flag back keeps any other mode the dictation still asks for, such
                    // as a pending vocabulary extension.
                    meta.Mode |= AdaptationMode.AdaptationAcoustic;
                    meta.State = DictAdaptationState.Pending;
                    meta.Write();
                }
            }
        }
        #endregion

        #region Profiles and dictation states
        private bool SaveProfile(DragonProfile profile, int id, List<DragonProfile> saved)
        {
            // The profile is added to saved before the listener can cancel, so cleanup always
            // reaches a saved copy.
            Engine.SaveProfile(profile.Name);
            saved.Add(profile);
            var e = new SaveDragonProfileProgressEventArgs(id, AdaptationOperationState.Succeeded, string.Format(Strings.ADAPTATION_PROFILE_SAVED, profile.Name));
            PreviewSaveDragonUserProgress?.Invoke(e);
            // The save row is reported as succeeded first, and the listener's Cancel is read
            // afterwards.
            return !e.Cancel;
        }

        /// <summary>
        /// A restore error is reported with the error flag set and returns false instead of
        /// throwing, so the calling run can go on to cleanup and rollback.
        /// </summary>
        private bool RestoreProfile(DragonProfile profile, int id)
        {
            try
            {
                Engine.RestoreProfile(profile.Name);
                PreviewRestoreDragonUserProgress?.Invoke(new RestoreDragonProfileProgressEventArgs(id, AdaptationOperationState.Succeeded, string.Format(Strings.ADAPTATION_PROFILE_RESTORED, profile.Name), false));
                return true;
            }
            catch (Exception ex) when (ex is RecognitionEngineException || ex is IOException)
            {
                PreviewRestoreDragonUserProgress?.Invoke(new RestoreDragonProfileProgressEventArgs(id, AdaptationOperationState.Failed, string.Format(Strings.ADAPTATION_PROFILE_RESTORE_FAILED, profile.Name, ex.Message), true));
                return false;
            }
        }

        private void CleanupProfiles(List<DragonProfile> saved)
        {
            // An IOException on one profile is reported and the loop moves on, so the other saved
            // copies are still cleaned up.
            foreach (DragonProfile profile in saved)
            {
                try
                {
                    Engine.CleanupProfile(profile.Name);
                    PreviewCleanupDragonUserProgress?.Invoke(new CleanupDragonProfileProgressEventArgs(ID_PROFILE_BASE + saved.IndexOf(profile) + 1, AdaptationOperationState.Succeeded, string.Format(Strings.ADAPTATION_PROFILE_CLEANED_UP, profile.Name), false));
                }
                catch (IOException ex)
                {
                    PreviewCleanupDragonUserProgress?.Invoke(new CleanupDragonProfileProgressEventArgs(ID_PROFILE_BASE + saved.IndexOf(profile) + 1, AdaptationOperationState.Failed, ex.Message, true));
                }
            }
        }

        /// <summary>
        /// The adaptation is done for the dictation; with no adaptation left it is adapted.
        /// </summary>
        private static void MarkDone(ExecDictMetaData meta, AdaptationMode mode)
        {
            // Clearing the flag leaves the other requests in place. With acoustic and vocabulary
            // requested, finishing vocabulary leaves acoustic and Pending, and finishing acoustic
            // afterwards leaves None and Adapted.
            meta.Mode &= ~mode;
            meta.State = meta.Mode == AdaptationMode.None ? DictAdaptationState.Adapted : DictAdaptationState.Pending;
            meta.Write();
        }

        /// <summary>
        /// Sets the dictations taken by an adaptation that did not finish back to waiting.
        /// </summary>
        public void ResetAdaptationDictationsState(IDictationProperty[] processedDictations)
        {
            // Public entry for the host: the rollback reports a row for each dictation.
            RollBack(processedDictations, true);
        }

        private void RollBack(IEnumerable<IDictationProperty> dictations, bool report)
        {
            // Row IDs count from 1 in the order the dictations are given.
            int id = 0;
            foreach (IDictationProperty dictation in dictations)
            {
                id++;
                string name = Path.GetFileName(dictation.DictationFileName);
                try
                {
                    ExecDictMetaData meta = ExecDictMetaData.Read(dictation.DictationFileName);
                    // Only InProgress dictations are reset, so a dictation already moved to
                    // Pending or Adapted by MarkDone keeps that state.
                    if (meta.State == DictAdaptationState.InProgress)
                    {
                        meta.State = DictAdaptationState.Pending;
                        meta.Write();
                    }
                    // Success rows appear only when reporting is asked for, but a failed reset is
                    // always reported.
                    if (report)
                    {
                        RollbackDictStateProgress?.Invoke(new RollbackDictStateProgressEventArgs(id, AdaptationOperationState.Succeeded, string.Format(Strings.ADAPTATION_DICTATION_STATE_RESET, name)));
                    }
                }
                catch (IOException ex)
                {
                    RollbackDictStateProgress?.Invoke(new RollbackDictStateProgressEventArgs(id, AdaptationOperationState.Failed, string.Format(Strings.ADAPTATION_OPERATION_FAILED, ex.Message)));
                }
            }
            // Listeners get the waiting list after every rollback, even an empty one.
            AdaptationFolderContentChanged?.Invoke(GetAdaptationInformation());
        }
        #endregion
    }
}
