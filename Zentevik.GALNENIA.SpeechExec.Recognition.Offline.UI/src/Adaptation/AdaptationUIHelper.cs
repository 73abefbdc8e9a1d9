/*
 * Runs the speech-adaptation workflow from the UI. ShowAdaptationForm lets
 * AdaptationStartingPreview subscribers veto the start, checks the adaptation folder, pauses the
 * folder monitor, registers a fresh DragonPinger and then shows a task dialog whose buttons start
 * vocabulary extension or acoustic adaptation. Each of those shows a modal progress form on the UI
 * thread while a thread-pool worker calls AdaptationManager.I, calls Begin and End on the form
 * around the work, and closes the form through CloseProgressForm, which marshals to the form's
 * thread. Vocabulary extension runs in stages: it collects unknown words, lets the user pick them
 * in FrmAddUnknownWords, then adds them, with author installations using a FrmProgress driven by
 * VocabularyExtensionProgressHandler. The static IsAdaptationInProgress flag covers either
 * workflow, and AdaptationFinished is raised asynchronously when the workflow ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.ExtensionMethods;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using SpeechExec.Core.UI.WinForms.Forms;
using Strings = Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources.Strings;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation
{
    /// <summary>
    /// Class to handle various adaptation UI functionalities.
    /// </summary>
    public sealed class AdaptationUIHelper
    {
        // First layer - check whether the external program wants to interfere with the adaptation.
        public static event Action<CancelEventArgs> AdaptationStartingPreview;

        // Next to the event above, the external program has to report (with this event), if it finished using the variable profile
        public static event Action AdaptationFinished;

        // Indicates whether acoustic or vocabulary adaptation is in progress
        public static bool IsAdaptationInProgress { get; private set; }

        /// <summary>
        /// Shows window with adaptation choices to the user.
        /// </summary>
        /// <param name="parentForm">Parent form for proper displaying of adaptation choice window.</param>
        /// <param name="adaptFolderMonitor">Folder monitor</param>
        public static void ShowAdaptationForm(Form parentForm, AdaptationFolderMonitor adaptFolderMonitor)
        {
            Trace.LogEnter("AdaptationUIHelper", "ShowAdaptationForm");

            // Ask for permission if someone else wants to handle on adaptation...
            if (AdaptationStartingPreview != null)
            {
                // Cancel starts as false, and a subscriber that sets it to true aborts the whole
                // flow before any pinger or folder-monitor state is touched. All subscribers share
                // the same args object, so a later subscriber could set Cancel back to false.
                var e = new CancelEventArgs(false);
                AdaptationStartingPreview(e);
                if (e.Cancel)
                {
                    return;
                }
            }

            // When the adaptation folder cannot be reached, the user gets an error box and nothing
            // else happens: no pinger is replaced and the folder monitor keeps running.
            if (!AdaptationManager.I.IsAdaptationFolderExists)
            {
                MessageBox.Show(
                    RecognitionErrorStrings.ADAPTATION_ERROR_ADAPTATION_FOLDER_NOT_ACCESSIBLE,
                    CommonStrings.ERROR,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return; //ObjectFactory is safe. The driver is loaded if it is possible.
            }

            // Obtained before the try below, so the finally block can use it to restart the
            // monitor that is stopped inside the try.
            var adaptFolderMonitorHelper = ObjectFactory.GetInstance<AdaptationFolderMonitorHelper>(true);

            // Any pinger that is already registered is stopped first. Exceptions from the lookup
            // or from Stop are swallowed, so a failing pinger cannot block the dialog from
            // opening.
            try
            {
                var dragonPinger = ObjectFactory.GetInstance<DragonPinger>(true);
                if (dragonPinger != null)
                {
                    dragonPinger.Stop();
                }
            }
            catch { }

            // The registration is replaced by a new DragonPinger(true) for the lifetime of the
            // dialog. The finally block stops and unregisters it again, so no pinger stays
            // registered once this method returns.
            ObjectFactory.UnregisterInstance(typeof(DragonPinger));
            ObjectFactory.RegisterInstance(typeof(DragonPinger), new DragonPinger(true));

            try
            {
                // The folder monitor is paused while the dialog and any adaptation started from it
                // run. It is restarted in finally even if one of them throws.
                adaptFolderMonitorHelper.StopAdaptationFolderMonitor(adaptFolderMonitor);

                // The dialog is kept in the static property so other code can reach it while it is
                // modal. The using block disposes it when ShowDialog returns.
                using (DisplayedAdaptationForm = new FrmTaskDialog())
                {
                    DisplayedAdaptationForm.Title = Strings.TEXT_START_ADAPTATION_TITLE;
                    DisplayedAdaptationForm.Message = Strings.TEXT_START_ADAPTATION_MESSAGE;
                    DisplayedAdaptationForm.Icon = SystemIcons.Question;

                    // The Close button at index 2 is given DialogResult.Cancel through this value
                    // and no callback.
                    var closeFormDialogResult = (int)DialogResult.Cancel;

                    // Do array manipulation by index to make it simpler to conditionally show / hide buttons
                    DisplayedAdaptationForm.SetButtonOptions(0, Strings.TEXT_START_ADAPTATION_VOCABULARY_TITLE, Strings.TEXT_START_ADAPTATION_VOCABULARY_MESSAGE, StartVocabularyExtension);
                    // Index 0 starts vocabulary extension and index 1 starts acoustic adaptation.
                    // The delegates passed are the public StartVocabularyExtension and
                    // StartAcousticAdaptation methods, each of which takes a parent Form.
                    DisplayedAdaptationForm.SetButtonOptions(1, Strings.TEXT_START_ADAPTATION_ACOUSTIC_TITLE, Strings.TEXT_START_ADAPTATION_ACOUSTIC_MESSAGE, Strings.TEXT_START_ADAPTATION_ACOUSTIC_MESSAGE2, StartAcousticAdaptation);
                    DisplayedAdaptationForm.SetButtonOptions(2, Strings.TEXT_START_ADAPTATION_CLOSE_TITLE, Strings.TEXT_START_ADAPTATION_CLOSE_MESSAGE, closeFormDialogResult, null);


                    DisplayedAdaptationForm.IsCancelable = true;
                    DisplayedAdaptationForm.NeedAdminPrivileges = false;

                    // Vocabulary extension, at index 0, is preselected before the modal dialog
                    // blocks this thread.
                    DisplayedAdaptationForm.SelectButton(0);
                    DisplayedAdaptationForm.ShowDialog(parentForm);
                }
                // Cleared after disposal, so that after a normal return the property no longer
                // points at the closed dialog.
                DisplayedAdaptationForm = null;
            }
            finally
            {
                // Teardown mirrors the setup: the pinger created for the dialog is stopped and
                // unregistered, again swallowing errors, and only then does the folder monitor
                // resume.
                try
                {
                    var dragonPinger = ObjectFactory.GetInstance<DragonPinger>(true);
                    if (dragonPinger != null)
                    {
                        dragonPinger.Stop();
                    }
                }
                catch { }

                ObjectFactory.UnregisterInstance(typeof(DragonPinger));

                adaptFolderMonitorHelper.StartAdaptationFolderMonitor(adaptFolderMonitor);
            }
        }

        /// <summary>
        /// Start vocabulary extension.
        /// </summary>
        public static void StartVocabularyExtension(Form parent)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartVocabularyExtension");

            try
            {
                // Set inside the try, so the finally clears it and raises AdaptationFinished on
                // every exit path, including each early return below.
                IsAdaptationInProgress = true;
                /// Step 0: Initialize local parameters
                DSUnknownWords unknownWordsAndTheirProfileAssociation = null;
                var dictationsGrouppedByProfiles = new Dictionary<DragonProfile, IDictationProperty[]>();
                var unknownWordsAvailable = false;

                /// Step 1: Start collecting unknown words
                using (DisplayedAdaptationProgressForm = new FrmAdaptationProgress(AdaptationManager.I, AdaptationProgressType.HotkeydCollect))
                {
                    // The worker is queued before ShowDialog and receives the same form, which it
                    // uses for Begin and End and to hold its results. ShowDialog blocks this
                    // thread until the form is closed by the worker or the user.
                    DisplayedAdaptationProgressForm.HelpID = 120;
                    ThreadPool.QueueUserWorkItem(StartCollectingUnknownWordsInThreadPool, DisplayedAdaptationProgressForm);

                    DisplayedAdaptationProgressForm.ShowDialog(parent);
                    // Any finish reason other than Completed ends the workflow here, for example a
                    // user cancel or a Dragon crash. The finally block still clears the flag and
                    // raises AdaptationFinished.
                    if (DisplayedAdaptationProgressForm.FinishReason != AdaptationFinishReason.Completed)
                    {
                        return;
                    }
                    // The worker leaves its results on the form, so they are read here before the
                    // using block disposes it.
                    var unknownWords = DisplayedAdaptationProgressForm.UnknownWords;
                    dictationsGrouppedByProfiles = DisplayedAdaptationProgressForm.DictationsGrouppedByProfiles;

                    // A null list and an empty list are treated alike. With zero words, no
                    // DSUnknownWords is built and step 2 is skipped.
                    unknownWordsAvailable = unknownWords != null && unknownWords.Count > 0;

                    if (unknownWordsAvailable)
                    {
                        // Create DataSet for unknown words
                        unknownWordsAndTheirProfileAssociation = new DSUnknownWords();
                        unknownWordsAndTheirProfileAssociation.UnknownWords.AddWords(unknownWords);
                    }
                }

                /// Step 2: Show Unknown words
                var unknownWordsToAddGroupedByProfiles = new Dictionary<DragonProfile, VocabularyExtensionData>();
                // The word list is shown only when there is something to choose from. Otherwise
                // the empty dictionary created above flows into step 3, which then extends
                // nothing.
                if ((unknownWordsAvailable) && (unknownWordsAndTheirProfileAssociation != null))  // ...Unknown word form
                {
                    using (var unknownWordForm = new FrmAddUnknownWords(unknownWordsAndTheirProfileAssociation, AdaptationManager.I, dictationsGrouppedByProfiles))
                    {
                        unknownWordForm.IsDisplayedInDirectAdaptationWorkflow = true;
                        unknownWordForm.HelpID = 121;
                        // Cancelling the word selection returns before vocabulary extension is
                        // started.
                        if (unknownWordForm.ShowDialog(parent) == DialogResult.Cancel)
                        {
                            return;
                        }
                        // The form's selection, keyed by Dragon profile, replaces the empty
                        // default. It may be null or empty, and the check after step 3.1 handles
                        // both cases.
                        unknownWordsToAddGroupedByProfiles = unknownWordForm.UnknownWordsToAddGroupedByProfiles;
                    }
                }


                /// Step 3: Vocabulary extension

                /// Step 3.1: Fill dictation path information into VocabularyExtensionData            
                VocabularyExtensionData.ExtendVocabularyExtensionDataWithDictationPaths(unknownWordsToAddGroupedByProfiles, dictationsGrouppedByProfiles);

                // Nothing is extended when no words were chosen for any profile. For example, a
                // dictionary with Count 0 skips both progress branches.
                if ((unknownWordsToAddGroupedByProfiles != null) && (unknownWordsToAddGroupedByProfiles.Count > 0))
                {
                    // Author installations get a FrmProgress whose text, progress bar and stop
                    // button are driven by VocabularyExtensionProgressHandler. Other installations
                    // use FrmAdaptationProgress, which is given AdaptationManager.I directly.
                    if (AppType.I.IsAuthor)
                    {
                        ///Step 3.2: PRO - dictation progressform with log
                        using (var unknownWordsAddingProgressForm = new FrmProgress(true))
                        {
                            unknownWordsAddingProgressForm.HelpID = 121;
                            // Declared outside the try so the finally can detach whatever was
                            // attached. If attaching throws, it stays null and detaching is
                            // skipped.
                            VocabularyExtensionProgressHandler vocExtProgressHandler = null;
                            try
                            {
                                vocExtProgressHandler = AttachVocabularyExtensionEventsToProgressForm(unknownWordsAddingProgressForm);

                                // The worker receives the chosen words and the form. The form type
                                // differs between the two branches, so the parameter holds it as
                                // FrmBeginEndCallbackBase.
                                var threadParam = new VocabularyExtensionThreadParam(unknownWordsToAddGroupedByProfiles, unknownWordsAddingProgressForm);
                                ThreadPool.QueueUserWorkItem(StartVocabularyExtensionInThreadPool, threadParam);
                                unknownWordsAddingProgressForm.ShowDialog(parent);
                            }
                            finally
                            {
                                // Detaching removes the handler's subscriptions from the
                                // AdaptationManager.I singleton. Without this, the singleton's
                                // events would keep referencing the handler and its disposed form.
                                DetachVocabularyExtensionEventsFromProgressForm(vocExtProgressHandler);
                            }
                        }
                    }
                    else
                    {
                        ///Step 3.2: DICT - progressform with progress, cancel
                        using (DisplayedAdaptationProgressForm = new FrmAdaptationProgress(AdaptationManager.I, AdaptationProgressType.VocabularyExtension))
                        {
                            DisplayedAdaptationProgressForm.HelpID = 121;
                            // This is the same worker as in the author branch. Only the form
                            // differs, and no progress handler is attached here.
                            var threadParam = new VocabularyExtensionThreadParam(unknownWordsToAddGroupedByProfiles, DisplayedAdaptationProgressForm);
                            ThreadPool.QueueUserWorkItem(StartVocabularyExtensionInThreadPool, threadParam);
                            DisplayedAdaptationProgressForm.ShowDialog(parent);
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns after a cancelled
                // collection or a cancelled word selection.
                IsAdaptationInProgress = false;
                OnAdaptationFinished();
            }
        }

        /// <summary>
        /// Set while ShowAdaptationForm's dialog is open and cleared after it closes normally.
        /// </summary>
        public static FrmTaskDialog DisplayedAdaptationForm { get; private set; }

        /// <summary>
        /// Points at the FrmAdaptationProgress of the current vocabulary-extension step. It is not
        /// reset after the using blocks dispose the form, and acoustic adaptation uses a local form
        /// instead.
        /// </summary>
        public static FrmAdaptationProgress DisplayedAdaptationProgressForm { get; private set; }

        /// <summary>
        /// Handle AdaptationFinished event.
        /// </summary>
        private static void OnAdaptationFinished()
        {
            Trace.LogEnter("AdaptationUIHelper", "OnAdaptationFinished");

            // Copied to a local so that a handler removed on another thread between the null check
            // and the loop cannot cause a null reference.
            var adaptationFinished = AdaptationFinished;
            if (adaptationFinished != null)
            {
                // call the event handler asynchronously
                foreach (Action handler in adaptationFinished.GetInvocationList())
                {
                    handler.BeginInvoke(null, null);
                }
            }
        }

        /// <summary>
        /// Checks whether Dragon responds.
        /// </summary>
        /// <param name="showErrorMessage">Whether an error message is shown if Dragon does not respond.</param>
        /// <returns>True if Dragon responds.</returns>
        public static bool CheckDragonIsAlive(bool showErrorMessage)
        {
            Trace.LogEnter("AdaptationUIHelper", "CheckDragonIsAlive", "{0}", showErrorMessage);

            var dragonPinger = ObjectFactory.GetInstance<DragonPinger>(true);
            // With no DragonPinger registered, for example outside ShowAdaptationForm, whose
            // finally block has unregistered it, GetInstance creates one that is not started.
            if (!dragonPinger.PingDragon())
            {
                // The result is false either way. The flag only decides whether the user also sees
                // the reset message.
                if (showErrorMessage)
                {
                    MessageBox.Show(
                        RecognitionErrorStrings.DRAGON_CALL_RESET,
                        CommonStrings.ERROR,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Allow the user to reset the adaptation status of processed dictations.
        /// </summary>
        /// <param name="parentForm">Parent form for proper displaying of adaptation choice window.</param>
        public static void ResetAdaptationDictationsState(AdaptationManager adaptationManager, Dictionary<DragonProfile, IDictationProperty[]> dictationsGrouppedByProfiles, Form parentForm)
        {
            Trace.LogEnter("AdaptationUIHelper", "ResetAdaptationDictationsState");

            // Does nothing when no manager is given or when there are no dictation groups. For
            // example, an empty dictionary shows no form at all.
            if (adaptationManager != null)
            {
                if (dictationsGrouppedByProfiles != null
                    && dictationsGrouppedByProfiles.Values != null
                    && dictationsGrouppedByProfiles.Values.Count > 0)
                {
                    // The form is shown as a non-cancelable display without a progress bar while
                    // the reset runs.
                    using (var progressForm = new FrmProgress())
                    {
                        progressForm.IsCancelVisible = false;
                        progressForm.IsProgressVisible = false;
                        progressForm.Text = Strings.TITLE_ROLLBACK_ADAPTATION_DICTATION_STATES;
                        progressForm.ProgressText = Strings.TEXT_ROLLBACK_ADAPTATION_DICTATION_STATES;

                        // The worker is queued from the form's SecondPaint event rather than
                        // before ShowDialog, so it starts only once the shown form raises that
                        // event. GetArrayValues supplies the grouped dictations as the worker's
                        // input.
                        progressForm.SecondPaint += (d, e) =>
                        {
                            var threadParam = new ResetAdaptationDictationsStateThreadParam(dictationsGrouppedByProfiles.GetArrayValues(), progressForm, adaptationManager);
                            ThreadPool.QueueUserWorkItem(ResetAdaptationDictationsStateInThread, threadParam);
                        };

                        progressForm.ShowDialog(parentForm);
                    }
                }
            }
        }

        /// <summary>
        /// Total rollback (no expectation for feedback).
        /// </summary>
        private static void ResetAdaptationDictationsStateInThread(object threadParam)
        {
            Trace.LogEnter("AdaptationUIHelper", "ResetAdaptationDictationsStateInThread");

            // The thread-pool state arrives as an object and is cast back here. The reset runs
            // synchronously on this worker, and only afterwards is the form closed through
            // CloseProgressForm, which marshals to the form's thread.
            var parameters = threadParam as ResetAdaptationDictationsStateThreadParam;
            if (parameters != null)
            {
                parameters.AdaptationManager.ResetAdaptationDictationsState(parameters.ProcessedDictations);

                CloseProgressForm(parameters.ProgressForm);
            }
        }

        /// <summary>
        /// Attach the progress form to the details of the vocabulary extension process (from Adaptation Manager)
        /// </summary>
        public static VocabularyExtensionProgressHandler AttachVocabularyExtensionEventsToProgressForm(FrmProgress frm)
        {
            // The returned handler sets up frm and subscribes to AdaptationManager.I events in its
            // constructor. Callers must keep it and pass it to
            // DetachVocabularyExtensionEventsFromProgressForm when the extension ends.
            Trace.LogEnter("AdaptationUIHelper", "AttachVocabularyExtensionEventsToProgressForm");
            //form can communicate with a progressHandler. The form should be independent of the adaptationManager! (also, it will show only one application's adaptation)
            return new VocabularyExtensionProgressHandler(frm, AdaptationManager.I);
        }

        /// <summary>
        /// Detaches vocabulary extension event handles from progress form
        /// <para/>Recommended to use with a try-finally.
        /// </summary>
        public static void DetachVocabularyExtensionEventsFromProgressForm(VocabularyExtensionProgressHandler vocExtProgressHandler)
        {
            Trace.LogEnter("AdaptationUIHelper", "DetachVocabularyExtensionEventsFromProgressForm");

            // A null handler is accepted, which lets callers detach in a finally block even when
            // attaching failed.
            if (vocExtProgressHandler != null)
            {
                vocExtProgressHandler.DetachVocabularyExtensionEventsFromProgressForm();
            }
        }

        /// <summary>
        /// Collect unknown words.
        /// </summary>
        private static void StartCollectingUnknownWordsInThreadPool(object invokeForm)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartCollectingUnknownWordsInThreadPool");

            var frmInvoke = invokeForm as FrmAdaptationProgress;
            if (frmInvoke != null)
            {
                // Begin and End bracket the work with try/finally, so End runs even when
                // collection throws.
                frmInvoke.Begin();
                try
                {
                    AdaptationManager.I.StartCollectingUnknownWords(frmInvoke);
                }
                finally
                {
                    // Get Dictations in case no data is collected during unknown words collection process
                    if (frmInvoke.DictationsGrouppedByProfiles.Count == 0)
                    {
                        // A missing dictation list is fetched in vocabulary-extension mode, and
                        // errors from that fetch are ignored. This happens before End, so the
                        // results are on the form before the UI thread continues.
                        try
                        {
                            AdaptationManager.I.GetDictationsForAdaptation(AdaptationMode.AdaptationVocabularyExtension, false, frmInvoke);
                        }
                        catch { }
                    }
                    frmInvoke.End();
                }

                // With auto-close on, the form is closed here only when there are no unknown
                // words. A count of 0 closes it, while any words leave it open so the user can go
                // on to word selection. With auto-close off, it is not closed here.
                if (AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation)
                {
                    bool unknownWordsRequiredForNextStep = (frmInvoke.UnknownWords != null) && (frmInvoke.UnknownWords.Count > 0);
                    if (!unknownWordsRequiredForNextStep)
                    {
                        CloseProgressForm(frmInvoke);
                    }
                }
            }
        }

        /// <summary>
        /// Start vocabulary extension.
        /// </summary>
        private static void StartVocabularyExtensionInThreadPool(object param)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartVocabularyExtensionInThreadPool");

            // Unlike collection, extension always refetches the dictations in finally, whatever
            // the extension did, and failures of that refetch are ignored.
            var threadParam = param as VocabularyExtensionThreadParam;
            if (threadParam != null)
            {
                threadParam.InvokeForm.Begin();
                try
                {
                    AdaptationManager.I.StartVocabularyExtension(threadParam.AdaptationData, threadParam.InvokeForm);
                }
                finally
                {
                    try
                    {
                        AdaptationManager.I.GetDictationsForAdaptation(AdaptationMode.AdaptationVocabularyExtension, false, threadParam.InvokeForm);
                    }
                    catch { };
                    threadParam.InvokeForm.End();
                }

                // With auto-close on, the form is closed whatever the outcome. With it off, the
                // form is not closed here.
                if (AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation)
                {
                    // Close Progress Form
                    CloseProgressForm(threadParam.InvokeForm);
                }
            }
        }

        /// <summary>
        /// Close progress form.
        /// </summary>
        private static void CloseProgressForm(FrmBeginEndCallbackBase progressForm)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartAcousticAdaptation");

            // A null form is ignored. A call from a worker thread is re-sent synchronously to the
            // form's thread through Invoke, and that call then takes the branch below.
            if (progressForm == null)
            {
                return;
            }
            if (progressForm.InvokeRequired)
            {
                progressForm.Invoke(new Action<FrmBeginEndCallbackBase>(CloseProgressForm), progressForm);
                return;
            }
            // FrmAdaptationProgress is closed through its own CloseForm. Any other form, such as
            // the FrmProgress used by the reset, is closed with Close.
            var frm = progressForm as FrmAdaptationProgress;
            if (frm != null)
            {
                frm.CloseForm();
            }
            else
            {
                progressForm.Close();
            }
        }

        /// <summary>
        /// Start acoustic adaptation command.
        /// </summary>
        public static void StartAcousticAdaptation(Form parent)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartAcousticAdaptation");

            try
            {
                // Follows the vocabulary pattern with a single stage: the flag covers the modal
                // progress form, and the finally clears it and raises AdaptationFinished.
                IsAdaptationInProgress = true;

                using (var progressForm = new FrmAdaptationProgress(AdaptationManager.I, AdaptationProgressType.AcousticAdaptation))
                {
                    progressForm.HelpID = 120;
                    // The form is a local variable here, so DisplayedAdaptationProgressForm is not
                    // updated for acoustic adaptation.
                    ThreadPool.QueueUserWorkItem(StartAcousticAdaptationInThreadPool, progressForm);
                    progressForm.ShowDialog(parent);
                }
            }
            finally
            {
                IsAdaptationInProgress = false;
                OnAdaptationFinished();
            }
        }

        /// <summary>
        /// Start acoustic adaptation.
        /// </summary>
        private static void StartAcousticAdaptationInThreadPool(object invokeForm)
        {
            Trace.LogEnter("AdaptationUIHelper", "StartAcousticAdaptationInThreadPool");

            // Begin and End bracket the acoustic run. In finally, the dictation list is refetched
            // with the same mode and call as after vocabulary extension, and errors are ignored.
            var frmInvoke = invokeForm as FrmAdaptationProgress;
            if (frmInvoke != null)
            {
                frmInvoke.Begin();
                try
                {
                    AdaptationManager.I.StartAcousticAdaptation(frmInvoke);
                }
                finally
                {
                    try
                    {
                        AdaptationManager.I.GetDictationsForAdaptation(AdaptationMode.AdaptationVocabularyExtension, false, frmInvoke);
                    }
                    catch { };
                    frmInvoke.End();
                }

                // With auto-close on, the form is closed whatever the outcome. With it off, the
                // form is not closed here.
                if (AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation)
                {
                    CloseProgressForm(frmInvoke);
                }
            }
        }

        /// <summary>
        /// Stores the parameters of the vocabulary extension worker thread.
        /// </summary>
        internal sealed class VocabularyExtensionThreadParam
        {
            /// <summary>
            /// Bundles the two values the vocabulary-extension worker needs, because
            /// QueueUserWorkItem passes a single state object.
            /// </summary>
            internal VocabularyExtensionThreadParam(Dictionary<DragonProfile, VocabularyExtensionData> data, FrmBeginEndCallbackBase frmInvoke)
            {
                Trace.LogEnter("VocabularyExtensionThreadParam", "VocabularyExtensionThreadParam");

                AdaptationData = data;
                InvokeForm = frmInvoke;
            }

            internal Dictionary<DragonProfile, VocabularyExtensionData> AdaptationData { get; private set; }

            internal FrmBeginEndCallbackBase InvokeForm { get; private set; }
        }

        /// <summary>
        /// Handles Vocabulary Extension related progress bar events
        /// </summary>
        public sealed class VocabularyExtensionProgressHandler
        {
            /// <summary>
            /// _isStopping is set by the stop button and makes later save or extension progress
            /// events request cancellation. _hasFinished turns that button into a close button.
            /// _errorOccured silences later save and extension progress updates once an error box
            /// has been shown.
            /// </summary>
            private bool _isStopping;
            private bool _hasFinished;
            private bool _errorOccured;

            /// <summary>
            /// Sets up the form as a stoppable progress display and subscribes to four manager
            /// events. Each handler that touches the form re-invokes itself on the form's thread
            /// when InvokeRequired is true.
            /// </summary>
            internal VocabularyExtensionProgressHandler(FrmProgress progressForm, AdaptationManager adaptationManager)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "VocabularyExtensionProgressHandler");

                ProgressForm = progressForm;
                AdaptManager = adaptationManager;

                ProgressForm.Text = Strings.TITLE_VOCABULARY_EXTENSION_IN_PROGRESS;
                ProgressForm.CancelButtonText = Strings.TEXT_ADAPTATION_STOP;
                ProgressForm.IsProgressVisible = true;
                ProgressForm.IsCancelVisible = true;
                ProgressForm.CancelButtonClicked += ProgressForm_CancelButtonClicked;

                // Attach all event handlers which might be useful to follow the progress of VE
                AdaptManager.PreviewSaveDragonUserProgress += AdaptationManager_PreviewSaveDragonUserProgress;
                AdaptManager.PreviewVocabularyExtensionProgress += AdaptationManager_PreviewVocabularyExtensionProgress;
                AdaptManager.VocabularyExtensionFinished += AdaptationManager_VocabularyExtensionFinished;
                AdaptManager.PreviewRestoreDragonUserProgress += AdaptationManager_PreviewRestoreDragonUserProgress;
            }

            /// <summary>
            /// Call this after vocabulary extension finished with 'detach' instead of try-finally.
            /// </summary>
            internal void DetachVocabularyExtensionEventsFromProgressForm()
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "DetachVocabularyExtensionEventsFromProgressForm");

                // Each removal sits in its own try, so a failure on one still lets the others run.
                try
                {
                    AdaptManager.PreviewRestoreDragonUserProgress -= AdaptationManager_PreviewRestoreDragonUserProgress;
                }
                catch { }
                try
                {
                    AdaptManager.PreviewSaveDragonUserProgress -= AdaptationManager_PreviewSaveDragonUserProgress;
                }
                catch { }
                try
                {
                    AdaptManager.PreviewVocabularyExtensionProgress -= AdaptationManager_PreviewVocabularyExtensionProgress;
                }
                catch { }
                try
                {
                    AdaptManager.VocabularyExtensionFinished -= AdaptationManager_VocabularyExtensionFinished;
                }
                catch { }
            }

            private void ShowErrorMessage(string description)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "ShowErrorMessage", "{0}", description);

                // The flag is set before the modal box, so progress events that arrive while it is
                // open are already ignored.
                _errorOccured = true;
                MessageBox.Show(ProgressForm, description, Strings.TITLE_VOCABULARY_EXTENSION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            private void AdaptationManager_PreviewRestoreDragonUserProgress(RestoreDragonProfileProgressEventArgs arg)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "AdaptationManager_PreviewRestoreDragonUserProgress");

                if (ProgressForm.InvokeRequired)
                {
                    ProgressForm.Invoke(new TemplatedVoidDelegate<RestoreDragonProfileProgressEventArgs>(AdaptationManager_PreviewRestoreDragonUserProgress), arg);
                    return;
                }
                // Unlike the save and extension handlers, this one does not check _errorOccured,
                // so restore progress is still shown after an error. A failure shows the error box
                // instead of the description text.
                if (arg.OperationState == AdaptationOperationState.Failed)
                {
                    ShowErrorMessage(arg.Description);
                    return;
                }
                ProgressForm.ProgressText = arg.Description;
            }

            private void AdaptationManager_PreviewSaveDragonUserProgress(SaveDragonProfileProgressEventArgs arg)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "AdaptationManager_PreviewSaveDragonUserProgress");

                // Checked before marshalling, so after an error no further call is sent to the
                // form's thread.
                if (_errorOccured)
                {
                    return;
                }
                if (ProgressForm.InvokeRequired)
                {
                    ProgressForm.Invoke(new TemplatedVoidDelegate<SaveDragonProfileProgressEventArgs>(AdaptationManager_PreviewSaveDragonUserProgress), arg);
                    return;
                }

                // Stopping does not skip the update: the event is flagged for cancellation and its
                // description is still shown. Because Invoke waits for the call on the form's
                // thread, a Cancel set there is already on arg when the raising thread resumes.
                if (_isStopping)
                {
                    arg.Cancel = true;
                }

                ProgressForm.ProgressText = arg.Description;

                if (arg.OperationState == AdaptationOperationState.Failed)
                {
                    ShowErrorMessage(arg.Description);
                }
            }

            private void AdaptationManager_PreviewVocabularyExtensionProgress(VocabularyExtensionProgressEventArgs arg)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "AdaptationManager_PreviewVocabularyExtensionProgress");

                if (_errorOccured)
                {
                    return;
                }
                if (ProgressForm.InvokeRequired)
                {
                    ProgressForm.Invoke(new TemplatedVoidDelegate<VocabularyExtensionProgressEventArgs>(AdaptationManager_PreviewVocabularyExtensionProgress), arg);
                    return;
                }

                if (_isStopping)
                {
                    arg.Cancel = true;
                }
                /// if not stopping  - just update the progress bar and the text message
                ProgressForm.ProgressText = arg.Description;

                // The bar moves only while the profile is being modified. Other operations update
                // just the text.
                if (arg.Operation == AdaptationOperation.PerformingModificationsOnDragonProfile)
                {
                    ProgressForm.ProgressValue = arg.ProgressValue;
                }
                //If error
                if (arg.OperationState == AdaptationOperationState.Failed)
                {
                    ShowErrorMessage(arg.Description);
                }
            }

            private void AdaptationManager_VocabularyExtensionFinished(AdaptationFinishReason adaptationFinishReason)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "AdaptationManager_VocabularyExtensionFinished");

                // Marshalling happens before the error check here, so the close after an error
                // also runs on the form's thread.
                if (ProgressForm.InvokeRequired)
                {
                    ProgressForm.Invoke(new TemplatedVoidDelegate<AdaptationFinishReason>(AdaptationManager_VocabularyExtensionFinished), adaptationFinishReason);
                    return;
                }

                // After an error box, the form is closed at once and _hasFinished stays false.
                if (_errorOccured)
                {
                    ProgressForm.Close();
                    return;
                }

                _hasFinished = true;

                // set close button and finish reason
                ProgressForm.CancelButtonText = Strings.TEXT_CLOSE;
                // Failed and DragonCrashed close the form immediately. Completed fills the bar to
                // 100, and UserCanceled only updates the text, leaving the form open with its
                // button now reading Close. Any other reason changes only the button text.
                switch (adaptationFinishReason)
                {
                    // if the vocabulary extension failed for some reason
                    case AdaptationFinishReason.Failed:
                        ProgressForm.ProgressText = Recognition.Resources.Strings.VOCABULARY_EXTENSION_FAILED;
                        ProgressForm.Close();
                        break;

                    // if Dragon crashed - close the progress form
                    case AdaptationFinishReason.DragonCrashed:
                        ProgressForm.ProgressText = Recognition.Resources.Strings.VOCABULARY_EXTENSION_DRAGONCRASHED;
                        ProgressForm.Close();
                        break;

                    // if the vocabulary extension completed successfully
                    case AdaptationFinishReason.Completed:
                        ProgressForm.ProgressText = Recognition.Resources.Strings.VOCABULARY_EXTENSION_COMPLETED;
                        ProgressForm.ProgressValue = 100;
                        break;
                    // if the user canceled the process (with or without saving; we don't know here)
                    case AdaptationFinishReason.UserCanceled:
                        ProgressForm.ProgressText = Recognition.Resources.Strings.VOCABULARY_EXTENSION_USER_CANCELED;
                        break;
                }
            }

            private void ProgressForm_CancelButtonClicked(object sender, EventArgs e)
            {
                Trace.LogEnter("VocabularyExtensionProgressHandler", "ProgressForm_CancelButtonClicked");

                // Once the extension has finished, the button closes the form. Before that, it
                // only sets _isStopping, which becomes a cancel request on the next save or
                // extension progress event.
                if (_hasFinished)
                {
                    ProgressForm.Close();
                    return;
                }

                _isStopping = true;
            }

            private FrmProgress ProgressForm { get; set; }

            private AdaptationManager AdaptManager { get; set; }
        }
    }
}
