using System;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal delegate void PlayRecCancelEventHandler(PlayRecCancelEventArgs e);

    /// <summary>
    /// The Worklist's player/recorder: opens dictations for playback and recording, and tells the
    /// workflow when the user finishes, suspends or closes, or uses the property, priority and
    /// barcode functions. The recording and playback themselves (jobs W7-W9) come with those jobs.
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
            if (m_instance != null)
            {
                m_instance.close();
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

        internal SpeechExecDictation Dictation { get; private set; } = new SpeechExecDictation();

        internal enUIMode UIMode { get; set; }

        internal bool IsPlayerVisible { get; private set; }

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

        #region Player/recorder (W7-W9)

        internal void registerEventHandlers() { throw new NotImplementedException(); }
        internal void activateDeviceControl() { throw new NotImplementedException(); }
        internal void UpdateHotkeys(object hotkeyItems) { throw new NotImplementedException(); }
        internal bool CheckLicense() { throw new NotImplementedException(); }
        internal PlayRecResult recordFile(PlayRecStartingInfo startingInfo) { throw new NotImplementedException(); }
        internal PlayRecResult playFileVisible(PlayRecStartingInfo startingInfo) { throw new NotImplementedException(); }
        internal void playFileHidden(string dictFileSpec) { throw new NotImplementedException(); }
        internal void createNewDictationFile(string dictFileSpec, WAVEFORMATEX waveFormat, string password) { throw new NotImplementedException(); }
        internal void closeFileIfOpened(string dictFileSpec) { throw new NotImplementedException(); }
        internal void stop() { throw new NotImplementedException(); }
        internal void showAsStandardWindow() { throw new NotImplementedException(); }
        internal void showAsCompactWindow() { throw new NotImplementedException(); }
        internal void setStatusLabel(string text) { throw new NotImplementedException(); }
        internal void clearStatusLabel() { throw new NotImplementedException(); }
        internal void ShowDictationPropertyDialog() { throw new NotImplementedException(); }
        internal bool ValidateDictationPropertyChanges() { throw new NotImplementedException(); }
        internal void ChangeCustomDictationProperties(string propertyIdentifier, object value) { throw new NotImplementedException(); }
        internal void adjustVolume(int changeBy) { throw new NotImplementedException(); }
        internal void adjustSpeed(int changeBy) { throw new NotImplementedException(); }
        internal void adjustTone(int changeBy) { throw new NotImplementedException(); }
        internal void adjustRecordingVolume(int changeBy) { throw new NotImplementedException(); }
        internal void doAdaptivePB(int changeBy) { throw new NotImplementedException(); }
        internal static int findPreferredAudioDeviceID(bool recording) { throw new NotImplementedException(); }
        internal void prPlay() { throw new NotImplementedException(); }
        internal void prStop() { throw new NotImplementedException(); }
        internal void prRew() { throw new NotImplementedException(); }
        internal void prFFWD() { throw new NotImplementedException(); }
        internal void prFinish() { throw new NotImplementedException(); }
        internal void prSuspend() { throw new NotImplementedException(); }
        internal void prCancel() { throw new NotImplementedException(); }
        internal void prRecStopDictToggle() { throw new NotImplementedException(); }
        internal void prRecStopSpecInstrToggle() { throw new NotImplementedException(); }
        internal void prRecStopSpokenInstrToggle() { throw new NotImplementedException(); }
        internal void prInsOverwriteToggle() { throw new NotImplementedException(); }
        internal void prStartNewSequence() { throw new NotImplementedException(); }
        internal void prGoToBeginningOfDict() { throw new NotImplementedException(); }
        internal void prGoToEndOfDict() { throw new NotImplementedException(); }
        internal void prGoToNextSpokenInstr() { throw new NotImplementedException(); }
        internal void prGoToPrevSpokenInstr() { throw new NotImplementedException(); }
        internal void prCreateNewIndexMarker() { throw new NotImplementedException(); }
        internal void prMarkBeginningOfSelection() { throw new NotImplementedException(); }
        internal void prMarkEndOfSelection() { throw new NotImplementedException(); }
        internal void prMarkUndoMark() { throw new NotImplementedException(); }
        internal void prDeleteMarkedSelection() { throw new NotImplementedException(); }
        internal void prUndoDeleteSelection() { throw new NotImplementedException(); }

        #endregion

        /// <summary>
        /// Closes the player/recorder window and the dictation open in it.
        /// </summary>
        internal void close()
        {
            Trace.LogEnter("PlayRecController", "close");
            IsPlayerVisible = false;
            IsFileOpen = false;
        }
    }
}
