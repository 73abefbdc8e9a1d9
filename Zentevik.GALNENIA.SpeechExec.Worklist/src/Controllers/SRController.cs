using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Analytics;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Backup;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;

using Zentevik.GALNENIA.SpeechExec.Recognition.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.SpeechControl;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.SR.DragonPlugIn;
using Zentevik.GALNENIA.SpeechExec.SR.SMPlugIn;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Scheduling;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.SR.QueueRemove;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;

using SpExec.Common.Environment;
using SpExec.Core.UI.Resources;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using InfraResources = SpExec.WebDrive.Client.Properties.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    using Timer = System.Threading.Timer;

    internal sealed class SRController
    {
        #region private members

        /// <summary>Dictations are analysed for speech recognition (settings transfer to and from devices).</summary>
        internal const bool ANALYZE_FOR_SR_ENABLED = true;

        /// <summary>
        /// Instance returned by I. It is null before the first access and again after deinitialize,
        /// and in that case the next access builds a new instance.
        /// </summary>
        private static SRController m_I;
        private SMRecognizer m_smRec;
        private DragonRecognizer m_dragonRec;
        private bool m_dragonExternalRecognizing;
        /// <summary>
        /// Paths of temporary converted audio files created for recognition. It is guarded by its
        /// SyncRoot because the conversion handler adds entries and deleteUnusedTmpFiles removes
        /// the entries whose files were deleted.
        /// </summary>
        private StringCollection m_collTmpFiles = new StringCollection();
        private QueueManager _queueManager;
        private RecognitionResultBackupManager _recognitionResultBackupManager;
        private RecognitionResultCleanupManager _recognitionResultCleanupManager;
        private AdaptationManager _adaptationManager;
        private ConversionProgressCallback _queueManagerConversionProgress;
        private ConversionProgressCallback _adaptationConversionProgress;
        private ExternalRecognitionListCoordinator _externalRecognitionListCoordinator;
        private ExternalRecognitionListSource _externalRecognitionListSource;
        private OfflineRecognitionFolderManager _offlineRecognitionFolderManager;
        /// <summary>
        /// Set when an automatic queue start was wanted while a Dragon-related dialog was open.
        /// While it is true, postponed scheduled adaptations are not started, so the pending queue
        /// start is handled before them.
        /// </summary>
        private bool _automaticOfflineRecognitionQueueStartPostponed;
        /// <summary>
        /// One-shot timers for the next scheduled occurrence of each adaptation mode. Each timer is
        /// disposed before a replacement is created when scheduling for its mode is reinitialized.
        /// </summary>
        private Timer _vocabularyExtensionSchedulingTimer;
        private Timer _acousticAdaptationSchedulingTimer;
        /// <summary>
        /// Scheduled runs whose time came while the application could not start them. A newer entry
        /// replaces an older one, so there is at most one entry per mode; writes go through
        /// _postponedScheduledAdaptationsLockObject.
        /// </summary>
        private Dictionary<AdaptationMode, AdaptationScheduleInformation> _postponedScheduledAdaptations;
        /// <summary>
        /// Last occurrence started for each mode, compared by NextExecutionTime. When the same
        /// occurrence reaches StartAdaptation twice, once from the timer and once from a postponed
        /// retry, it starts only once.
        /// </summary>
        private Dictionary<AdaptationMode, AdaptationScheduleInformation> _latestRunScheduledAdaptations;

        /// <summary>
        /// Captured once in the constructor from the Dragon environment.
        /// </summary>
        bool _isDragonRecognizer;

        /// <summary>
        /// Re-entrancy flag for StartPostponedAdaptationsIfPossibleAndRequired. It is checked and
        /// set under its own lock, so only one pass at a time selects and starts a postponed run.
        /// </summary>
        private bool _isProcessingPostponedScheduledAdaptation;
        private object _postponedScheduledAdaptationsLockObject = new object();
        private object _isProcessingPostponedScheduledAdaptationLockObject = new object();
        /// <summary>
        /// Serialises the decision to start a scheduled run between the timer tick and the
        /// postponed-run pass.
        /// </summary>
        private object _isProcessingScheduledAdaptationLockObject = new object();
        #endregion

        #region constructor
        private SRController()
        {
            Trace.LogEnter("SRController", "SRController");
            _isDragonRecognizer = SingletonManager.DragonEnvironment.IsDragonAvailable;
        }
        #endregion

        #region initialization
        /// <summary>
        /// Creates the instance and subscribes the static preview handler. That handler forwards to
        /// I, so the adaptation start preview runs the license check of whichever instance is
        /// current.
        /// </summary>
        static void initialize()
        {
            m_I = new SRController();

            AdaptationUIHelper.AdaptationStartingPreview += AdaptationUIHelper_AdaptationStartingPreview;
        }

        /// <summary>
        /// Unsubscribes the static handler before tearing down the instance. A failure there is
        /// ignored so the instance teardown still runs, and m_I is cleared so later accesses start
        /// from a new instance.
        /// </summary>
        internal static void deinitialize()
        {
            Trace.LogEnter("SRController", "deinitialize");
            try
            {
                AdaptationUIHelper.AdaptationStartingPreview -= AdaptationUIHelper_AdaptationStartingPreview;
            }
            catch { }

            if (m_I != null)
            {
                m_I.deinitializeInstance();
                m_I = null;
            }
        }

        /// <summary>
        /// Can cancel an adaptation start: it hands the CancelEventArgs to
        /// SrRelatedActionStartingPreview, which sets Cancel when no license is found.
        /// </summary>
        static void AdaptationUIHelper_AdaptationStartingPreview(CancelEventArgs e)
        {
            Trace.LogEnter("SRController", "AdaptationUIHelper_AdaptationStartingPreview");
            I.SrRelatedActionStartingPreview(e);
        }
        #endregion

        #region customization
        /// <summary>
        /// Post constructor of static type, called exactly once per application when needed for the first time
        /// </summary>
        internal void InitializeOfflineQueue()
        {
            Trace.LogEnter("SRController", "InitializeOfflineQueue");

            // Two separate progress callbacks make conversions started by the queue and by
            // adaptation report to their own manager. The queue pair marshals to the main window;
            // the adaptation pair does not.
            _queueManagerConversionProgress = new ConversionProgressCallback();
            _queueManagerConversionProgress.ConversionProgress += _queueManagerConversionProgress_ConversionProgress;
            _queueManagerConversionProgress.ConversionFinished += _queueManagerConversionProgress_ConversionFinished;

            _adaptationConversionProgress = new ConversionProgressCallback();
            _adaptationConversionProgress.ConversionProgress += _adaptationConversionProgress_ConversionProgress;
            _adaptationConversionProgress.ConversionFinished += _adaptationConversionProgress_ConversionFinished;

            // The queue manager must exist before UpdateBackupFolder and
            // UpdateOfflineQueueProfileSettings run: the first does nothing while it is null, and
            // the second swallows the resulting error.
            _queueManager = new QueueManager();
            _queueManager.DictPropControl = DictContWrapper.DictPropController;
            _queueManager.IsUseSpecificDragonProfileForOfflineRecognition = UserSettController.QuickAccess.SR_UseSpecificDragonProfileForOfflineRecognition;
            UpdateBackupFolder();

            // The backup and cleanup managers are built on this queue manager and are
            // deinitialized separately in deinitializeInstance.
            RecognitionResultManagerFactoryCreateAndInitResult resultManagers = RecognitionResultManagerFactory.CreateAndInitRecognitionResultMangers(_queueManager);

            _recognitionResultBackupManager = resultManagers.BackupManager;
            _recognitionResultCleanupManager = resultManagers.CleanupManager;

            // AdaptationManager.I is a shared instance. The ConversionStart handler attached here
            // is removed again at teardown.
            _adaptationManager = AdaptationManager.I;
            _adaptationManager.DictPropControl = DictContWrapper.DictPropController;
            _adaptationManager.ConversionStart += _adaptationManager_ConversionStart;
            UpdateOfflineQueueProfileSettings();

            _queueManager.SaveQueue += QueueManager_SaveQueue;
            _queueManager.QueueStateChange += _queueManager_QueueStateChange;
            _queueManager.QueueContentChanged += _queueManager_QueueContentChanged;
            _queueManager.QueueRemoveStart += _queueManager_QueueRemoveStart;
            _queueManager.QueueSingleActiveItemRemoveStart += _queueManager_QueueSingleActiveItemRemoveStart;
            _queueManager.QueueSingleActiveItemRemoveFinish += _queueManager_QueueSingleActiveItemRemoveFinish;
            _queueManager.RequeueRejectedItemsStart += _queueManager_RequeueRejectedItemsStart;
            _queueManager.RequeueRejectedItemsFinish += _queueManager_RequeueRejectedItemsFinish;
            _queueManager.QueueStartingPreview += SrRelatedActionStartingPreview;
            _queueManager.OfflineConversionStart += _queueManager_OfflineConversionStart;
            _queueManager.RequestSpokenInstructionsSeparation += _queueManager_RequestSpokenInstructionsSeparation;
            // Maps the settings to the state a dictation gets after queue recognition. With
            // auto-queueing on, a stored value of 1 gives READY_FOR_EDITING, 2 gives
            // FOR_CORRECTION and any other value, for example 0, gives FOR_TRANSCRIPTION. With
            // auto-queueing off the result is always FOR_TRANSCRIPTION.
            _queueManager.GetDictStateAfterRecognition = new Func<enDictationState>(() =>
            {
                if (UserSettController.QuickAccess.SR_Dragon_SpeechLiveAutoQueueDictations)
                {
                    switch (UserSettController.QuickAccess.SR_Dragon_SpeechLiveStateAfterRecognition)
                    {
                        case 1:
                            return enDictationState.READY_FOR_EDITING;
                        case 2:
                            return enDictationState.FOR_CORRECTION;
                        default:
                            return enDictationState.FOR_TRANSCRIPTION;
                    }
                }
                else
                {
                    return enDictationState.FOR_TRANSCRIPTION;
                }
            });

            // The stored integer is cast straight to RecognizedDocumentFormat, so the setting's
            // values must match the enum's numbering. Without auto-queueing the SPEECH_EXEC format
            // is used.
            _queueManager.GetTargetDocumentFormat = new Func<RecognizedDocumentFormat>(() =>
            {
                if (UserSettController.QuickAccess.SR_Dragon_SpeechLiveAutoQueueDictations)
                {
                    return (RecognizedDocumentFormat)UserSettController.QuickAccess.SR_Dragon_SpeechLiveTargetDocumentFormat;
                }
                else
                {
                    return RecognizedDocumentFormat.SPEECH_EXEC;
                }
            });

            // Shows a progress form on a WebDrive process while waiting before synchronization,
            // and reports whether to go on. The worker copies the form's aborting flag into the
            // thread parameters, and the lambda returns false when the user aborted.
            _queueManager.DelaySpeechLiveSynchronization = new Func<bool>(() =>
            {
                WebDriveThreadParamBase processThreadParams = new WebDriveThreadParamBase();
                WebDriveProcess process = new WebDriveProcess();
                process.Start((tp) => {
                    WebDriveThreadParamBase threadParams = (WebDriveThreadParamBase)tp;
                    try
                    {
                        threadParams.ProgressForm.Begin();
                        threadParams.ProgressForm.SetProgressLabel(InfraResources.ConnectingToWebDrive);

                        // delay synchronization for the appropriate amount of time.For now, let's hardcode 5 seconds
                        Thread.Sleep(5000);

                        threadParams.IsAborted = threadParams.ProgressForm.IsAborting;
                    }
                    finally
                    {
                        // End runs in finally, so the progress form is closed even when the wait
                        // or the label update throws.
                        threadParams.ProgressForm.End();
                    }
                }, processThreadParams, true, false);
                return !processThreadParams.IsAborted;
            });
            // A dictation counts as a cloud one only when WebDrive is enabled and its path lies in
            // the WebDrive area; both checks must pass.
            _queueManager.IsSpeechLiveDictation = new Func<string, bool>((filePath) => ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled && ObjectFactory.GetInstance<WebDriveUtility>(true).IsWebDrivePath(filePath));
            _queueManager.SynchronizeSpeechLiveDictation = _queueManager_SynchronizeSpeechLiveDictation;

            // Loads the queue from the serialized string kept in settings, after all handlers and
            // delegates are attached. QueueManager_SaveQueue writes the string back whenever the
            // queue raises SaveQueue, so the two form a round trip through
            // SR_Offline_Queue_Content.
            _queueManager.Load(UserSettController.QuickAccess.SR_Offline_Queue_Content);

            // Training starts are gated by the same license check as queue starts.
            TrainManager.I.TrainUserStartingPreview += SrRelatedActionStartingPreview;
        }

        /// <summary>
        /// Sets up folder watching that feeds dictations into the queue, only for the SEProW
        /// application id at a level other than interchange middleware. Watching requires Dragon
        /// availability and the Dragon recognition setting; otherwise the watched path is cleared.
        /// The folder manager, source and coordinator are created once, and later calls only change
        /// the watched folder, so calling again after a settings change is enough.
        /// </summary>
        internal void InitializeAutomaticTranscriptionQueueIfRequired()
        {
            Trace.LogEnter("SRController", "InitializeAutomaticTranscriptionQueueIfRequired");
            if (ApplicationInfo.I.Level != ApplicationLevel.InterchangeMiddleware && ApplicationInfo.I.Id == SpExec.Common.Environment.AppId.SEProW)
            {
                if (SingletonManager.DragonEnvironment.IsDragonAvailable && UserSettController.QuickAccess.SR_UseDragonRecognition)
                {
                    if (_externalRecognitionListSource == null)
                    {
                        _offlineRecognitionFolderManager = new OfflineRecognitionFolderManager();
                        var configurationFilePath = SpeechExecEnvironment.I.DictationPropertyConfigurationFilePath;
                        _offlineRecognitionFolderManager.Initialize(configurationFilePath);

                        _externalRecognitionListSource = new ExternalRecognitionListSource(_offlineRecognitionFolderManager);
                        _externalRecognitionListCoordinator = new ExternalRecognitionListCoordinator(_externalRecognitionListSource, _queueManager, WorklistMainClass.I.MainForm);
                        // Each dictation the coordinator adds to the queue may start the queue,
                        // subject to the rules in StartQueueAutomaticallyAfterDictationWasAdded.
                        _externalRecognitionListCoordinator.DictationAddedToQueue += () =>
                        {
                            StartQueueAutomaticallyAfterDictationWasAdded();
                        };
                    }

                    // Runs on every call, also when the source already existed, so changed folder
                    // or subfolder settings take effect.
                    _externalRecognitionListSource.SetDictationSourcePath(UserSettController.QuickAccess.SR_QueueForEnterpriseFolder, UserSettController.QuickAccess.SR_QueueForEnterpriseWatchFirstLevelSubfolders);
                }
                else
                {
                    StopWatchingAutomaticTranscriptionQueue();
                }
            }
        }

        /// <summary>
        /// Clearing the path with an empty string and false stops watching but keeps the source and
        /// coordinator for a later restart. It does nothing when watching was never set up.
        /// </summary>
        internal void StopWatchingAutomaticTranscriptionQueue()
        {
            Trace.LogEnter("SRController", "StopWatchingAutomaticTranscriptionQueue");
            if (_externalRecognitionListSource != null)
            {
                _externalRecognitionListSource.SetDictationSourcePath("", false);
            }
        }

        /// <summary>
        /// Re-evaluates both modes independently. Each mode stops its own timer first, so this call
        /// also applies changed schedules.
        /// </summary>
        internal void InitializeAdaptationSchedulingIfRequired()
        {
            Trace.LogEnter("SRController", "InitializeAdaptationSchedulingIfRequired");
            InitializeVocabularyExtensionSchedulingIfRequired();
            InitializeAcousticAdaptationSchedulingIfRequired();
        }

        /// <summary>
        /// Replaces the vocabulary extension timer based on the current settings. A postponed run
        /// survives only if scheduling is still on and the schedule object compares equal to the
        /// current one. A new timer is created only when the next occurrence is not in the past;
        /// for example, an occurrence at 14:30 computed at 14:00 gives a due time of thirty minutes
        /// and a single tick.
        /// </summary>
        internal void InitializeVocabularyExtensionSchedulingIfRequired()
        {
            Trace.LogEnter("SRController", "InitializeVocabularyExtensionSchedulingIfRequired");
            //stopping scheduling timer before checking anything
            StopAdaptationSchedulingTimer(_vocabularyExtensionSchedulingTimer);

            //cleaning postponed list if needed
            if (_postponedScheduledAdaptations != null && _postponedScheduledAdaptations.ContainsKey(AdaptationMode.VocabularyExtension))
            {
                // A postponed run is dropped when scheduling is turned off or the schedule has
                // changed. This stops a stale run of an outdated schedule from starting
                // later.
                if (!UserSettController.QuickAccess.SR_VocabularyExtensionSchedulingEnabled || _postponedScheduledAdaptations[AdaptationMode.VocabularyExtension].Schedule != UserSettController.QuickAccess.SR_VocabularyExtensionSchedule)
                {
                    RemovePostponedScheduledAdaptation(AdaptationMode.VocabularyExtension);
                    // When this removal leaves the map empty, no postponed run remains, so the
                    // condition-change events are released.
                    if (_postponedScheduledAdaptations == null || _postponedScheduledAdaptations.Count == 0)
                    {
                        //only acoustic adaptation posponed
                        UnregisterScheduledAdaptationExecutionRelatedEvents(true);
                    }
                }
            }

            //scheduling timer if needed and still scheduled
            if (UserSettController.QuickAccess.SR_VocabularyExtensionSchedulingEnabled && UserSettController.QuickAccess.SR_VocabularyExtensionSchedule != null)
            {
                DateTime nextExecutionTime = UserSettController.QuickAccess.SR_VocabularyExtensionSchedule.GetNextExecutionDateTime(DateTime.Now);
                // An occurrence already in the past would give a negative due time, which Timer
                // does not accept, so no timer is created for it.
                if (nextExecutionTime >= DateTime.Now)
                {
                    AdaptationScheduleInformation scheduleInfo = new AdaptationScheduleInformation(AdaptationMode.VocabularyExtension, UserSettController.QuickAccess.SR_VocabularyExtensionSchedule, nextExecutionTime);
                    //we give time -1 in the period argument so it will run only once
                    _vocabularyExtensionSchedulingTimer = new Timer(AdaptationScheduleTimerTick, scheduleInfo, nextExecutionTime - DateTime.Now, Timeout.InfiniteTimeSpan);
                }
            }
        }

        /// <summary>
        /// Same steps as the vocabulary extension variant, applied to the acoustic adaptation
        /// settings, timer and postponed entry.
        /// </summary>
        internal void InitializeAcousticAdaptationSchedulingIfRequired()
        {
            Trace.LogEnter("SRController", "InitializeAcousticAdaptationSchedulingIfRequired");
            //stopping scheduling timer before checking anything
            StopAdaptationSchedulingTimer(_acousticAdaptationSchedulingTimer);

            //cleaning postponed list if needed
            if (_postponedScheduledAdaptations != null && _postponedScheduledAdaptations.ContainsKey(AdaptationMode.AcousticAdaptation))
            {
                // A postponed acoustic run is dropped when its scheduling is off or its schedule
                // differs from the current setting.
                if (!UserSettController.QuickAccess.SR_AcousticAdaptationSchedulingEnabled || _postponedScheduledAdaptations[AdaptationMode.AcousticAdaptation].Schedule != UserSettController.QuickAccess.SR_AcousticAdaptationSchedule)
                {
                    RemovePostponedScheduledAdaptation(AdaptationMode.AcousticAdaptation);
                    if (_postponedScheduledAdaptations == null || _postponedScheduledAdaptations.Count == 0)
                    {
                        //only vocabulary extension posponed
                        UnregisterScheduledAdaptationExecutionRelatedEvents(true);
                    }
                }
            }

            //scheduling timer if needed and still scheduled
            if (UserSettController.QuickAccess.SR_AcousticAdaptationSchedulingEnabled && UserSettController.QuickAccess.SR_AcousticAdaptationSchedule != null)
            {
                DateTime nextExecutionTime = UserSettController.QuickAccess.SR_AcousticAdaptationSchedule.GetNextExecutionDateTime(DateTime.Now);
                if (nextExecutionTime >= DateTime.Now)
                {
                    AdaptationScheduleInformation scheduleInfo = new AdaptationScheduleInformation(AdaptationMode.AcousticAdaptation, UserSettController.QuickAccess.SR_AcousticAdaptationSchedule, nextExecutionTime);
                    //we give time -1 in the period argument so it will run only once
                    _acousticAdaptationSchedulingTimer = new Timer(AdaptationScheduleTimerTick, scheduleInfo, nextExecutionTime - DateTime.Now, Timeout.InfiniteTimeSpan);
                }
            }
        }

        private void StopAdaptationSchedulingTimers()
        {
            Trace.LogEnter("SRController", "StopAdaptationSchedulingTimers");
            StopAdaptationSchedulingTimer(_vocabularyExtensionSchedulingTimer);
            StopAdaptationSchedulingTimer(_acousticAdaptationSchedulingTimer);
        }

        /// <summary>
        /// Null is accepted because a timer field stays unset until scheduling first creates a
        /// timer.
        /// </summary>
        private void StopAdaptationSchedulingTimer(Timer timer)
        {
            Trace.LogEnter("SRController", "StopAdaptationSchedulingTimer");
            if (timer != null)
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// Arrives on a thread-pool thread and runs on the main form's thread, where the postponed
        /// runs take the same lock. The timer is re-armed first so the following occurrence is
        /// always scheduled, even if this run is postponed or skipped. The setting is then checked
        /// again, because it may have been turned off after the timer was created.
        /// </summary>
        private void AdaptationScheduleTimerTick(object state)
        {
            Trace.LogEnter("SRController", "AdaptationScheduleTimerTick");
            Form mainForm = WorklistMainClass.I.NormalMainForm;
            // Without a main form, or when already on its thread, the tick continues on the
            // current thread. Otherwise the invoked call re-enters this method on the UI thread
            // and the pool thread returns.
            if (mainForm != null && mainForm.InvokeRequired)
            {
                mainForm.Invoke(new TimerCallback(AdaptationScheduleTimerTick), state);
                return;
            }
            // The state is the AdaptationScheduleInformation given when the timer was created; it
            // names the mode and the occurrence this tick belongs to.
            AdaptationScheduleInformation scheduleInfo = state as AdaptationScheduleInformation;

            //re-scheduling next execution of current adaptation scheduling
            if (scheduleInfo.AdaptationMode == AdaptationMode.VocabularyExtension)
            {
                InitializeVocabularyExtensionSchedulingIfRequired();
            }
            else
            {
                InitializeAcousticAdaptationSchedulingIfRequired();
            }

            // When Dragon recognition is off, the tick only re-arms the timer, and no postponed
            // entry is created.
            if (UserSettController.QuickAccess.SR_UseDragonRecognition)
            {
                if (scheduleInfo.AdaptationMode == AdaptationMode.VocabularyExtension ? UserSettController.QuickAccess.SR_VocabularyExtensionSchedulingEnabled : UserSettController.QuickAccess.SR_AcousticAdaptationSchedulingEnabled)
                {
                    // This lock serialises scheduled starts with
                    // StartPostponedAdaptationsIfPossibleAndRequired when, without a main form,
                    // both run on other threads. Without it, a timer tick and an event-driven
                    // postponed run could both start Dragon adaptation.
                    lock (_isProcessingScheduledAdaptationLockObject)
                    {
                        // If a start is allowed now, any postponed entry of the same mode is
                        // removed, because this run takes its place.
                        if (IsStateSafeForScheduledAdaptationExecution())
                        {
                            StartAdaptation(WorklistMainClass.I.NormalMainForm, scheduleInfo);
                            if (_postponedScheduledAdaptations != null && _postponedScheduledAdaptations.ContainsKey(scheduleInfo.AdaptationMode))
                            {
                                RemovePostponedScheduledAdaptation(scheduleInfo.AdaptationMode);
                                if (_postponedScheduledAdaptations == null || _postponedScheduledAdaptations.Count == 0)
                                {
                                    //only one scheduled adaptation was processed therefore cleaning handlers
                                    //(when more scheduled adaptations postponed, handlers will be cleaned when processing the last one)
                                    UnregisterScheduledAdaptationExecutionRelatedEvents(true);
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the occurrence is parked, replacing an older one of the
                            // same mode, and the condition-change events are subscribed so a later
                            // change can start it.
                            AddPostponedScheduledAdaptation(scheduleInfo.AdaptationMode, scheduleInfo);
                            RegisterScheduledAdaptationExecutionRelatedEvents();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when every condition holds: some form type is open, no modal dialog or general
        /// settings dialog is active, no functionality is being processed, Dragon is available, the
        /// queue is absent or stopped, no adaptation is running and the Dragon speech control
        /// reports idle. A single false condition postpones a scheduled run.
        /// </summary>
        private bool IsStateSafeForScheduledAdaptationExecution()
        {
            Trace.LogEnter("SRController", "IsStateSafeForScheduledAdaptationExecution");
            return FormManager.I.CurrentlyOpenFormTypes != OpenFormTypes.None
                && !FormManager.I.IsAModalDialogOpen
                && !UserSettController.I.IsGeneralSettingsDialogInProgress
                && !FunctionalityManagement.FunctionalityHandlers.IsFunctionalityBeingProcessed
                && SingletonManager.DragonEnvironment.IsDragonAvailable
                && (QueueManager == null || !QueueManager.IsQueueRunning)
                && !AdaptationUIHelper.IsAdaptationInProgress
                && SpeechControlDragonWrapper.IsInIdleStatus;
        }

        /// <summary>
        /// Unsubscribes first, so repeated registration, once per postponed tick, never leaves a
        /// handler attached twice.
        /// </summary>
        private void RegisterScheduledAdaptationExecutionRelatedEvents()
        {
            Trace.LogEnter("SRController", "RegisterScheduledAdaptationExecutionRelatedEvents");
            UnregisterScheduledAdaptationExecutionRelatedEvents(false);

            FormManager.I.WindowRemoved += ScheduledAdaptationExecutionConditionsChanged;
            UserSettController.I.GeneralSettingsDialogInProgressPassedAway += ScheduledAdaptationExecutionConditionsChanged;
            FunctionalityHandlers.FunctionalityProcessingFinished += ScheduledAdaptationExecutionConditionsChanged;
            QueueManager.QueueStopped += ScheduledAdaptationExecutionConditionsChanged;
            AdaptationUIHelper.AdaptationFinished += ScheduledAdaptationExecutionConditionsChanged;
            SpeechControlDragonWrapper.CurrentDragonStatusChanged += ScheduledAdaptationExecutionConditionsChanged;
        }

        /// <summary>
        /// Each removal is wrapped on its own, so one failing event source does not stop the others
        /// from being released.
        /// </summary>
        private void UnregisterScheduledAdaptationExecutionRelatedEvents(bool checkIfAutomaticOfflineRecognitionQueueStartPostponed)
        {
            Trace.LogEnter("SRController", "UnregisterScheduledAdaptationExecutionRelatedEvents");
            try
            {
                FormManager.I.WindowRemoved -= ScheduledAdaptationExecutionConditionsChanged;
            }
            catch { }
            try
            {
                UserSettController.I.GeneralSettingsDialogInProgressPassedAway -= ScheduledAdaptationExecutionConditionsChanged;
            }
            catch { }
            try
            {
                FunctionalityHandlers.FunctionalityProcessingFinished -= ScheduledAdaptationExecutionConditionsChanged;
            }
            catch { }
            try
            {
                QueueManager.QueueStopped -= ScheduledAdaptationExecutionConditionsChanged;
            }
            catch { }
            try
            {
                AdaptationUIHelper.AdaptationFinished -= ScheduledAdaptationExecutionConditionsChanged;
            }
            catch { }
            try
            {
                SpeechControlDragonWrapper.CurrentDragonStatusChanged -= ScheduledAdaptationExecutionConditionsChanged;
            }
            catch { }
        }

        /// <summary>
        /// Common handler for all watched events; it returns at once when nothing is postponed.
        /// Otherwise it calls FormManager_CurrentlyOpenFormTypesChanged with an empty
        /// AdaptationScheduleInformation as sender, which makes that method skip its queue-start
        /// part and go straight to the postponed adaptations.
        /// </summary>
        private void ScheduledAdaptationExecutionConditionsChanged()
        {
            Trace.LogEnter("SRController", "ScheduledAdaptationExecutionConditionsChanged");
            if (_postponedScheduledAdaptations == null || _postponedScheduledAdaptations.Count == 0)
            {
                //not necessary anymore, probably this method was called from the timer
                return;
            }

            FormManager_CurrentlyOpenFormTypesChanged(new AdaptationScheduleInformation(), EventArgs.Empty);
        }

        /// <summary>
        /// Starts one scheduled adaptation on the parent form's thread. A null form or schedule
        /// does nothing, and an occurrence already recorded in _latestRunScheduledAdaptations is
        /// skipped. Around the start, the Dragon pinger and the adaptation folder monitor are
        /// stopped and then restored in finally. The progress form is set to close itself on
        /// success for this start only.
        /// </summary>
        private void StartAdaptation(Form parentForm, AdaptationScheduleInformation scheduleInfo)
        {
            Trace.LogEnter("SRController", "StartAdaptation");
            if (parentForm == null || scheduleInfo == null)
            {
                return;
            }

            // The adaptation UI must be started on the thread that owns parentForm.
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new Action<Form, AdaptationScheduleInformation>(StartAdaptation), parentForm, scheduleInfo);
                return;
            }

            if (HasScheduledAdaptationRunYet(scheduleInfo))
            {
                return;
            }

            AdaptationFolderMonitorHelper adaptationFolderMonitorHelper = ObjectFactory.GetInstance<AdaptationFolderMonitorHelper>(true);
            HandleDragonPingerInstance(false);
            try
            {
                // Stop the Adaptation Folder Monitor before any adaptation change only if it is running
                adaptationFolderMonitorHelper.StopAdaptationFolderMonitor(FormManager.I.WLMain.AdaptationFolderMonitor);

                // Taken before the adaptation is started, so the stored last execution time is the
                // moment the run was launched rather than when the start call returned.
                DateTime shouldRunDateTime = DateTime.Now;

                AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation = true;
                if (scheduleInfo.AdaptationMode == AdaptationMode.VocabularyExtension)
                {
                    AdaptationUIHelper.StartVocabularyExtension(parentForm);
                }
                else
                {
                    AdaptationUIHelper.StartAcousticAdaptation(parentForm);
                }

                // This value and the latest-run record are both written only when the start call
                // did not throw, so a failed start leaves the occurrence eligible for another
                // attempt.
                SaveLastExecutionDateTime(scheduleInfo.AdaptationMode, shouldRunDateTime);

                //register latest run BEFORE real adaptation run because adaptation run is an async method
                SetLatestRunScheduledAdaptation(scheduleInfo);
            }
            finally
            {
                AdaptationManager.I.AutoCloseProgressFormAfterSuccessfulAdaptation = false;
                HandleDragonPingerInstance(true);
                // Start the Adaptation Folder Monitor after any adaptation change
                adaptationFolderMonitorHelper.StartAdaptationFolderMonitor(FormManager.I.WLMain.AdaptationFolderMonitor);
            }
        }

        /// <summary>
        /// Example: a tick for a 02:00 acoustic occurrence starts a run and records it. If a
        /// postponed retry later brings the same 02:00 occurrence, the times match and it is
        /// skipped; a later occurrence has another time and runs.
        /// </summary>
        private bool HasScheduledAdaptationRunYet(AdaptationScheduleInformation scheduleInfo)
        {
            Trace.LogEnter("SRController", "HasScheduledAdaptationRunYet");
            return scheduleInfo != null && _latestRunScheduledAdaptations != null && _latestRunScheduledAdaptations.ContainsKey(scheduleInfo.AdaptationMode)
                && _latestRunScheduledAdaptations[scheduleInfo.AdaptationMode].NextExecutionTime == scheduleInfo.NextExecutionTime;
        }

        /// <summary>
        /// Keeps only the most recent occurrence per mode; the map is created on first use.
        /// </summary>
        private void SetLatestRunScheduledAdaptation(AdaptationScheduleInformation scheduleInfo)
        {
            Trace.LogEnter("SRController", "SetLatestRunScheduledAdaptation");
            if (scheduleInfo == null)
            {
                return;
            }
            if (_latestRunScheduledAdaptations == null)
            {
                _latestRunScheduledAdaptations = new Dictionary<AdaptationMode, AdaptationScheduleInformation>();
            }

            _latestRunScheduledAdaptations[scheduleInfo.AdaptationMode] = scheduleInfo;
        }

        /// <summary>
        /// Only the two adaptation modes are persisted; any other mode value changes no setting.
        /// </summary>
        private void SaveLastExecutionDateTime(AdaptationMode adaptationMode, DateTime lastExecutionDateTime)
        {
            Trace.LogEnter("SRController", "SaveLastExecutionDateTime");
            if (adaptationMode == AdaptationMode.VocabularyExtension)
            {
                UserSettController.QuickAccess.SR_VocabularyExtensionScheduleLastExecTime = lastExecutionDateTime;
            }
            else if(adaptationMode == AdaptationMode.AcousticAdaptation)
            {
                UserSettController.QuickAccess.SR_AcousticAdaptationScheduleLastExecTime = lastExecutionDateTime;
            }
        }

        /// <summary>
        /// Stop Dragon Pinger instance before scheduled dragon online adaptation, and create end register another pinger instance after it. Do nothing when recognition is offline.
        /// </summary>
        /// <param name="create">true when creating and registering a new instance after stopping it, false when only stopping and unregistering instance.</param>
        private void HandleDragonPingerInstance(bool create)
        {
            Trace.LogEnter("SRController", "HandleDragonPingerInstance");
            //we need to stop the pinger instance before dragon online adaptation and create another pinger instance after it
            try
            {
                // Stopping is best effort: a failure here still lets the instance be unregistered
                // below.
                DragonPinger dragonPinger = ObjectFactory.GetInstance<DragonPinger>(true);
                if (dragonPinger != null)
                {
                    dragonPinger.Stop();
                }
            }
            catch { }

            // The instance is unregistered in both cases, so after a false call no pinger is
            // registered until the true call in StartAdaptation's finally registers a new one.
            ObjectFactory.UnregisterInstance(typeof(DragonPinger));
            if (create)
            {
                ObjectFactory.RegisterInstance(typeof(DragonPinger), new DragonPinger(true));
            }
        }

        /// <summary>
        /// Creates the map lazily and overwrites any entry of the same mode, so at most one
        /// postponed run per mode is kept.
        /// </summary>
        private void AddPostponedScheduledAdaptation(AdaptationMode adaptationMode, AdaptationScheduleInformation scheduleInfo)
        {
            Trace.LogEnter("SRController", "AddPostponedScheduledAdaptation");
            lock (_postponedScheduledAdaptationsLockObject)
            {
                if (_postponedScheduledAdaptations == null)
                {
                    _postponedScheduledAdaptations = new Dictionary<AdaptationMode, AdaptationScheduleInformation>();
                }

                _postponedScheduledAdaptations[adaptationMode] = scheduleInfo;
            }
        }

        /// <summary>
        /// A missing map or key is not an error; the call then does nothing.
        /// </summary>
        private void RemovePostponedScheduledAdaptation(AdaptationMode adaptationMode)
        {
            Trace.LogEnter("SRController", "RemovePostponedScheduledAdaptation");
            lock (_postponedScheduledAdaptationsLockObject)
            {
                if (_postponedScheduledAdaptations != null && _postponedScheduledAdaptations.ContainsKey(adaptationMode))
                {
                    _postponedScheduledAdaptations.Remove(adaptationMode);
                }
            }
        }

        private void ClearPostponedScheduledAdaptations()
        {
            Trace.LogEnter("SRController", "ClearPostponedScheduledAdaptations");
            lock (_postponedScheduledAdaptationsLockObject)
            {
                if (_postponedScheduledAdaptations != null)
                {
                    _postponedScheduledAdaptations.Clear();
                }
            }
        }

        /// <summary>
        /// Starts the queue only when the setting asks for it and the queue exists, is idle and has
        /// active items. If a Dragon-related dialog is open, the start is postponed: the flag is
        /// set and the method subscribes to open-form changes. It removes any earlier subscription
        /// first, so a burst of added dictations leaves only one handler.
        /// </summary>
        internal void StartQueueAutomaticallyAfterDictationWasAdded()
        {
            Trace.LogEnter("SRController", "StartQueueAutomaticallyAfterDictationWasAdded");
            if (UserSettController.QuickAccess.SR_StartQueueAutomaticallyAfterDictationWasAdded && _queueManager != null && !_queueManager.IsQueueRunning && _queueManager.ActiveCount > 0)
            {
                if (!IsDragonRelatedModalDialogVisible)
                {
                    _automaticOfflineRecognitionQueueStartPostponed = false;
                    StartQueue();
                }
                else
                {
                    _automaticOfflineRecognitionQueueStartPostponed = true;
                    try
                    {
                        FormManager.I.CurrentlyOpenFormTypesChanged -= FormManager_CurrentlyOpenFormTypesChanged;
                    }
                    catch { }
                    FormManager.I.CurrentlyOpenFormTypesChanged += FormManager_CurrentlyOpenFormTypesChanged;
                }
            }
        }

        /// <summary>
        /// Any exception from pinging Dragon or starting the queue ends in one error message box
        /// with the DRAGON_CALL_RESTART_SE text; the exception itself is not logged here.
        /// </summary>
        private void StartQueue()
        {
            Trace.LogEnter("SRController", "StartQueue");
            try
            {
                _queueManager.PingDragon();
                _queueManager.Start();
            }
            catch
            {
                MessageBox.Show(FormManager.I.TopMostForm, Recognition.Offline.UI.Resources.Strings.DRAGON_CALL_RESTART_SE, SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Handles both real form-change events and calls from
        /// ScheduledAdaptationExecutionConditionsChanged. A real event retries the postponed queue
        /// start: once no Dragon-related dialog is open, it unsubscribes itself, clears the flag
        /// and starts the queue if the setting is still on. Both kinds of call then try the
        /// postponed adaptations, which stay blocked while the flag is set.
        /// </summary>
        private void FormManager_CurrentlyOpenFormTypesChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("SRController", "FormManager_CurrentlyOpenFormTypesChanged");

            //check only if sender parameter isn't AdaptationScheduleInformation because in this case this method was called from AdaptationScheduleTimerTick
            if (sender as AdaptationScheduleInformation == null)
            {
                if (!IsDragonRelatedModalDialogVisible)
                {
                    try
                    {
                        FormManager.I.CurrentlyOpenFormTypesChanged -= FormManager_CurrentlyOpenFormTypesChanged;
                    }
                    catch { }

                    // Cleared even when the setting was turned off in the meantime, so a withdrawn
                    // queue start no longer blocks postponed adaptations.
                    _automaticOfflineRecognitionQueueStartPostponed = false;
                    if (UserSettController.QuickAccess.SR_StartQueueAutomaticallyAfterDictationWasAdded)
                    {
                        StartQueue();
                    }
                }
                else
                {
                    _automaticOfflineRecognitionQueueStartPostponed = true;
                }
            }

            StartPostponedAdaptationsIfPossibleAndRequired();
        }

        private void StartPostponedAdaptationsIfPossibleAndRequired()
        {
            Trace.LogEnter("SRController", "StartPostponedAdaptationsIfPossibleAndRequired");
            // The adaptation-finished event arrives on a pool thread: the lock below is taken on
            // the main form's thread only, as in the timer's tick.
            Form mainForm = WorklistMainClass.I.NormalMainForm;
            if (mainForm != null && mainForm.InvokeRequired)
            {
                mainForm.Invoke(new Action(StartPostponedAdaptationsIfPossibleAndRequired));
                return;
            }
            // Nothing starts while nothing is postponed, a queue start is still pending, the state
            // is not safe or Dragon is unavailable. These checks are repeated each time a watched
            // event arrives.
            if (_postponedScheduledAdaptations == null || _postponedScheduledAdaptations.Count == 0 || _automaticOfflineRecognitionQueueStartPostponed
                || !IsStateSafeForScheduledAdaptationExecution() || !SingletonManager.DragonEnvironment.IsDragonAvailable)
            {
                return;
            }

            // The flag check and set are atomic under this lock, so a second caller arriving
            // during a pass returns at once instead of starting a parallel run.
            lock (_isProcessingPostponedScheduledAdaptationLockObject)
            {
                if (_isProcessingPostponedScheduledAdaptation)
                {
                    return;
                }
                _isProcessingPostponedScheduledAdaptation = true;
            }

            try
            {
                lock (_isProcessingScheduledAdaptationLockObject)
                {

                    //using the default SR_UseDragonRecognition setting to check whether there is any SR used
                    if (!UserSettController.QuickAccess.SR_UseDragonRecognition)
                    {
                        ClearPostponedScheduledAdaptations();
                        UnregisterScheduledAdaptationExecutionRelatedEvents(true);
                        return;
                    }

                    AdaptationScheduleInformation vocabularyExtensionScheduleInfo = null;
                    AdaptationScheduleInformation acousticAdaptationScheduleInfo = null;
                    if (_postponedScheduledAdaptations.ContainsKey(AdaptationMode.VocabularyExtension))
                    {
                        vocabularyExtensionScheduleInfo = _postponedScheduledAdaptations[AdaptationMode.VocabularyExtension];
                        // An entry is removed rather than run when it is null or its scheduling
                        // was turned off after it was parked.
                        if (vocabularyExtensionScheduleInfo == null || !UserSettController.QuickAccess.SR_VocabularyExtensionSchedulingEnabled)
                        {
                            RemovePostponedScheduledAdaptation(AdaptationMode.VocabularyExtension);
                            vocabularyExtensionScheduleInfo = null;
                        }
                    }
                    if (_postponedScheduledAdaptations.ContainsKey(AdaptationMode.AcousticAdaptation))
                    {
                        acousticAdaptationScheduleInfo = _postponedScheduledAdaptations[AdaptationMode.AcousticAdaptation];
                        if (acousticAdaptationScheduleInfo == null || !UserSettController.QuickAccess.SR_AcousticAdaptationSchedulingEnabled)
                        {
                            RemovePostponedScheduledAdaptation(AdaptationMode.AcousticAdaptation);
                            acousticAdaptationScheduleInfo = null;
                        }
                    }

                    //getting next adaptation to run
                    AdaptationScheduleInformation scheduleInfoToRun = vocabularyExtensionScheduleInfo;
                    // Picks the earlier occurrence. For example, vocabulary extension postponed
                    // for 02:00 and acoustic adaptation for 01:00 selects acoustic adaptation.
                    // With equal times vocabulary extension wins, because the comparison is
                    // strict, and if only one entry is left, that one is chosen.
                    if (scheduleInfoToRun == null || (acousticAdaptationScheduleInfo != null && acousticAdaptationScheduleInfo.NextExecutionTime < scheduleInfoToRun.NextExecutionTime))
                    {
                        scheduleInfoToRun = acousticAdaptationScheduleInfo;
                    }

                    //checking if a postponed adaptation was selected (if parameters were null or schedule was disabled no adaptation was selected)
                    if (scheduleInfoToRun == null)
                    {
                        UnregisterScheduledAdaptationExecutionRelatedEvents(true);
                        return;
                    }

                    //removing adaptation to run from postponed list because it's running next
                    RemovePostponedScheduledAdaptation(scheduleInfoToRun.AdaptationMode);
                    if (_postponedScheduledAdaptations.Count == 0)
                    {
                        UnregisterScheduledAdaptationExecutionRelatedEvents(true);
                    }

                    StartAdaptation(WorklistMainClass.I.NormalMainForm, scheduleInfoToRun);
                }
            }
            finally
            {
                // Reset in finally, so an exception in StartAdaptation does not block every later
                // pass.
                _isProcessingPostponedScheduledAdaptation = false;
            }

            //if there are other adaptations in the list, they should be processed as well
            if (_postponedScheduledAdaptations.Count > 0)
            {
                StartPostponedAdaptationsIfPossibleAndRequired();
            }
        }

        /// <summary>
        /// Builds the queue's Dragon profile from the user, topic, speaker and offline speaker
        /// settings. The profile folder is the roaming directory setting when roaming is used, and
        /// the local-directory identifier otherwise. Any error, including a missing queue manager,
        /// is swallowed and leaves the previous profile in place.
        /// </summary>
        internal void UpdateOfflineQueueProfileSettings()
        {
            Trace.LogEnter("SRController", "UpdateOfflineQueueProfileSettings");
            try
            {
                _queueManager.UsedDragonProfile = new DragonProfile(UserSettController.QuickAccess.SR_DragonUserName, UserSettController.QuickAccess.SR_DragonTopic, UserSettController.QuickAccess.SR_DragonSpeaker, UserSettController.QuickAccess.SR_DragonOfflineSpeaker, SingletonManager.DragonWrapper.IsRoamingUsed ? UserSettController.QuickAccess.SR_DragonRoamingDirectory : DragonWrapper.DragonLocalUserDirectoryIdentifier);
                _queueManager.DragonProfileFolderPath = SingletonManager.DragonWrapper.IsRoamingUsed ? UserSettController.QuickAccess.SR_DragonRoamingDirectory : DragonWrapper.DragonLocalUserDirectoryIdentifier;
            }
            catch { }
        }

        internal void UpdateBackupFolder()
        {
            Trace.LogEnter("SRController", "UpdateBackupFolder");
            UpdateBackupFolder(UserSettController.QuickAccess.USER_BACKUP_PATH);
        }

        /// <summary>
        /// Ignored until InitializeOfflineQueue has created the queue manager; after that, each
        /// call replaces the queue's backup folder.
        /// </summary>
        internal void UpdateBackupFolder(string backupFolder)
        {
            Trace.LogEnter("SRController", "UpdateBackupFolder", "{0}", backupFolder);
            if (_queueManager != null)
            {
                _queueManager.BackupFolder = backupFolder;
            }
        }

        /// <summary>
        /// Enables or disables the recognition panel command from Dragon availability and the
        /// setting, and flips its toolbar check only on a transition. isSREnabledPrev false with
        /// recognition now on checks the panel and stores it as shown; true with recognition now
        /// off unchecks it and stores it as hidden. Null or an unchanged state leaves the check
        /// alone, and errors are logged, not thrown.
        /// </summary>
        internal static void UpdateQueuePanelVisibility(bool? isSREnabledPrev)
        {
            Trace.LogEnter("SRController", "UpdateQueuePanelVisibility");
            try
            {
                bool useRecognition = SingletonManager.DragonEnvironment.CheckDragon(false) && UserSettController.QuickAccess.SR_UseDragonRecognition;

                if (useRecognition)
                {
                    FunctionalityController.enableFunctionality(FunctionalityID.MNU_VIEW_RECOGNITION_PANEL);
                }

                if (((isSREnabledPrev.HasValue && !isSREnabledPrev.Value)) && useRecognition)
                {
                    MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_RECOGNITION_PANEL.ID, true, true);
                    LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_RECOGNITION_PANEL.LocalizationID, true);
                }
                else if ((isSREnabledPrev.HasValue && isSREnabledPrev.Value) && !useRecognition)
                {
                    MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_RECOGNITION_PANEL.ID, false, true);
                    LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_RECOGNITION_PANEL.LocalizationID, false);
                }

                if (!useRecognition)
                {
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_VIEW_RECOGNITION_PANEL);
                }

                // These run last, so the panel and button reflect the functionality state set
                // above.
                WorklistMainClass.I.NormalMainForm.UpdateRecognitionQueuePanelVisibleState();
                FormManager.I.WLMain.UpdateRecognitionQueuePanelStartStopButton();
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Active hands the shared audio object to the Dragon wrapper, prepares offline recognition
        /// with progress and shuts the speech control engine down. The stopped and error states
        /// bring speech control back unless online recognition or correction is visible. States not
        /// listed change nothing.
        /// </summary>
        private void UpdateSpeechControlState(OfflineRecognitionQueueState arg)
        {
            Trace.LogEnter("SRController", "UpdateSpeechControlState");
            switch (arg)
            {
                case OfflineRecognitionQueueState.Active:
                    SingletonManager.DragonWrapper.SmAudio = RecognitionHelper.SmAudio;
                    RecognitionHelper.InitializeOfflineWithProgress();
                    SpeechControlEngine.Instance.Shutdown();
                    break;
                case OfflineRecognitionQueueState.ActiveWithErrors:
                case OfflineRecognitionQueueState.StoppedUnknown:
                case OfflineRecognitionQueueState.StoppedUser:
                case OfflineRecognitionQueueState.StoppedAborted:
                case OfflineRecognitionQueueState.StoppedNoDragon:
                    if (!RecognitionHelper.IsOnlineRecognitionVisible && !RecognitionHelper.IsRecognitionCorrectionVisible)
                    {
                        SpeechControlEngine.Instance.Initialize();
                    }
                    break;
            }
        }

        /// <summary>
        /// Enables/disables functionalities based on current selection.
        /// </summary>
        internal static void UpdateSRRelatedFunctionalities()
        {
            Trace.LogEnter("SRController", "UpdateSRRelatedFunctionalities");
            try
            {
                bool useRecognition = SingletonManager.DragonEnvironment.IsDragonAvailable && UserSettController.QuickAccess.SR_UseDragonRecognition;

                if (useRecognition)
                {
                    FunctionalityController.enableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR);
                    FunctionalityController.enableFunctionality(FunctionalityID.MNU_SR_TRAIN_USER);
                    FunctionalityController.enableFunctionality(FunctionalityID.MNU_SR_START_ADAPTATION);
                }
                else
                {
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_CREATE_DICTATION_WITH_SR);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_TRAIN_USER);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_START_ADAPTATION);
                }

                var fileListController = MainGridController.ActiveController as FileListController;
                if (fileListController != null)
                {
                    fileListController.updateRowRelatedFunctionality();
                }

                // Without a queue manager, both queue commands are disabled and the method returns
                // before updating the panel visibility.
                if (I.QueueManager == null)
                {
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_START_OFFLINE_RECOGNITION_QUEUE);
                    FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_STOP_OFFLINE_RECOGNITION_QUEUE);
                    return;
                }
                else
                {
                    // Start is offered only when recognition is usable, the queue is idle and it
                    // holds at least one active item; for example, an idle queue with zero active
                    // items keeps Start disabled.
                    if (useRecognition && !I.QueueManager.IsQueueRunning && I.QueueManager.ActiveCount > 0)
                    {
                        FunctionalityController.enableFunctionality(FunctionalityID.MNU_SR_START_OFFLINE_RECOGNITION_QUEUE);
                    }
                    else
                    {
                        FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_START_OFFLINE_RECOGNITION_QUEUE);
                    }
                    // Stop follows the current recognition type rather than the running flag: it
                    // is enabled whenever the type is Offline.
                    if (SingletonManager.DragonEnvironment.RecognitionType == RecognitionType.Offline)
                    {
                        FunctionalityController.enableFunctionality(FunctionalityID.MNU_SR_STOP_OFFLINE_RECOGNITION_QUEUE);
                    }
                    else
                    {
                        FunctionalityController.disableFunctionality(FunctionalityID.MNU_SR_STOP_OFFLINE_RECOGNITION_QUEUE);
                    }
                }

                UpdateQueuePanelVisibility(null);
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }
        }

        /// <summary>
        /// Returns early while the main worklist window does not exist. After the panel and menu
        /// updates, the queue profile is refreshed and the folder monitor restarted only when
        /// Dragon checks out, recognition is on and the queue exists.
        /// </summary>
        internal static void UpdateSRRelatedUI(bool? isSREnabledPrev)
        {
            Trace.LogEnter("SRController", "UpdateSRRelatedUI");
            if (FormManager.I == null || FormManager.I.WLMain == null)
            {
                return;
            }

            UpdateQueuePanelVisibility(isSREnabledPrev);
            UpdateSRRelatedFunctionalities();
            if (SingletonManager.DragonEnvironment.CheckDragon(false) && UserSettController.QuickAccess.SR_UseDragonRecognition && I.QueueManager != null)
            {
                I.UpdateOfflineQueueProfileSettings();
                FormManager.I.WLMain.RestartAdaptationFolderMonitorIfNeeded();
            }
        }

        /// <summary>
        /// Aborts only a running queue; a stopped or missing queue is left as it is.
        /// </summary>
        internal void SRLicenseRevoked()
        {
            Trace.LogEnter("SRController", "SRLicenseRevoked");
            if (QueueManager != null && QueueManager.IsQueueRunning)
            {
                QueueManager.Abort();
            }
        }

        /// <summary>
        /// ConversionFinished on the queue always runs on the main window's thread; the handler
        /// re-invokes itself there when it is raised elsewhere.
        /// </summary>
        void _queueManagerConversionProgress_ConversionFinished(object sender, EventArgs e)
        {
            Trace.LogEnter("SRController", "_queueManagerConversionProgress_ConversionFinished");
            if (FormManager.I.WLMain.InvokeRequired)
            {
                FormManager.I.WLMain.Invoke(new EventHandler(_queueManagerConversionProgress_ConversionFinished), sender, e);
                return;
            }
            _queueManager.ConversionFinished();
        }

        /// <summary>
        /// Runs the queue's progress update on the main window's thread. Whatever the queue writes
        /// to isCancel is returned to the converter through the ref parameter.
        /// </summary>
        void _queueManagerConversionProgress_ConversionProgress(int progress, ref bool isCancel)
        {
            Trace.LogEnter("SRController", "_queueManagerConversionProgress_ConversionProgress", "{0}, {1}", progress, isCancel);
            if (FormManager.I.WLMain.InvokeRequired)
            {
                // The marshalled call writes its cancel answer back into the argument array.
                object[] args = new object[] { progress, isCancel };
                FormManager.I.WLMain.Invoke(new ConversionProgressCallback.ConversionProgressDelegate(_queueManagerConversionProgress_ConversionProgress), args);
                isCancel = (bool)args[1];
                return;
            }
            _queueManager.ConversionProgressChanged(progress, ref isCancel);
        }

        /// <summary>
        /// Unlike the queue handlers, the adaptation handlers call the manager on the raising
        /// thread.
        /// </summary>
        void _adaptationConversionProgress_ConversionFinished(object sender, EventArgs e)
        {
            Trace.LogEnter("SRController", "_adaptationConversionProgress_ConversionFinished");
            _adaptationManager.ConversionFinished();
        }

        void _adaptationConversionProgress_ConversionProgress(int progress, ref bool isCancel)
        {
            Trace.LogEnter("SRController", "_adaptationConversionProgress_ConversionProgress", "{0}, {1}", progress, isCancel);
            _adaptationManager.ConversionProgressChanged(progress, ref isCancel);
        }

        /// <summary>
        /// Error callback passed in _adaptationManager_ConversionStart; it forwards conversion
        /// failures to the adaptation manager.
        /// </summary>
        void _adaptationConversionFailed(Exception ex)
        {
            Trace.LogEnter("SRController", "_adaptationConversionFailed");
            _adaptationManager.ConversionFailed(ex);
        }

        /// <summary>
        /// Adaptation conversion runs asynchronously in its own thread. Progress and completion
        /// come back through _adaptationConversionProgress, and failures through
        /// _adaptationConversionFailed.
        /// </summary>
        void _adaptationManager_ConversionStart(string dictationFilePath, Shared.WAVEFORMATEX targetFormat)
        {
            Trace.LogEnter("SRController", "_adaptationManager_ConversionStart", "{0}", dictationFilePath);
            Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ConvertHelper.ConvertDictationAsynchronouslyInThread(dictationFilePath, null, targetFormat, _adaptationConversionProgress,_adaptationConversionFailed);
        }

        /// <summary>
        /// The queue supplies its own error callback, while progress and completion go through the
        /// marshalling queue callback.
        /// </summary>
        private void _queueManager_OfflineConversionStart(string dictationFilePath, Shared.WAVEFORMATEX targetFormat, TemplatedVoidDelegate<Exception> errorCallback)
        {
            Trace.LogEnter("SRController", "_queueManager_OfflineConversionStart", "{0}", dictationFilePath);
            Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ConvertHelper.ConvertDictationAsynchronouslyInThread(dictationFilePath, null, targetFormat, _queueManagerConversionProgress, errorCallback);
        }

        /// <summary>
        /// Prepares a dictation for queue recognition with its spoken instructions split off, when
        /// the setting asks for it. Only files for which IsDpm2DSSFile is true and that contain a
        /// spoken instruction are handled. The file is copied to a uniquely named temp file, the
        /// instructions are separated into a sibling file, and both temp paths are returned in
        /// args. Any failure is logged at debug level, and the temp paths in args are then not set
        /// by this method.
        /// </summary>
        private void _queueManager_RequestSpokenInstructionsSeparation(object sender, SpokenInstructionSeparationEventArgs args)
        {
            Trace.LogEnter("SRController", "_queueManager_RequestSpokenInstructionsSeparation", "{0}", args.DictationFilePath);
            try
            {
                if (!UserSettController.QuickAccess.SR_Dragon_ExcludeSpokenInstructionsBeforeOfflineRecognition)
                {
                    return;
                }

                NativeDictation dictation = DictationFactory.CreateDictation(args.DictationFilePath) as NativeDictation;
                if (dictation != null && dictation.IsDpm2DSSFile && RecognitionHelper.DoesDictationHaveSpokenInstruction(args.DictationFilePath))
                {
                    OfflineRecognizerHelper recognizerHelper = ObjectFactory.GetInstance<OfflineRecognizerHelper>(true);
                    if (!recognizerHelper.DoesSrTempDirectoryExist())
                    {
                        recognizerHelper.CreateSrTempDirectory();
                    }

                    // The GUID name keeps repeated separations of the same dictation from
                    // overwriting each other's temp copies.
                    string tempFilePath = Path.Combine(OfflineRecognizerModel.SRAudioTempDirectoryPath, Guid.NewGuid().ToString() + Path.GetExtension(args.DictationFilePath));
                    DirectoryHelper.copyFile(args.DictationFilePath, tempFilePath);
                    // Example: a temp copy named abc.dss in the temp directory gives abc_i.dss
                    // beside it.
                    string tempSpeechInstructionsFilePath = Path.Combine(Path.GetDirectoryName(tempFilePath), Path.GetFileNameWithoutExtension(tempFilePath) + "_i" + Path.GetExtension(tempFilePath));

                    RecognitionHelper.SeparateSpokenInstructionsAsSpecialInstruction(args, tempFilePath, tempSpeechInstructionsFilePath);
                    // When nothing remains of the dictation after separation, the method stops
                    // before patching the file and before setting the temp paths.
                    if (args.IsDictationLengthNullAfterSeparation)
                    {
                        return;
                    }
                    
                    int minProperitySize = 32;
                    // Patches the separated instruction file in place at fixed offsets: one byte
                    // at the start, two bytes at offset 32, and a six-byte block written at
                    // offsets 512 and 1024. The block's fifth byte is copied from offset 1540, and
                    // that byte is read before either block is written.
                    using (FileStream sw = File.Open(tempSpeechInstructionsFilePath, FileMode.Open, FileAccess.ReadWrite))
                    {
                        sw.WriteByte(0x01);
                        sw.Seek(minProperitySize, SeekOrigin.Begin);
                        sw.WriteByte(0xfd);
                        sw.WriteByte(0xff);

                        sw.Seek(1540, SeekOrigin.Begin);
                        byte[] integrity = new byte[6]
                            {
                                    0x0,
                                    0x0,
                                    0x0,
                                    0x0,
                                    (byte)sw.ReadByte(),
                                    0xff
                            };
                        sw.Seek(512, SeekOrigin.Begin);
                        for (int i = 0; i < integrity.Length; i++)
                        {
                            sw.WriteByte(integrity[i]);
                        }
                        sw.Seek(1024, SeekOrigin.Begin);
                        for (int i = 0; i < integrity.Length; i++)
                        {
                            sw.WriteByte(integrity[i]);
                        }
                        sw.Flush();
                        sw.Close();
                    }

                    // Set only after the patched file is flushed and closed.
                    args.TempDictationFilePath = tempFilePath;
                    args.TempSpokenInstructionFilePath = tempSpeechInstructionsFilePath;
                }
            }
            catch (Exception ex)
            {
                Trace.LogDebug("Could not separate spoken instructions before oflline recognition for dictation: " + args.DictationFilePath, ex);
            }
        }

        /// <summary>
        /// Each queue state change updates speech control first, then the menu commands, then the
        /// start/stop button.
        /// </summary>
        private void _queueManager_QueueStateChange(OfflineRecognitionQueueState arg)
        {
            Trace.LogEnter("SRController", "_queueManager_QueueStateChange");
            UpdateSpeechControlState(arg);
            UpdateSRRelatedFunctionalities();
            UpdateQueueManagerDependentUI();
        }

        /// <summary>
        /// Telemetry is sent only for the Active change reason. A telemetry failure is logged and
        /// does not stop the UI refresh below.
        /// </summary>
        private void _queueManager_QueueContentChanged(object sender, QueueItemChangedEventArgs args)
        {
            Trace.LogEnter("SRController", "_queueManager_QueueContentChanged");
            try
            {
                if (args.QueueItemChangeReason == QueueItemChangeReason.Active)
                {
                    SEProTelemetryArguments dictationParameters = SEProTelemetryHelper.GetTelemetryArguments(args.DictationPath, args.DictationLength, args.IsEncrypted, true);

                    SEProTelemetry.TrackEvent(SEProTelemetryHelper.SEProTelemetryEvent_TranscriptionFinished,
                        ("dictationType", SEProTelemetryDictationType.DragonOfflineSR.ToString()),
                        ("fileExtension", dictationParameters.FileExtension),
                        ("dictationLength", dictationParameters.DictationLength),
                        ("encrypted", dictationParameters.IsEncrypted),
                        ("DragonNaturallySpeakingEdition", dictationParameters.DragonNaturallySpeakingEdition),
                        ("DragonNaturallySpeakingVersion", dictationParameters.DragonNaturallySpeakingVersion)
                    );
                }
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }

            UpdateSRRelatedFunctionalities();
            UpdateQueueManagerDependentUI();
        }

        private void _queueManager_QueueRemoveStart(List<string> files, OfflineRecognitionView view, List<DateTime> lastChangeDates)
        {
            Trace.LogEnter("SRController", "_queueManager_QueueRemoveStart");
            try
            {
                // Hands the removal to QueueRemoveProgressHelper with the files, view and
                // last-change dates the queue supplied.
                QueueRemoveProgressHelper helper = new QueueRemoveProgressHelper(_queueManager, false);
                helper.PerformQueueRemove(files, view, lastChangeDates);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Called before an active item leaves the queue; the return value tells the queue whether
        /// to continue. For a WebDrive path whose info XML exists, background synchronization is
        /// interrupted and waited for, then the source dictation is synchronized and that result
        /// returned. Other paths, or a cloud path without an info file, give true; any exception
        /// gives false.
        /// </summary>
        private bool _queueManager_QueueSingleActiveItemRemoveStart(string filePath)
        {
            Trace.LogEnter("SRController", "_queueManager_QueueSingleActiveItemRemoveStart", "{0}", filePath);

            try
            {
                WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);
                if (ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled && webDriveUtility.IsWebDrivePath(filePath))
                {
                    string wdInfoFile = webDriveUtility.GetXMLFileNameForDictation(filePath);
                    if (DirectoryHelper.CommonFastFileExists(wdInfoFile))
                    {
                        IWebDriveViewBase webDriveView = ObjectFactory.GetInstance<IWebDriveViewBase>(false);
                        webDriveView.InterruptBackgroundSynchronizationAndWaitForExitIfRunning();
                        CommonDictationUploadVM dictationDeleteVM = ObjectFactory.GetInstance<CommonDictationUploadVM>(false, webDriveView, GetWebDriveFileTypes.LightWebdriveFiles_Undownloaded);
                        return dictationDeleteVM.SynchronizeSourceDictation(filePath);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogError(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uploads the changed cloud dictation after the removal and returns the upload result;
        /// non-cloud paths give true. The finally block resumes automatic synchronization if it is
        /// interrupted, even when the upload throws, and such an exception is not caught here.
        /// </summary>
        private bool _queueManager_QueueSingleActiveItemRemoveFinish(string filePath)
        {
            Trace.LogEnter("SRController", "_queueManager_QueueSingleActiveItemRemoveFinish", "{0}", filePath);

            try
            {
                if (ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled && ObjectFactory.GetInstance<WebDriveUtility>(true).IsWebDrivePath(filePath))
                {
                    IWebDriveViewBase webDriveView = ObjectFactory.GetInstance<IWebDriveViewBase>(false);
                    CommonDictationUploadVM dictationDeleteVM = ObjectFactory.GetInstance<CommonDictationUploadVM>(false, webDriveView, GetWebDriveFileTypes.LightWebdriveFiles_Undownloaded);
                    return dictationDeleteVM.UploadChangedDictation(filePath, false);
                }
                else
                {
                    return true;
                }
            }
            finally
            {
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                {
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
                }
            }
        }

        /// <summary>
        /// Uploads a cloud dictation the queue recognised through the registered cloud view (the
        /// OfflineSRSyncView, which shows the progress on the queue item); any error gives false.
        /// </summary>
        private bool _queueManager_SynchronizeSpeechLiveDictation(string filePath)
        {
            Trace.LogEnter("SRController", "_queueManager_SynchronizeSpeechLiveDictation", "{0}", filePath);
            try
            {
                IWebDriveViewBase webDriveView = ObjectFactory.GetInstance<IWebDriveViewBase>(false);
                return ObjectFactory.GetInstance<CommonDictationUploadVM>(false, webDriveView, GetWebDriveFileTypes.LightWebdriveFiles_Undownloaded).UploadChangedDictation(filePath, false);
            }
            catch (Exception e)
            {
                Trace.LogError(e);
                return false;
            }
        }

        /// <summary>
        /// Interrupts automatic synchronization when any of the requeued paths is a WebDrive one;
        /// _queueManager_RequeueRejectedItemsFinish resumes it afterwards.
        /// </summary>
        private void _queueManager_RequeueRejectedItemsStart(string[] filePaths)
        {
            Trace.LogEnter("SRController", "_queueManager_RequeueRejectedItemsStart");
            if (ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled && ObjectFactory.GetInstance<WebDriveUtility>(true).IsAnyWebDrivePath(filePaths))
            {
                WebDriveAutoSynchronizator.I.InterruptSynchronizationAndWaitForExitIfRunning(false, null);
            }
        }

        private void _queueManager_RequeueRejectedItemsFinish()
        {
            Trace.LogEnter("SRController", "_queueManager_RequeueRejectedItemsFinish");
            // Resumes only when the synchronizer is in the interrupted state, so a finish without
            // an earlier interruption changes nothing.
            if (WebDriveAutoSynchronizator.I.IsInterrupted)
            {
                WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
            }
        }

        /// <summary>
        /// Shared start check for the queue, training and adaptation. The license state is
        /// refreshed on every call; when no license is found, the start is cancelled and an error
        /// is shown.
        /// </summary>
        private void SrRelatedActionStartingPreview(CancelEventArgs e)
        {
            Trace.LogEnter("SRController", "SrRelatedActionStartingPreview");
            if (!UserSettController.I.UpdateAndReturnSrLicenseState())
            {
                e.Cancel = true;
                FormManager.MsgBoxError(ErrorStrings.WebLicenseNotFound);
            }
        }

        private void UpdateQueueManagerDependentUI()
        {
            Trace.LogEnter("SRController", "UpdateQueueManagerDependentUI");
            FormManager.I.WLMain.UpdateRecognitionQueuePanelStartStopButton();
        }

        /// <summary>
        /// Stores the queue's serialized content so InitializeOfflineQueue can reload it at the
        /// next start.
        /// </summary>
        private void QueueManager_SaveQueue(string arg)
        {
            Trace.LogEnter("SRController", "QueueManager_SaveQueue", "{0}", arg);
            UserSettController.QuickAccess.SR_Offline_Queue_Content = arg;
        }

        /// <summary>
        /// Tears down in a fixed order: folder watching and its folder manager, the queue, the
        /// result backup and cleanup managers, the temporary converted files, and finally the event
        /// subscriptions. Each step that may throw is wrapped, so a failure is logged or ignored
        /// and the later steps still run.
        /// </summary>
        private void deinitializeInstance()
        {
            Trace.LogEnter("SRController", "deinitializeInstance");

            // The folder manager exists only when InitializeAutomaticTranscriptionQueueIfRequired
            // created the watching objects; otherwise this step is skipped.
            if (_offlineRecognitionFolderManager != null)
            {
                try
                {
                    //externalRecognitionListSource was also initializeted, so if the coordinator was created, we need to deinitialize both (otherwise nothing was initialized, we should do nothing)
                    StopWatchingAutomaticTranscriptionQueue();
                    _offlineRecognitionFolderManager.Deinitialize();
                }
                catch (Exception e)
                {
                    Trace.LogError(e);
                }
            }

            if (_queueManager != null)
            {
                // Save the active files to the right Order - Last in to be Done Last
                _queueManager.DeInitialize();
            }

            try
            {
                _recognitionResultBackupManager?.Deinitialize();
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }

            try
            {
                _recognitionResultCleanupManager?.Deinitialize();
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }

            //kill cloned dictations for recognition
            deleteUnusedTmpFiles();

            if (_queueManager != null)
            {
                try
                {
                    _queueManager.SaveQueue -= QueueManager_SaveQueue;
                }
                catch { }
                try
                {
                    _queueManager.QueueStateChange -= _queueManager_QueueStateChange;
                }
                catch { }
                try
                {
                    _queueManager.QueueContentChanged -= _queueManager_QueueContentChanged;
                }
                catch { }
                try
                {
                    _queueManager.QueueRemoveStart -= _queueManager_QueueRemoveStart;
                }
                catch { }
                try
                {
                    _queueManager.QueueStartingPreview -= SrRelatedActionStartingPreview;
                }
                catch { }
                try
                {
                    _queueManager.OfflineConversionStart -= _queueManager_OfflineConversionStart;
                }
                catch { }
                try
                {
                    _queueManager.RequestSpokenInstructionsSeparation -= _queueManager_RequestSpokenInstructionsSeparation;
                }
                catch { }
            }

            if (_adaptationConversionProgress != null)
            {
                try
                {
                    _adaptationConversionProgress.ConversionProgress -= _adaptationConversionProgress_ConversionProgress;
                }
                catch { }
                try
                {
                    _adaptationConversionProgress.ConversionFinished -= _adaptationConversionProgress_ConversionFinished;
                }
                catch { }
            }

            if (_adaptationManager != null)
            {
                try
                {
                    _adaptationManager.ConversionStart -= _adaptationManager_ConversionStart;
                }
                catch { }
            }

            try
            {
                TrainManager.I.TrainUserStartingPreview -= SrRelatedActionStartingPreview;
            }
            catch { }
        }
        #endregion

        #region data structures
        /// <summary>
        /// Splits candidate dictation files into those usable for recognition and those excluded.
        /// </summary>
        internal class SRFileLists
        {
            internal StringCollection AvailableFiles = new StringCollection();
            internal StringCollection ExcludedFiles = new StringCollection();
        }

        /// <summary>
        /// Identifies one scheduled occurrence by its mode, the schedule it came from and its
        /// execution time. The parameterless form, with default values, is used as a marker sender
        /// for FormManager_CurrentlyOpenFormTypesChanged.
        /// </summary>
        class AdaptationScheduleInformation
        {
            internal AdaptationScheduleInformation() { }

            internal AdaptationScheduleInformation(AdaptationMode adaptationMode, Schedule schedule, DateTime nextExecutionTime)
            {
                AdaptationMode = adaptationMode;
                Schedule = schedule;
                NextExecutionTime = nextExecutionTime;
            }

            internal AdaptationMode AdaptationMode { get; private set; }
            internal Schedule Schedule { get; private set; }
            internal DateTime NextExecutionTime { get; private set; }
        }
        #endregion

        #region properties
        /// <summary>
        /// Null until InitializeOfflineQueue has run.
        /// </summary>
        internal QueueManager QueueManager { get { return _queueManager; } }
        /// <summary>
        /// True when any of seven form-type flags is set in the currently open form types; while it
        /// is true, the automatic queue start is postponed.
        /// </summary>
        internal bool IsDragonRelatedModalDialogVisible
        {
            get
            {
                return
                    (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.Adaptation) == OpenFormTypes.Adaptation ||
                    (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.GeneralSettings) == OpenFormTypes.GeneralSettings ||
                    (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.OnlineRecorder) == OpenFormTypes.OnlineRecorder ||
                    (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.OpenUser) == OpenFormTypes.OpenUser ||
                    (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.TrainUser) == OpenFormTypes.TrainUser ||
                    (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.AddUnknownWords) == OpenFormTypes.AddUnknownWords ||
                    (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.AdaptationProgress) == OpenFormTypes.AdaptationProgress;
            }
        }

        /// <summary>
        /// Creates the instance on first access through initialize. After deinitialize, the next
        /// access creates and initializes a new one, including the static preview subscription.
        /// </summary>
        internal static SRController I
        {
            get
            {
                if (m_I == null)
                    initialize();
                return m_I;
            }
        }

        /// <summary>
        /// Asks both recognizer types for availability; either one is enough.
        /// </summary>
        internal bool IsAnySREnabled
        {
            get
            {
                return SMRecognizer.IsAvailable() || DragonRecognizer.IsAvailable();
                // the snapped elements (SM and RP) aren't visible until first recognition take place, 
                //  that's why above condition is necessary
            }
        }

        internal bool DragonExternalRecognizing
        {
            get { return m_dragonExternalRecognizing; }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Creates the recognizer engines, bound to the main worklist window's handle, and returns
        /// at once when both already exist. An existing Dragon recognizer has its handlers
        /// re-registered instead of being replaced, while the SM recognizer is created only once.
        /// </summary>
        void createRecognizerEngines(bool bCreateDragon, bool bCreateSM)
        {
            Trace.LogEnter("SRController", "createRecognizerEngines", "{0}, {1}", bCreateDragon, bCreateSM);
            if (m_dragonRec != null && m_smRec != null)
            {
                return;
            }

            int iHandle = FormManager.I.WLMain.Handle.ToInt32();

            if (bCreateDragon)
            {
                if (m_dragonRec == null)
                {
                    m_dragonRec = new DragonRecognizer(iHandle);
                    attachRecognizerEventHandlers(m_dragonRec);
                }
                else
                    m_dragonRec.RegisterEventHandlers();
            }

            if (bCreateSM && m_smRec == null)
            {
                m_smRec = new SMRecognizer(iHandle);
                attachRecognizerEventHandlers(m_smRec);
            }
        }

        private void attachRecognizerEventHandlers(IRecognizerEngine rec)
        {
            Trace.LogEnter("SRController", "attachRecognizerEventHandlers");
            rec.Conversion += new Conversion_EventHandler(onRecognizerConversion);
            rec.RecognitionDone += new RecognitionDone_EventHandler(onRecognizerRecognitionDone);
        }

        /// <summary>
        /// Prepares every file of a recognition request: for each entry it asks the engine which
        /// format it accepts, given the file's format tag and sample rate. When the formats match,
        /// the source file is used unchanged; otherwise a temp conversion is made and its path
        /// stored as the converted file name. Entries without audio information are logged and
        /// skipped.
        /// </summary>
        private void onRecognizerConversion(ref ConversionEventArg a_oEventArg)
        {
            Trace.LogEnter("SRController", "onRecognizerConversion");
            SConversionStruct conversionData;
            IRecognizerEngine recEng = a_oEventArg.RecognizerEngine;
            IDictationFileAudioInformation audioInf = null;

            for (int i = 0; i < a_oEventArg.m_oConversionDataList.Length; i++)
            {
                conversionData = a_oEventArg.m_oConversionDataList[i];
                audioInf = null;
                audioInf = DictContWrapper.getDictationAudioInfoObject(conversionData.m_sSourceFileName);
                if (audioInf == null)
                {
                    Trace.LogError("onRecognizerConversion: couldn't get audio info object for " + conversionData.m_sSourceFileName);
                    continue;
                }

                Shared.WAVEFORMATEX sourceFormat;
                sourceFormat = Shared.WAVEFORMATEX.Empty;
                sourceFormat.wFormatTag = audioInf.FormatTag;
                sourceFormat.nSamplesPerSec = audioInf.SamplesPerSec;
                Shared.WAVEFORMATEX newWaveFormat;
                recEng.GetAcceptedFormat(sourceFormat, out newWaveFormat, ref conversionData);
                if (sourceFormat == newWaveFormat)
                {
                    a_oEventArg.m_oConversionDataList[i].m_sConvertedFileName = conversionData.m_sSourceFileName; // but if audio formats match, no need to convert
                }
                else
                {
                    Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ConvertToTempResult conversionResult = Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.ConvertHelper.convertToTemp(conversionData.m_sSourceFileName, newWaveFormat);
                    // A user cancel during conversion cancels the whole request and leaves the
                    // later entries unprocessed.
                    if (conversionResult.UserCancelled)
                    {
                        a_oEventArg.Cancel = true;
                        return;
                    }
                    // An empty file spec leaves the converted name unset for that entry; a
                    // non-empty one is tracked for deletion when recognition is done.
                    if (conversionResult.FileSpec != "")
                    {
                        lock (m_collTmpFiles.SyncRoot)
                        {
                            m_collTmpFiles.Add(conversionResult.FileSpec);    // add the tmp file for conversion to collection - deleted at the end od recognition process
                        }
                        a_oEventArg.m_oConversionDataList[i].m_sConvertedFileName = conversionResult.FileSpec;
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Deletes the temp conversions, resets the recognition type to None and refreshes the
        /// commands, which disables queue Stop because Stop depends on the Offline type.
        /// </summary>
        private void onRecognizerRecognitionDone(RecognitionDoneEventArg a_oEventArg)
        {
            Trace.LogEnter("SRController", "onRecognizerRecognitionDone");
            deleteUnusedTmpFiles();
            SingletonManager.DragonEnvironment.RecognitionType = RecognitionType.None;
            UpdateSRRelatedFunctionalities();
        }

        /// <summary>
        /// Iterates a snapshot of the tracked paths, so entries can be removed from the live
        /// collection during the loop. A file whose deletion throws stays tracked for the next
        /// call, and all errors are swallowed.
        /// </summary>
        private void deleteUnusedTmpFiles()
        {
            Trace.LogEnter("SRController", "deleteUnusedTmpFiles");
            try
            {
                lock (m_collTmpFiles.SyncRoot)
                {
                    if (m_collTmpFiles == null || m_collTmpFiles.Count == 0)
                        return;
                    StringCollection sCollCopy = new StringCollection();
                    string[] tempStr = new string[m_collTmpFiles.Count];
                    m_collTmpFiles.CopyTo(tempStr, 0);
                    sCollCopy.AddRange(tempStr);

                    foreach (string sFile in sCollCopy)
                    {
                        try
                        {
                            DictContWrapper.deleteDictation(sFile);
                            m_collTmpFiles.Remove(sFile);
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Splits the files by isAudioFormatValidForSR, keeping their order in both lists.
        /// </summary>
        private SRFileLists checkAudioFormats(StringCollection collFiles)
        {
            Trace.LogEnter("SRController", "checkAudioFormats");
            SRFileLists lists = new SRFileLists();

            string sFile;
            for (int i = 0; i < collFiles.Count; i++)
            {
                sFile = collFiles[i];
                if (isAudioFormatValidForSR(sFile))
                    lists.AvailableFiles.Add(sFile);
                else
                    lists.ExcludedFiles.Add(sFile);
            }

            return lists;
        }

        /// <summary>
        /// Rejects files without audio information and files whose sample rate is under 11000 per
        /// second; for example, 8000 is excluded while 11025 and 44100 pass.
        /// </summary>
        private bool isAudioFormatValidForSR(string sFileName)
        {
            Trace.LogEnter("SRController", "isAudioFormatValidForSR", "{0}", sFileName);
            IDictationFileAudioInformation audioInf = DictContWrapper.getDictationAudioInfoObject(sFileName);
            if (audioInf == null)
                return false;

            //
            //  For SM5, other format were tried but SM didn't support playback of them (no exception in List dlg).
            //  We can lower here the sampling rate limit and change conversion so that optimal PCM 44 could be used for all PCM. 
            //  But we have to test whether SM5 is able to playback them, thorough :)
            //
            if (audioInf.SamplesPerSec < 11000)
                return false;

            return true;
        }

        private SRFileLists excludeNotAllowedFileTypes(StringCollection collDictationFiles)
        {
            Trace.LogEnter("SRController", "excludeNotAllowedFileTypes");
            SRFileLists oSRFileLists = new SRFileLists();
            oSRFileLists.AvailableFiles = collDictationFiles;

            return oSRFileLists;
        }

        /// <summary>
        /// Excludes files that are missing, have no property object or are encrypted. A path
        /// becomes available only after passing all three checks and being non-empty.
        /// </summary>
        private SRFileLists excludeEncryptedFiles(StringCollection collDictationFiles)
        {
            Trace.LogEnter("SRController", "excludeEncryptedFiles");
            Trace.Log("start excludeEncryptedFiles for SR.");
            SRFileLists oSRFileLists = new SRFileLists();

            string strFile;
            for (int i = 0; i < collDictationFiles.Count; i++)
            {
                strFile = collDictationFiles[i];
                if (!DirectoryHelper.CommonFastFileExists(strFile))
                {
                    oSRFileLists.ExcludedFiles.Add(strFile);
                    continue;
                }
                IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(strFile);
                if (dictProp == null)
                {
                    oSRFileLists.ExcludedFiles.Add(strFile);
                    continue;
                }
                if (dictProp.Encrypted == true)
                {
                    Trace.Log("Encrypted file, not suitable for SR:" + strFile);
                    oSRFileLists.ExcludedFiles.Add(strFile);
                    continue;
                }

                if (strFile != "")
                {
                    oSRFileLists.AvailableFiles.Add(strFile);
                }
            }
            Trace.Log("end excludeEncryptedFiles for SR.");
            return oSRFileLists;
        }

        /// <summary>
        /// Same checks as excludeEncryptedFiles without the encryption test, with a trace message
        /// for each excluded file.
        /// </summary>
        private SRFileLists excludeUnavailableFiles(StringCollection collDictationFiles)
        {
            Trace.LogEnter("SRController", "excludeUnavailableFiles");
            Trace.Log("start excludeUnavailableFiles for SR.");
            SRFileLists oSRFileLists = new SRFileLists();

            string strFile;
            for (int i = 0; i < collDictationFiles.Count; i++)
            {
                strFile = collDictationFiles[i];
                if (!DirectoryHelper.CommonFastFileExists(strFile))
                {
                    Trace.Log("SR check: " + strFile + "is unavailable for SR");
                    oSRFileLists.ExcludedFiles.Add(strFile);
                    continue;
                }
                IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(strFile);
                if (dictProp == null)
                {
                    Trace.Log("SR check: can't get dict. info for " + strFile);
                    oSRFileLists.ExcludedFiles.Add(strFile);
                    continue;
                }

                if (strFile != "")
                {
                    oSRFileLists.AvailableFiles.Add(strFile);
                }
            }
            Trace.Log("end excludeUnavailableFiles for SR.");
            return oSRFileLists;
        }
        #endregion
    }
}
