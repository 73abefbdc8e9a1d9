/*
 * Plays and records one dictation at a time through a single shared instance reached by I.
 * openVisible opens the file with openFile, then shows the player/recorder window: modally for the
 * recorder and the workflow's player, so the call returns only when the user ends it, and
 * modelessly for the simple player. Window buttons and hand-microphone or foot-control events call
 * the transport commands, which act on the dictation's device or, while a special instruction is
 * active, on that instruction's own device. Device callbacks arrive on other threads and are
 * posted back to the synchronization context captured in openFile. Finish, suspend and close go
 * through endSession, which lets the workflow's handler refuse, fills the result openVisible
 * returned, saves when asked and resets per-file state in closeDevices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AudioDevice;
using SpExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Handlers get a PlayRecCancelEventArgs whose Cancel, when set, keeps the dictation open and
    /// the window shown; endSession checks it right after invoking.
    /// </summary>
    internal delegate void PlayRecCancelEventHandler(PlayRecCancelEventArgs e);

    /// <summary>
    /// The Worklist's player/recorder: opens dictations for playback and recording, and tells the
    /// workflow when the user finishes, suspends or closes, or uses the property, priority and
    /// barcode functions. Playing and recording run on the audio device.
    /// </summary>
    internal class PlayRecController
    {
        private static PlayRecController m_instance;

        internal static PlayRecController I
        {
            get { return m_instance ?? (m_instance = new PlayRecController()); }
        }

        internal static void deinitialize()
        {
            Trace.LogEnter("PlayRecController", "deinitialize");
            // After a close, the hand microphone's barcode and button events are unhooked from
            // this instance, so a fresh instance does not share them with a discarded one.
            if (m_instance != null)
            {
                m_instance.close();
                AudioManager.SpeechMikeManager.I.BarcodeScanned -= m_instance.onDeviceBarcodeScanned;
                AudioManager.SpeechMikeManager.I.ButtonPressed -= m_instance.onDeviceButtonPressed;
                m_instance = null;
            }
        }

        #region Events

        internal event PlayRecCancelEventHandler FinishClicked;
        internal event PlayRecCancelEventHandler SuspendClicked;
        internal event PlayRecCancelEventHandler CloseClicked;
        internal event EventHandler PriorityClicked;
        internal event EventHandler DictPropertyClicked;
        internal event Action<BarcodeScanArgs> BarcodeScanned;
        internal event AudioControls.AudioStateEventHandler StateEvent;

        #endregion

        #region State

        /// <summary>
        /// Shared state object for the open session: it carries the simple-player and
        /// sequenced-recording modes, the encryption flag, the audio state and the special
        /// instruction, and raises the device control events that activateDeviceControl listens to.
        /// </summary>
        internal SpeechExecDictation Dictation { get; private set; } = new SpeechExecDictation();

        internal enUIMode UIMode { get; set; }

        /// <summary>
        /// True from showWindow until onWindowClosed or close; onDeviceControlEvent ignores device
        /// buttons while it is false.
        /// </summary>
        internal bool IsPlayerVisible { get; private set; }

        /// <summary>
        /// Set by openFile and cleared only by closeDevices; most commands and endSession do
        /// nothing while it is false.
        /// </summary>
        internal bool IsFileOpen { get; private set; }

        internal bool IsSimplePlayer
        {
            get { return Dictation.SimplePlayer; }
        }

        internal enNewDictRecordingState NewDictRecordingState { get; private set; }

        internal bool NextSpeechMikeRecordClickAcceptsDictPropDlg { get; set; }

        internal bool PriorityForEOLDoublePress { get; set; }

        internal void resetNewDictRecordingState()
        {
            NewDictRecordingState = enNewDictRecordingState.STOP;
        }

        #endregion

        #region Player/recorder

        /// <summary>
        /// The dictation's own player/recorder; it stays the same object for the controller's
        /// lifetime and is reopened for each file or sequence part.
        /// </summary>
        private readonly AudioPlayerRecorder m_device = new AudioPlayerRecorder();
        private SpecialInstructionRecording m_specInstr;
        /// <summary>
        /// When true, ActiveDevice routes play, wind and position commands to the special
        /// instruction's device; prStop and closeDevices clear it.
        /// </summary>
        private bool m_bSpecInstrActive;
        private FrmPlayerRecorder m_form;
        /// <summary>
        /// The result object openVisible returned to its caller; endSession writes length and stop
        /// position into it, so the caller sees them once the modal window returns.
        /// </summary>
        private PlayRecResult m_result;
        private string m_sDSSPassword;
        private bool m_bRecorder;
        /// <summary>
        /// Captured in openFile from the opening thread; post uses it to bring device and timer
        /// callbacks back to that thread.
        /// </summary>
        private SynchronizationContext m_syncContext;
        private IDictationProperty m_dictProp;
        /// <summary>
        /// Index marks as positions in milliseconds, kept sorted and free of duplicates by
        /// prCreateNewIndexMarker.
        /// </summary>
        private readonly List<int> m_indexMarks = new List<int>();
        private readonly List<int> m_spokenInstructions = new List<int>();
        /// <summary>
        /// Position where the running spoken-instruction recording began, or -1 when none is
        /// running; endSpokenInstruction moves it into the sorted list.
        /// </summary>
        private int m_iSpokenInstrStart = -1;
        /// <summary>
        /// Selection bounds in milliseconds; -1 means unmarked, and prDeleteMarkedSelection needs
        /// both set.
        /// </summary>
        private int m_iSelectionBegin = -1;
        private int m_iSelectionEnd = -1;
        /// <summary>
        /// Number of sequence parts started since the file was opened; the first prStartNewSequence
        /// makes it 1.
        /// </summary>
        private int m_iSequence;
        /// <summary>
        /// File of the first part, taken on the first new sequence and used to name every later
        /// part.
        /// </summary>
        private string m_sSequenceBaseFileSpec;
        private System.Threading.Timer m_sequenceTimer;

        /// <summary>Winding steps in milliseconds (rewind/fast forward, volume/speed/tone ranges).</summary>
        private const int WIND_STEP = 2000;
        /// <summary>
        /// Speed range in percent for adjustSpeed; volume, tone and recording volume use 0 to 100
        /// instead.
        /// </summary>
        private const int MIN_SPEED = 50, MAX_SPEED = 200;

        /// <summary>
        /// The device the commands work on: the special instruction while it is being recorded or
        /// played, else the dictation.
        /// </summary>
        private AudioPlayerRecorder ActiveDevice
        {
            // Falls back to the dictation's device when no special instruction is loaded, even if
            // the active flag were set.
            get { return m_bSpecInstrActive && m_specInstr != null ? m_specInstr.Device : m_device; }
        }

        /// <summary>The player's position in milliseconds (the dictation's, or the special instruction's while active).</summary>
        internal int Position
        {
            get { return ActiveDevice.Position; }
        }

        /// <summary>The dictation's length in milliseconds (growing while recording).</summary>
        internal int Length
        {
            get { return m_device.Length; }
        }

        internal bool InsertMode
        {
            get { return m_device.InsertMode; }
        }

        /// <summary>Speed (percent), volume and tone as the player shows them.</summary>
        internal string AudioSettingsText
        {
            // With speed 100, volume 50 and tone 50 this yields "100% / 50 / 50".
            get { return string.Format("{0}% / {1} / {2}", m_device.Speed, m_device.Volume, m_device.Tone); }
        }

        internal void registerEventHandlers()
        {
            Trace.LogEnter("PlayRecController", "registerEventHandlers");
            // Removing before adding keeps exactly one subscription, since openFile calls this for
            // every file it opens.
            m_device.StateChanged -= onDeviceStateChanged;
            m_device.StateChanged += onDeviceStateChanged;
            AudioManager.SpeechMikeManager.I.BarcodeScanned -= onDeviceBarcodeScanned;
            AudioManager.SpeechMikeManager.I.BarcodeScanned += onDeviceBarcodeScanned;
            AudioManager.SpeechMikeManager.I.ButtonPressed -= onDeviceButtonPressed;
            AudioManager.SpeechMikeManager.I.ButtonPressed += onDeviceButtonPressed;
        }

        /// <summary>The transport buttons of the hand microphone and foot control, as set up on the device, are device control events.</summary>
        private void onDeviceButtonPressed(AudioManager.Enums.SpeechMikeConfigurationEvent buttonEvent, bool footControl)
        {
            AudioControls.enAudioControlDeviceEvent controlEvent;
            switch (buttonEvent)
            {
                case AudioManager.Enums.SpeechMikeConfigurationEvent.Record: controlEvent = AudioControls.enAudioControlDeviceEvent.dcRecordAndStop; break;
                case AudioManager.Enums.SpeechMikeConfigurationEvent.Play: controlEvent = AudioControls.enAudioControlDeviceEvent.dcPlayAndStop; break;
                case AudioManager.Enums.SpeechMikeConfigurationEvent.FastRewind: controlEvent = AudioControls.enAudioControlDeviceEvent.dcRew; break;
                case AudioManager.Enums.SpeechMikeConfigurationEvent.FastForward: controlEvent = AudioControls.enAudioControlDeviceEvent.dcFF; break;
                case AudioManager.Enums.SpeechMikeConfigurationEvent.Insert: controlEvent = AudioControls.enAudioControlDeviceEvent.dcInsertModeAndStop; break;
                // Other configured events are not transport buttons here and are dropped.
                default: return;
            }
            // Posted so the dictation raises the event on the opening thread; the source tells
            // foot control from hand microphone.
            post(() => Dictation.raiseDeviceControlEvent(controlEvent,
                footControl ? AudioControls.enAudioControlDevice.FootControl : AudioControls.enAudioControlDevice.HandMicrophone));
        }

        /// <summary>
        /// A barcode read by the hand microphone's scanner goes into the dictation open in the
        /// player/recorder, else to the main window (open or create a dictation with it).
        /// </summary>
        private void onDeviceBarcodeScanned(int deviceId, string barcode)
        {
            Trace.LogEnter("PlayRecController", "onDeviceBarcodeScanned", "{0}", barcode);
            // The barcode settings are read at scan time, on the device's thread, before posting.
            BarcodeScanArgs args = new BarcodeScanArgs
            {
                ScannedBarcode = barcode,
                EventTriggeredScan = UserSettController.QuickAccess.BarCode_EnableEventTriggeredScan,
                ConfirmScan = UserSettController.QuickAccess.BarCode_ConfirmScan,
                ScanToPropertyIDs = UserSettController.QuickAccess.BarCode_ScanToPropertyIDs
            };
            post(() =>
            {
                // IsFileOpen is checked inside the posted action, on the opening thread, so a file
                // closed meanwhile sends the scan to the main window.
                if (IsFileOpen) { BarcodeScanned?.Invoke(args); }
                else { scanIntoMainWindow(args); }
            });
        }

        private static void scanIntoMainWindow(BarcodeScanArgs args)
        {
            FrmWorkListMain main = FormManager.I?.WLMain;
            // If the form manager or main window is missing nothing happens; BeginInvoke queues
            // the call on the main window's UI thread.
            main?.BeginInvoke(new Action(() => main.NewBarcodeScanned(args)));
        }

        /// <summary>The hand microphone and foot control drive the open player/recorder.</summary>
        internal void activateDeviceControl()
        {
            Trace.LogEnter("PlayRecController", "activateDeviceControl");
            // Remove-then-add keeps a single subscription however often the player is activated.
            Dictation.DeviceControlEvent -= onDeviceControlEvent;
            Dictation.DeviceControlEvent += onDeviceControlEvent;
        }

        internal void deactivateDeviceControl()
        {
            Trace.LogEnter("PlayRecController", "deactivateDeviceControl");
            Dictation.DeviceControlEvent -= onDeviceControlEvent;
        }

        internal void UpdateHotkeys(object hotkeyItems)
        {
            Trace.LogEnter("PlayRecController", "UpdateHotkeys");
            HotkeyItems = hotkeyItems;
        }

        /// <summary>The user's hotkeys the player/recorder answers to (none while unregistered).</summary>
        internal object HotkeyItems { get; private set; }

        /// <summary>
        /// The dictation licence: one taken from a smart key must still be held; a refused one
        /// throws.
        /// </summary>
        internal bool CheckLicense()
        {
            Trace.LogEnter("PlayRecController", "CheckLicense");
            DongleLicenseManager dongle = Dictation.EnterpriseLicensing.DongleLicenseManager;
            // A missing LicenseInformation passes; only present information that is not in the
            // Acquired state throws, so the method never returns false.
            if (dongle.LicenseInformation != null && dongle.LicenseInformation.AcquiredLicenseState != DongleLicenseState.Acquired)
            {
                DongleLicenseId licenseId = EntLicHelper.GetRequestableLicenseId();
                throw new DongleLicenseNotFoundException(dongle.ConvertLicenseIdToProperAppName(licenseId), dongle.LicenseInformation.SerialNumber);
            }
            return true;
        }

        /// <summary>Opens the dictation in the recorder window; returns when the user finishes, suspends or closes.</summary>
        internal PlayRecResult recordFile(PlayRecStartingInfo startingInfo)
        {
            Trace.LogEnter("PlayRecController", "recordFile", "{0}", startingInfo.DictationFileSpec);
            return openVisible(startingInfo, true);
        }

        /// <summary>Opens the dictation in the player window; returns when the user finishes, suspends or closes.</summary>
        internal PlayRecResult playFileVisible(PlayRecStartingInfo startingInfo)
        {
            Trace.LogEnter("PlayRecController", "playFileVisible", "{0}", startingInfo.DictationFileSpec);
            return openVisible(startingInfo, false);
        }

        private PlayRecResult openVisible(PlayRecStartingInfo startingInfo, bool recording)
        {
            // A simple player still open gives way (keeping the mode asked for now).
            bool simplePlayer = Dictation.SimplePlayer, sequencedRecording = Dictation.SequencedRecording;
            // close resets the simple-player and sequenced-recording modes through onWindowClosed,
            // so they are read first and restored after.
            close();
            Dictation.SimplePlayer = simplePlayer;
            Dictation.SequencedRecording = sequencedRecording;
            PlayRecResult result = new PlayRecResult();
            result.Recording = recording;
            result.WLWindowVisibleBeforeRecStart = startingInfo.WLWindowVisibleBeforeRecStart;
            result.DSSPassword = startingInfo.DSSPassword;
            // Encryption is decided by the password alone; an empty or null password leaves the
            // saved file unencrypted in endSession.
            Dictation.IsDSSEncrypted = !string.IsNullOrEmpty(startingInfo.DSSPassword);
            m_sDSSPassword = startingInfo.DSSPassword;
            // Either a sequenced recorder control or automatic sequences turns sequencing on, on
            // top of the mode kept from before.
            Dictation.SequencedRecording |= startingInfo.SequencedRecorderControl != null || startingInfo.CreateSequencesAutomatically;
            openFile(startingInfo.DictationFileSpec, startingInfo.SpecialInstructionFileSpec, startingInfo.DictationProperty, recording);
            // Assigned after openFile, because openFile clears m_result.
            m_result = result;
            if (startingInfo.UseStartingFilePosition)
            {
                // The position is set after the file is opened, since opening resets the device.
                m_device.Position = startingInfo.StartingFilePosition;
            }
            if (startingInfo.CreateDataExchangeFileAtStart)
            {
                WorkflowManager.CreateDataExchangeFileIfNeeded(startingInfo.WorkflowStep, startingInfo.OriginalDictationFileSpec, startingInfo.DictationFileSpec, startingInfo.DictationProperty);
                result.DataExchangeFileCreated = true;
            }
            if (startingInfo.CreateSequencesAutomatically)
            {
                // The setting is in minutes: an interval of 5 gives 300000 ms, first due after one
                // interval and then repeating.
                int interval = SequencedRecordingManager.I.AutomaticSequencesInterval * 60000;
                // The timer fires on a thread-pool thread; post moves prStartNewSequence onto the
                // opening thread. closeDevices disposes it.
                m_sequenceTimer = new System.Threading.Timer(o => post(prStartNewSequence), null, interval, interval);
            }
            if (startingInfo.BarcodeScanArgs != null)
            {
                // Handlers get the starting barcode before the window is shown.
                BarcodeScanned?.Invoke(startingInfo.BarcodeScanArgs);
            }
            // For the modal window this blocks until the user ends it, so the result is already
            // filled when it is returned.
            showWindow();
            return result;
        }

        /// <summary>Opens a dictation (and its special instruction) on the device.</summary>
        internal void openFile(string dictFileSpec, string specInstrFileSpec, IDictationProperty dictProp, bool recording)
        {
            Trace.LogEnter("PlayRecController", "openFile", "{0}, {1}", dictFileSpec, recording);
            // Ends any file still open and clears its marks, selection, sequence and
            // spoken-instruction state before the new one.
            closeDevices();
            registerEventHandlers();
            // Null when called from a thread without a context, in which case post runs actions on
            // whatever thread raised them.
            m_syncContext = SynchronizationContext.Current;
            m_device.Open(dictFileSpec);
            m_dictProp = dictProp;
            m_bRecorder = recording;
            m_result = null;
            if (string.IsNullOrEmpty(specInstrFileSpec))
            {
                // With no special instruction file given, its name is derived from the dictation's
                // file.
                DictContWrapper.DictFileMan.GetSpecialInstructionFileName(ref specInstrFileSpec, dictFileSpec);
            }
            m_specInstr = new SpecialInstructionRecording(specInstrFileSpec);
            // Both devices feed onDeviceStateChanged; closeDevices unhooks the special
            // instruction's device again.
            m_specInstr.Device.StateChanged += onDeviceStateChanged;
            Dictation.SpecialInstruction = m_specInstr;
            IsFileOpen = true;
        }

        /// <summary>
        /// The recorder and the workflow's player are modal: they return when the user ends them.
        /// The simple player only listens and stays open beside the worklist.
        /// </summary>
        private void showWindow()
        {
            // Record controls are offered only when opened for recording and not as the simple
            // player.
            FrmPlayerRecorder form = new FrmPlayerRecorder(this, m_bRecorder && !Dictation.SimplePlayer);
            // The title shows only the file name, without its folder.
            form.Text = System.IO.Path.GetFileName(m_device.FileName);
            form.setCompact(UIMode == enUIMode.COMPACT_MODE);
            // Fires for the simple player's modeless window; for modal ones the finally block also
            // calls onWindowClosed, and the second call returns early because m_form is already
            // null.
            form.FormClosed += (s, e) => onWindowClosed(form);
            m_form = form;
            IsPlayerVisible = true;
            if (Dictation.SimplePlayer)
            {
                form.Show();
                return;
            }
            try
            {
                // Blocks until the window closes through finish, suspend, close or the user.
                form.ShowDialog();
            }
            finally
            {
                // The finally block disposes the form and resets state even if the dialog throws.
                form.Dispose();
                onWindowClosed(form);
            }
        }

        private void onWindowClosed(FrmPlayerRecorder form)
        {
            // A window other than the current one, such as an older one closing after a newer
            // opened, must not reset the current session.
            if (m_form != form)
            {
                return;
            }
            m_form = null;
            IsPlayerVisible = false;
            if (IsFileOpen)
            {
                // Closed without finish, suspend or cancel (e.g. the program ends): nothing is saved.
                closeDevices();
            }
            // The modes apply to one window only; openVisible restores them when it replaces a
            // window.
            Dictation.SimplePlayer = false;
            Dictation.SequencedRecording = false;
        }

        /// <summary>Quick play of a dictation or special instruction without the player window.</summary>
        internal void playFileHidden(string dictFileSpec)
        {
            Trace.LogEnter("PlayRecController", "playFileHidden", "{0}", dictFileSpec);
            // Opens without a special instruction file name, so openFile derives it, and without
            // properties, so property validation passes.
            openFile(dictFileSpec, null, null, false);
            m_device.Play();
        }

        /// <summary>Creates the empty audio file of a new dictation in the chosen format.</summary>
        internal void createNewDictationFile(string dictFileSpec, WAVEFORMATEX waveFormat, string password)
        {
            Trace.LogEnter("PlayRecController", "createNewDictationFile", "{0}", dictFileSpec);
            // Writes an empty file with the chosen format's fields; openVisible later sets the
            // encryption flag and password again from its starting info.
            AudioPlayerRecorder.Create(dictFileSpec, waveFormat.wFormatTag, waveFormat.nChannels, waveFormat.nSamplesPerSec, waveFormat.nAvgBytesPerSec, waveFormat.nBlockAlign, waveFormat.wBitsPerSample);
            Dictation.IsDSSEncrypted = !string.IsNullOrEmpty(password);
            m_sDSSPassword = password;
        }

        /// <summary>Closes the dictation if it is the one open in the player (before it is deleted or encrypted).</summary>
        internal void closeFileIfOpened(string dictFileSpec)
        {
            Trace.LogEnter("PlayRecController", "closeFileIfOpened", "{0}", dictFileSpec);
            // Paths are compared ignoring case.
            if (IsFileOpen && string.Equals(m_device.FileName, dictFileSpec, StringComparison.OrdinalIgnoreCase))
            {
                closeDevices();
                // Closing the window calls onWindowClosed, which finds the file already closed.
                m_form?.Close();
            }
        }

        internal void stop()
        {
            Trace.LogEnter("PlayRecController", "stop");
            m_device.Stop();
            m_specInstr?.Device.Stop();
        }

        internal void showAsStandardWindow()
        {
            Trace.LogEnter("PlayRecController", "showAsStandardWindow");
            UIMode = enUIMode.STANDARD_MODE;
            m_form?.setCompact(false);
        }

        internal void showAsCompactWindow()
        {
            Trace.LogEnter("PlayRecController", "showAsCompactWindow");
            UIMode = enUIMode.COMPACT_MODE;
            m_form?.setCompact(true);
        }

        internal string StatusText { get; private set; } = "";

        internal void setStatusLabel(string text)
        {
            StatusText = text;
            m_form?.updateDisplay();
        }

        internal void clearStatusLabel()
        {
            setStatusLabel("");
        }

        /// <summary>The property button: the workflow shows the dictation property dialog.</summary>
        internal void ShowDictationPropertyDialog()
        {
            Trace.LogEnter("PlayRecController", "ShowDictationPropertyDialog");
            // The controller only raises the event; the workflow's handler shows the dialog.
            DictPropertyClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// True when the property changes made in the player cannot be taken: a required property
        /// of the configuration is left empty.
        /// </summary>
        internal bool ValidateDictationPropertyChanges()
        {
            Trace.LogEnter("PlayRecController", "ValidateDictationPropertyChanges");
            // Without properties (for example hidden playback) nothing can be missing, so false.
            if (m_dictProp == null)
            {
                return false;
            }
            // The current role chooses which required flag counts: author or transcriptionist.
            bool isAuthor = ApplicationInfo.I.Role == Role.Author;
            foreach (DictationPropertyInformation info in DictContWrapper.Configuration.Properties.OfType<DictationPropertyInformation>())
            {
                object value = null;
                // Only custom properties are checked; a null value or one whose text is empty
                // counts as missing.
                if ((isAuthor ? info.RequiredByAuthor : info.RequiredByTranscriptionist) && info.CustomProperty)
                {
                    m_dictProp.GetCustomProperty(info.PropertyIdentifier, ref value);
                    if (value == null || value.ToString().Length == 0)
                    {
                        // The first missing property's display name goes to the status label and
                        // stops the check.
                        setStatusLabel(info.DisplayName);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>Sets a custom property of the open dictation (from a barcode or the property panel) and saves it.</summary>
        internal void ChangeCustomDictationProperties(string propertyIdentifier, object value)
        {
            Trace.LogEnter("PlayRecController", "ChangeCustomDictationProperties", "{0}", propertyIdentifier);
            if (m_dictProp != null)
            {
                m_dictProp.SetCustomProperty(propertyIdentifier, value);
                // Saved at once, so the change does not wait for finish or suspend.
                m_dictProp.SaveDictationProperties();
            }
        }

        internal void adjustVolume(int changeBy)
        {
            // Clamped: volume 95 changed by 10 gives 100, not 105.
            m_device.Volume = clamp(m_device.Volume + changeBy, 0, 100);
            m_form?.updateDisplay();
        }

        internal void adjustSpeed(int changeBy)
        {
            // Speed 190 changed by 20 clamps to 200; 60 changed by -20 clamps to 50.
            m_device.Speed = clamp(m_device.Speed + changeBy, MIN_SPEED, MAX_SPEED);
            m_form?.updateDisplay();
        }

        internal void adjustTone(int changeBy)
        {
            m_device.Tone = clamp(m_device.Tone + changeBy, 0, 100);
            m_form?.updateDisplay();
        }

        internal void adjustRecordingVolume(int changeBy)
        {
            m_device.RecordingVolume = clamp(m_device.RecordingVolume + changeBy, 0, 100);
            m_form?.updateDisplay();
        }

        /// <summary>Adaptive playback: steps back by the given seconds and plays on, to hear the passage again.</summary>
        internal void doAdaptivePB(int changeBy)
        {
            Trace.LogEnter("PlayRecController", "doAdaptivePB", "{0}", changeBy);
            // Seconds become milliseconds: 3 moves back 3000 ms on the active device before
            // playing.
            ActiveDevice.Position = ActiveDevice.Position - changeBy * 1000;
            ActiveDevice.Play();
        }

        /// <summary>The audio device of the player/recorder: the stand-in has one, the default (0).</summary>
        internal static int findPreferredAudioDeviceID(bool recording)
        {
            Trace.LogEnter("PlayRecController", "findPreferredAudioDeviceID", "{0}", recording);
            // Always 0 here, whether recording or playing.
            return 0;
        }

        internal void prPlay()
        {
            Trace.LogEnter("PlayRecController", "prPlay");
            ActiveDevice.Play();
        }

        internal void prStop()
        {
            Trace.LogEnter("PlayRecController", "prStop");
            // Stops both devices and then ends a running spoken instruction, storing its start
            // position.
            stop();
            endSpokenInstruction();
            m_bSpecInstrActive = false;
        }

        internal void prRew()
        {
            // Moves 2000 ms on the active device; any bounds are left to the device.
            ActiveDevice.Position = ActiveDevice.Position - WIND_STEP;
            m_form?.updateDisplay();
        }

        internal void prFFWD()
        {
            ActiveDevice.Position = ActiveDevice.Position + WIND_STEP;
            m_form?.updateDisplay();
        }

        internal void prFinish()
        {
            Trace.LogEnter("PlayRecController", "prFinish");
            // Finish and suspend save, close does not; all three let the workflow refuse.
            endSession(FinishClicked, true);
        }

        internal void prSuspend()
        {
            Trace.LogEnter("PlayRecController", "prSuspend");
            endSession(SuspendClicked, true);
        }

        internal void prCancel()
        {
            Trace.LogEnter("PlayRecController", "prCancel");
            endSession(CloseClicked, false);
        }

        /// <summary>Record/stop of the dictation (the recorder only).</summary>
        internal void prRecStopDictToggle()
        {
            Trace.LogEnter("PlayRecController", "prRecStopDictToggle");
            if (!canRecord())
            {
                return;
            }
            // Read before prStop, which stops the device and would change the state.
            bool recording = m_device.State == DeviceState.Record;
            prStop();
            if (!recording)
            {
                // Starting only when it was not recording makes this a toggle.
                m_device.Record();
            }
        }

        /// <summary>Record/stop of the special instruction (its own file).</summary>
        internal void prRecStopSpecInstrToggle()
        {
            Trace.LogEnter("PlayRecController", "prRecStopSpecInstrToggle");
            if (!canRecord())
            {
                return;
            }
            // Counts as recording only while the special instruction is the active device.
            bool recording = m_bSpecInstrActive && m_specInstr.Device.State == DeviceState.Record;
            prStop();
            // Recording starts only if the special instruction opens; otherwise the dictation
            // stays the active device.
            if (!recording && m_specInstr.open(m_device, true))
            {
                m_bSpecInstrActive = true;
                m_specInstr.Device.Record();
            }
        }

        /// <summary>Record/stop of a spoken instruction: a passage recorded into the dictation and marked as instruction.</summary>
        internal void prRecStopSpokenInstrToggle()
        {
            Trace.LogEnter("PlayRecController", "prRecStopSpokenInstrToggle");
            if (!canRecord())
            {
                return;
            }
            // A stored start position means a spoken instruction is being recorded.
            bool recording = m_iSpokenInstrStart >= 0;
            prStop();
            if (!recording)
            {
                // The start is taken before recording so it points at the instruction's beginning
                // in the dictation.
                m_iSpokenInstrStart = m_device.Position;
                m_device.Record();
            }
        }

        /// <summary>The priority button: the workflow raises the dictation's priority.</summary>
        internal void prPriority()
        {
            Trace.LogEnter("PlayRecController", "prPriority");
            PriorityClicked?.Invoke(this, EventArgs.Empty);
        }

        internal void prInsOverwriteToggle()
        {
            Trace.LogEnter("PlayRecController", "prInsOverwriteToggle");
            m_device.InsertMode = !m_device.InsertMode;
            m_form?.updateDisplay();
        }

        /// <summary>Sequenced recording: the part recorded so far is saved and the next part begins.</summary>
        internal void prStartNewSequence()
        {
            Trace.LogEnter("PlayRecController", "prStartNewSequence");
            // Does nothing unless sequencing is on and a file is open, which also covers a timer
            // tick after closing.
            if (!Dictation.SequencedRecording || !IsFileOpen)
            {
                return;
            }
            // Read before prStop so recording can resume in the new part.
            bool recording = m_device.State == DeviceState.Record;
            prStop();
            // The finished part is saved before the device switches files.
            m_device.Save();
            if (m_sSequenceBaseFileSpec == null)
            {
                m_sSequenceBaseFileSpec = m_device.FileName;
            }
            m_iSequence++;
            string next = SequencedRecordingManager.getSequenceFileSpec(m_sSequenceBaseFileSpec, m_iSequence);
            // The new part copies the current file's format, so all parts match.
            AudioPlayerRecorder.Create(next, m_device.FormatTag, m_device.Channels, m_device.SamplesPerSec, m_device.AvgBytesPerSec, m_device.BlockAlign, m_device.BitsPerSample);
            m_device.Open(next);
            // The list grows by each new part; the first part is not in it.
            SequenceFileSpecs.Add(next);
            if (recording)
            {
                m_device.Record();
            }
            m_form?.updateDisplay();
        }

        /// <summary>The parts recorded after the first by prStartNewSequence, in order.</summary>
        internal List<string> SequenceFileSpecs { get; } = new List<string>();

        internal void prGoToBeginningOfDict()
        {
            // On the active device, so during a special instruction this goes to its start.
            ActiveDevice.Position = 0;
        }

        internal void prGoToEndOfDict()
        {
            ActiveDevice.Position = ActiveDevice.Length;
        }

        internal void prGoToNextSpokenInstr()
        {
            int position = m_device.Position;
            // DefaultIfEmpty(-1) gives -1 when no instruction lies ahead: with {1000, 5000} at
            // 3000 this yields 5000, at 6000 it yields -1 and the position stays.
            int next = m_spokenInstructions.Where(p => p > position).DefaultIfEmpty(-1).Min();
            if (next >= 0)
            {
                m_device.Position = next;
            }
        }

        internal void prGoToPrevSpokenInstr()
        {
            int position = m_device.Position;
            // With {1000, 5000} at 3000 this yields 1000; at 500 nothing lies before and the
            // position stays.
            int previous = m_spokenInstructions.Where(p => p < position).DefaultIfEmpty(-1).Max();
            if (previous >= 0)
            {
                m_device.Position = previous;
            }
        }

        internal void prCreateNewIndexMarker()
        {
            int position = m_device.Position;
            // A second mark at the same position is ignored; sorting keeps the marks in playback
            // order.
            if (!m_indexMarks.Contains(position))
            {
                m_indexMarks.Add(position);
                m_indexMarks.Sort();
            }
        }

        internal IList<int> IndexMarks
        {
            get { return m_indexMarks; }
        }

        internal void prMarkBeginningOfSelection()
        {
            m_iSelectionBegin = m_device.Position;
        }

        internal void prMarkEndOfSelection()
        {
            m_iSelectionEnd = m_device.Position;
        }

        internal void prMarkUndoMark()
        {
            // -1 marks both bounds as unset.
            m_iSelectionBegin = m_iSelectionEnd = -1;
        }

        /// <summary>Deletes the marked passage (the recorder only).</summary>
        internal void prDeleteMarkedSelection()
        {
            Trace.LogEnter("PlayRecController", "prDeleteMarkedSelection");
            // Both bounds must be set and the file opened for recording.
            if (!canRecord() || m_iSelectionBegin < 0 || m_iSelectionEnd < 0)
            {
                return;
            }
            m_device.Delete(m_iSelectionBegin, m_iSelectionEnd);
            // Clears the selection after the delete, then reports the stop so listeners update.
            prMarkUndoMark();
            raiseStateEvent(AudioControls.enAudioState.StopAfterDelete);
        }

        internal void prUndoDeleteSelection()
        {
            Trace.LogEnter("PlayRecController", "prUndoDeleteSelection");
            // The display updates only when the device reports that the delete was undone.
            if (canRecord() && m_device.UndoDelete())
            {
                m_form?.updateDisplay();
            }
        }

        private bool canRecord()
        {
            // Recording commands need an open file opened as recorder, and not the simple player.
            return IsFileOpen && m_bRecorder && !Dictation.SimplePlayer;
        }

        private void endSpokenInstruction()
        {
            if (m_iSpokenInstrStart >= 0)
            {
                m_spokenInstructions.Add(m_iSpokenInstrStart);
                // Kept sorted for the next and previous searches.
                m_spokenInstructions.Sort();
                m_iSpokenInstrStart = -1;
            }
        }

        /// <summary>
        /// Finish, suspend or close: the workflow's handler may refuse (Cancel); else the
        /// recording is saved (not when closing) and the window closes.
        /// </summary>
        private void endSession(PlayRecCancelEventHandler handler, bool save)
        {
            if (!IsFileOpen)
            {
                return;
            }
            // Recording stops before the handler runs, so it sees the final audio.
            prStop();
            PlayRecCancelEventArgs e = new PlayRecCancelEventArgs(Dictation, false);
            handler?.Invoke(e);
            // A refused end leaves the file open and the window shown.
            if (e.Cancel)
            {
                return;
            }
            // Filled before closing, while the device still holds the file's length and position.
            if (m_result != null)
            {
                m_result.FileLength = m_device.Length;
                m_result.FilePositionWhenStopped = m_device.Position;
            }
            if (save)
            {
                if (m_device.Modified)
                {
                    m_device.Save();
                    // Only files saved in this session are encrypted; sequenced recordings skip
                    // it.
                    if (Dictation.IsDSSEncrypted && !Dictation.SequencedRecording)
                    {
                        // Recorded with a password: the DSS/DS2 is written in its format's encryption
                        // (sequence parts stay plain until they are joined).
                        new Common.Utility.EncryptionPerformer(m_device.FileName, m_device.FileName,
                            UICommon.Forms.FrmPwdDlg.EncryptionObject.DecryptString(m_sDSSPassword), Common.Utility.enEncryptMode.Encrypt, null).Encrypt();
                    }
                }
                // The special instruction is saved only if it changed.
                if (m_specInstr.FileModified)
                {
                    m_specInstr.Save();
                }
            }
            closeDevices();
            m_form?.Close();
        }

        private void closeDevices()
        {
            // The timer goes first so no new sequence starts while the devices close.
            m_sequenceTimer?.Dispose();
            m_sequenceTimer = null;
            m_device.Close();
            if (m_specInstr != null)
            {
                m_specInstr.Device.StateChanged -= onDeviceStateChanged;
                m_specInstr.Device.Close();
            }
            m_bSpecInstrActive = false;
            // Every per-file mark, selection and sequence counter is reset so the next file starts
            // clean.
            m_iSpokenInstrStart = -1;
            m_indexMarks.Clear();
            m_spokenInstructions.Clear();
            prMarkUndoMark();
            m_sSequenceBaseFileSpec = null;
            m_iSequence = 0;
            IsFileOpen = false;
        }

        private void onDeviceStateChanged(DeviceState state)
        {
            post(() =>
            {
                // Maps by numeric value, so the device state and audio state values must line up.
                Dictation.State = (AudioControls.enAudioState)(int)state;
                m_form?.updateDisplay();
                // Raised after the display update, on the opening thread.
                raiseStateEvent(Dictation.State);
            });
        }

        private void raiseStateEvent(AudioControls.enAudioState state)
        {
            StateEvent?.Invoke(state);
        }

        /// <summary>Device events come on the device's thread; the player handles them on the thread that opened it.</summary>
        private void post(Action action)
        {
            // Runs inline when already on the opening thread or when no context was captured;
            // otherwise it is queued and returns at once.
            if (m_syncContext != null && SynchronizationContext.Current != m_syncContext)
            {
                m_syncContext.Post(o => action(), null);
            }
            else
            {
                action();
            }
        }

        private void onDeviceControlEvent(AudioControls.enAudioControlDeviceEvent controlDeviceEvent, AudioControls.enAudioControlDevice controlSource)
        {
            // Device buttons count only while a file is open and the window is shown.
            if (!IsFileOpen || !IsPlayerVisible)
            {
                return;
            }
            switch (controlDeviceEvent)
            {
                case AudioControls.enAudioControlDeviceEvent.dcStop:
                    prStop();
                    break;
                case AudioControls.enAudioControlDeviceEvent.dcPlayAndStop:
                    // Play toggles against the active device, so it also plays or stops a special
                    // instruction.
                    if (ActiveDevice.State == DeviceState.Play) { prStop(); } else { prPlay(); }
                    break;
                case AudioControls.enAudioControlDeviceEvent.dcRecord:
                    // Plain record only starts; an ongoing recording is left running.
                    if (m_device.State != DeviceState.Record) { prRecStopDictToggle(); }
                    break;
                case AudioControls.enAudioControlDeviceEvent.dcRecordAndStop:
                    prRecStopDictToggle();
                    break;
                case AudioControls.enAudioControlDeviceEvent.dcFF:
                    prFFWD();
                    break;
                case AudioControls.enAudioControlDeviceEvent.dcRew:
                    prRew();
                    break;
                case AudioControls.enAudioControlDeviceEvent.dcInsertModeAndStop:
                    prStop();
                    // The insert button stops first, then switches between insert and overwrite.
                    prInsOverwriteToggle();
                    break;
            }
        }

        private static int clamp(int value, int min, int max)
        {
            // Clamps into [min, max]: clamp(-5, 0, 100) gives 0 and clamp(120, 0, 100) gives 100.
            return Math.Max(min, Math.Min(max, value));
        }

        #endregion

        /// <summary>
        /// Closes the player/recorder window and the dictation open in it.
        /// </summary>
        internal void close()
        {
            Trace.LogEnter("PlayRecController", "close");
            // Devices close before the window, so onWindowClosed finds no open file and saves
            // nothing.
            closeDevices();
            m_form?.Close();
            // Cleared here as well, since with no window no FormClosed handler runs to clear it.
            IsPlayerVisible = false;
        }
    }
}
