/*
 * Toggles playback of a worklist dictation, either the grid selection (toolbar or menu) or a file
 * passed in, through a hidden player in PlayRecController, or through Dragon for DRA files.
 * playSelectedDictation first stops whatever is running and then prepares the file. Web drive
 * dictations are fetched under a progress form, encrypted ones are decrypted to temp, and M4A
 * files are converted to WAV, with temp copies tracked for deletion. Toolbar check state follows
 * the player through StateEvent handlers: a start handler checks the button when the state reaches
 * Play, then swaps itself for a stop handler that unchecks it, closes the player and deletes temp
 * files. All members share the static flags below, so stop and StopDraPlayback return early when
 * nothing is playing.
 */
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Dictation.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Models;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.UICommon.LicensingWizard.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Properties;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using SpeechExec.Core.UI.WinForms.Forms;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	internal sealed class PlayStopToggleHelper
	{
		/// <summary>
		/// Temp copies (decrypted dictations, converted WAVs) made for playback; deleteTempFiles
		/// keeps only those whose deletion threw and which still exist, so they are retried on its
		/// next call.
		/// </summary>
		private static StringCollection m_collTempFiles = new StringCollection();

		/// <summary>
		/// True when playback was requested without an explicit file (toolbar or menu); only then
		/// do the handlers change toolbar checked states.
		/// </summary>
		private static bool m_bUpdateMainToolbar = true;

		/// <summary>
		/// Set just before hidden playback is handed to the player; stop does no player work while
		/// it is false.
		/// </summary>
		private static bool _isPlaying = false;
		/// <summary>
		/// Set once Dragon playback is prepared; StopDraPlayback returns at once while it is false,
		/// so the many repeated calls to it are harmless.
		/// </summary>
		private static bool _isDraPlaying = false;

		private PlayStopToggleHelper()
		{
		}

		// DRA playback support
		// Returns true if DRA playback is available (author user with SR enabled)
		internal static bool IsDraPlayEnabled()
		{
			// Only in standard worklist mode
			if (Common.SystemSettings.AppType.I.WorklistAppType != Common.Enums.WorklistAppType.Standard)
				return false;
			
			// Only for author users
			if (!Common.SystemSettings.AppType.I.IsAuthor)
				return false;
			
			// Only if Dragon is available
			if (!SingletonManager.DragonEnvironment.CheckDragon(false))
				return false;
			
			// Only if SR is enabled in user settings
			if (!UserSettController.QuickAccess.SR_UseDragonRecognition)
				return false;
			
			return true;
		}

		// Play a DRA file using Dragon SDK
		internal static void PlayDraFile(string draPath)
		{
			Trace.LogEnter("PlayStopToggleHelper", "PlayDraFile");
			try
			{
				// A missing path or file ends quietly: no message, no flag or toolbar change.
				if (string.IsNullOrEmpty(draPath) || !File.Exists(draPath))
				{
					return;
				}

				// Initialize Dragon for playback
				var dragonProfile = new Recognition.Dragon.DragonProfile(
					UserSettController.QuickAccess.SR_DragonUserName,
					UserSettController.QuickAccess.SR_DragonTopic,
					UserSettController.QuickAccess.SR_DragonSpeaker,
					UserSettController.QuickAccess.SR_DragonOfflineSpeaker,
					"");

				// When initialization returns false nothing further happens: no flag, no handlers,
				// toolbar unchanged.
				if (RecognitionHelper.InitializeDragonWithProgress(dragonProfile, RecognitionHelper.InitializingFor.PlayingDictation))
				{
					SingletonManager.DragonWrapper.PreparePlayback();

					// Open DRA file through UI helper which will show progress while opening/loading
					RecognitionHelper.OpenDraFileWithProgress(draPath);

					// Only a failure after this line gets full cleanup from the catch block's
					// StopDraPlayback call; before it, StopDraPlayback returns at once.
					_isDraPlaying = true;

					// Hook SpeechMike start/stop events so hardware controls work with DRA playback
					try { PlayRecController.I.Dictation.DeviceControlEvent -= HandleSpeechMikeEvents; } catch { }
					// The removal just above keeps this subscription single if PlayDraFile runs
					// again before cleanup.
					PlayRecController.I.Dictation.DeviceControlEvent += HandleSpeechMikeEvents;

					// Hook playback end event and start playback
					try { SingletonManager.DragonWrapper.PlaybackStopped -= DragonWrapper_PlaybackStopped; } catch { }
					SingletonManager.DragonWrapper.PlaybackStopped += DragonWrapper_PlaybackStopped;
					// Playback starts only after both handlers are hooked, so an immediate end of
					// playback or a device button press is not missed.
					OnlineRecognizerModel.I.Play(0, int.MaxValue);

					// Update UI
					MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID, true);
				}
			}
			catch (Exception ex)
			{
				// Handlers are unhooked here as well as in StopDraPlayback, because
				// StopDraPlayback skips all cleanup when the failure came before _isDraPlaying was
				// set.
				Trace.LogError(ex);
				try { PlayRecController.I.Dictation.DeviceControlEvent -= HandleSpeechMikeEvents; } catch { }
				try { SingletonManager.DragonWrapper.PlaybackStopped -= DragonWrapper_PlaybackStopped; } catch { }
				StopDraPlayback();
				// Localized exceptions show their LocalizedMessage; any other exception shows a
				// fixed English text.
				MessageBox.Show(FormManager.I.TopMostForm, ex is SpeechExecLocalizedException spEx ? spEx.LocalizedMessage : "Some error occured during DRA playback.", SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// Stop DRA playback and cleanup
		internal static void StopDraPlayback()
		{
			Trace.LogEnter("PlayStopToggleHelper", "StopDraPlayback");
			if (!_isDraPlaying)
			{
				return;
			}

			try
			{
				// Without an initialized Dragon only the finally block runs, which still unhooks
				// the device handler and unchecks the toggle.
				if (DragonInitializeMarker.IsInitialized)
				{
					// Unsubscribe playback-stopped handler
					try { SingletonManager.DragonWrapper.PlaybackStopped -= DragonWrapper_PlaybackStopped; } catch { }

					// Stop is sent only while the recognizer still reports Play; UnpreparePlayback
					// runs in either case.
					if (OnlineRecognizerModel.I.RecognitionState == Recognition.Enums.RecognitionState.Play)
					{
						OnlineRecognizerModel.I.Stop();
					}
					SingletonManager.DragonWrapper.UnpreparePlayback();
				}
			}
			catch (Exception ex)
			{
				Trace.LogError(ex);
			}
			finally
			{
				// Unsubscribe SpeechMike handler if it was hooked
				try { PlayRecController.I.Dictation.DeviceControlEvent -= HandleSpeechMikeEvents; } catch { }
				// Update UI
				MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID, false);
				// Cleared in finally so even a failed cleanup leaves the helper ready for the next
				// playback.
				_isDraPlaying = false;
			}
		}

		/// <summary>
		/// Hooked only during DRA playback. Any listed button event ends it, and all other events
		/// are ignored. stop() already calls StopDraPlayback, so the second call returns early once
		/// _isDraPlaying is false.
		/// </summary>
		public static void HandleSpeechMikeEvents(AudioControls.enAudioControlDeviceEvent ControlDeviceEvent, AudioControls.enAudioControlDevice ControlSource)
		{
			Trace.LogEnter("SpeechMikeHelper", "HandleSpeechMikeEvents", "ControlDeviceEvent: {0}, ControlSource: {1}", ControlDeviceEvent, ControlSource);

			switch (ControlDeviceEvent)
			{
				case AudioControls.enAudioControlDeviceEvent.dcRecord:
				case AudioControls.enAudioControlDeviceEvent.dcFF:
				case AudioControls.enAudioControlDeviceEvent.dcRew:
				case AudioControls.enAudioControlDeviceEvent.dcPlayAndStop:
				case AudioControls.enAudioControlDeviceEvent.dcRecordAndStop:
				case AudioControls.enAudioControlDeviceEvent.dcInsertModeAndStop:
				case AudioControls.enAudioControlDeviceEvent.dcStop:
					stop(); // Stop the file
					StopDraPlayback();
					break;

			}
		}

		/// <summary>
		/// Runs on a thread pool thread; Invoke blocks it until StopDraPlayback has finished on the
		/// main window's thread.
		/// </summary>
		private static void UnprepareDraPlayback(object stateInfo)
		{
			Trace.LogEnter("PlayStopToggleHelper", "UnprepareDraPlayback");
			FormManager.I.WLMain.Invoke(new VoidDelegate(StopDraPlayback));
		}

		internal static void DragonWrapper_PlaybackStopped()
		{
			Trace.LogEnter("PlayStopToggleHelper", "DragonWrapper_PlaybackStopped");
			// Unprepare must happen on thread pool thread to avoid cross-thread unmapping, but we need to Invoke StopDraPlayback
			// to run on the main thread so the handler earlier added on that thread is removed there. Use ThreadPool here
			// to run the function and marshal StopDraPlayback back to main thread inside it.
			ThreadPool.QueueUserWorkItem(UnprepareDraPlayback);
		}

		/// <summary>
		/// Ends DRA playback first. For hidden playback, the player is stopped and closed only
		/// while it still reports Play, and _isPlaying is reset in every case.
		/// </summary>
		internal static void stop()
		{
			// Also stop DRA playback if active
			StopDraPlayback();

			if (!_isPlaying)
			{
				return;
			}

			try
			{
				// In any other player state the stop handler or an earlier cleanup is left to
				// close the player and delete temp files.
				if (PlayRecController.I.Dictation != null && PlayRecController.I.Dictation.State == AudioControls.enAudioState.Play)
				{
					// cancel possible "change state"-events
					removePlayStopToggleStopStateEvent();
				}
			}
			catch (Exception ex)
			{
				Trace.LogError(ex);
			}
			finally
			{
				_isPlaying = false;
			}
		}

		/// <summary>
		/// The null file spec selects the toolbar path: the file comes from the grid selection and
		/// toolbar states are updated.
		/// </summary>
		internal static void playSelectedDictation(bool isSpecialInstruction)
		{
			Trace.LogEnter("PlayStopToggleHelper", "playSelectedDictation");

			playSelectedDictation(null, isSpecialInstruction);
		}

		internal static void playSelectedDictation(string sDictFileSpec, bool isSpecialInstruction)
		{
			Trace.LogEnter("PlayStopToggleHelper", "playSelectedDictation");

			// While the player window is visible, the command does nothing.
			if (PlayRecController.I.IsPlayerVisible)
			{
				return;
			}

			m_bUpdateMainToolbar = (sDictFileSpec == null);

			bool bIsPlaySpecInstr = false;
			bool bIsPlayDict = false;
			// Checked states are read before stop() below clears them; a checked button means this
			// press is meant to stop playback that is starting or running.
			if (m_bUpdateMainToolbar)
			{
				bIsPlayDict = MainToolbarController.getStateToolCheckedState
					(FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID);
				bIsPlaySpecInstr = MainToolbarController.getStateToolCheckedState
					(FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID);
			}

			bool bIsInDictOrFileTranscriptionMode = false;
			// For an explicit file, playback is refused when the player has a file open or the
			// recognizer is playing; this is read before the stop calls below can close the
			// player.
			if (!m_bUpdateMainToolbar)
			{
				if (PlayRecController.I.IsFileOpen
					|| OnlineRecognizerModel.I.RecognitionState == Recognition.Enums.RecognitionState.Play)
				{
					bIsInDictOrFileTranscriptionMode = true;
				}
			}

			// Delete possible stop event and stop.
			stop();

			// Stop DRA playback if active
			StopDraPlayback();

			// Remove possible start event
			removePlayStopToggleStartStateEvent(true);

			// Remove possible stop event
			removePlayStopToggleStopStateEvent();


			// -------------
			if (m_bUpdateMainToolbar)
			{
				// play/stop button or menuitem has been pressed

				if ((isSpecialInstruction && bIsPlaySpecInstr) || (!isSpecialInstruction && bIsPlayDict))
				{
					// playback already starting or in progress - so stop.
					// Play/Stop button re-pressed to stop playback.
					return;
				}
			}
			// -------------

			if (bIsInDictOrFileTranscriptionMode)
			{
				// We are in dictation mode. Playback not possible.
				return;
			}

			try
			{
				// If the active grid is not a FileListController, a fixed diagnostic box is shown
				// and nothing plays.
				if (sDictFileSpec == null)
				{
					// Play/Stop button pressed - no direct file called
					FileListController flc = MainGridController.ActiveController as FileListController;
					if (flc == null)
					{
						MessageBox.Show("PlayStopToggleHelper.playSelectedDictation() problem");
						return;
					}
					sDictFileSpec = flc.SelectedDictationFileSpec;
				}
				
				// No selection or an empty spec ends quietly.
				if (string.IsNullOrEmpty(sDictFileSpec))
				{
					return;
				}

				if (!DirectoryHelper.CommonFastFileExists(sDictFileSpec))
				{
					// File cannot be found in file list transcription mode (when tests are executed)
					throw new FileNotFoundException(
						string.Format(CommonStrings.MESSAGE_ERROR_FILE_CANNOT_BE_FOUND, sDictFileSpec));
				}

				// detect web drive folders and dictations
				bool bIsWebDriveDictation = ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(sDictFileSpec);

				// If the web drive step aborts, the entry is refreshed and playback ends;
				// otherwise the path it reports replaces the original, since the dictation may
				// have been moved.
				if (bIsWebDriveDictation)
				{
					var singleDictationOperationThreadParam =
						new SingleDictationOperationThreadParam(sDictFileSpec);

					new WebDriveProcess().Start(PlaybackDictationOnWebDrive, singleDictationOperationThreadParam, false, true);
					if (singleDictationOperationThreadParam.IsAborted)
					{
						FolderDSManager.I.refreshDictationEntry(sDictFileSpec);
						return;
					}

					sDictFileSpec = singleDictationOperationThreadParam.DictationFileSpec;
				}

				// Encrypted files that are not SpeechExec-encrypted pass through unchanged; an
				// empty decrypted name ends quietly.
				if (WorkflowManager.isDictationEncrypted(sDictFileSpec))
				{
					// the dictation needs to be decrypted before transcription
					if (DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(sDictFileSpec))
					{
						sDictFileSpec = EncryptionHelper.decryptToTemp(sDictFileSpec).FileName;
						if (sDictFileSpec == string.Empty)
						{
							// something wrong in decryption
							return;
						}

						m_collTempFiles.Add(sDictFileSpec);
					}
				}

				// Checked after decryption, so an encrypted DRA plays from its decrypted copy;
				// this path never sets _isPlaying or hooks the state events.
				if (DirectoryHelper.IsDragonDictation(sDictFileSpec))
				{
					// Play the DRA file
					PlayDraFile(sDictFileSpec);
					return;
				}

				// The WAV is named after the source, e.g. "memo.m4a" becomes "memo.wav" in
				// M4aConversionTempPath, so sources with the same base name share one target.
				if (M4AConvertHelper.IsM4aFile(sDictFileSpec))
				{
					// Create directory if it not exists
					DirectoryHelper.createDirectorySafe(DirectoryHelper.M4aConversionTempPath);

					string newFileSpec = Path.Combine(DirectoryHelper.M4aConversionTempPath, Path.GetFileNameWithoutExtension(sDictFileSpec) + ".wav");

					new M4AConvertHelper().ConvertM4AToWav(sDictFileSpec, newFileSpec);

					m_collTempFiles.Add(newFileSpec);

					sDictFileSpec = newFileSpec;
				}

				// The spec is replaced through ref by the special-instruction name derived from
				// it; if that file is absent, the check below skips playback without a message.
				if (isSpecialInstruction)
				{
					DictContWrapper.DictFileMan.GetSpecialInstructionFileName(ref sDictFileSpec, sDictFileSpec);
				}

				if (DirectoryHelper.CommonFastFileExists(sDictFileSpec))
				{
					// Flag and start handler are set before playFileHidden, so the handler sees
					// the player's change to Play.
					_isPlaying = true;

					addPlayStopToggleStartStateEvent(isSpecialInstruction);
					PlayRecController.I.playFileHidden(sDictFileSpec);
				}
			}
			catch (DongleNotFoundException dnfe)
			{
				// Each catch unhooks the start handler and unchecks both toolbar items before the
				// error is shown.
				removePlayStopToggleStartStateEvent(true);
				stop();
				StopDraPlayback();
				ErrorHelper.ShowErrorMessage(dnfe);
			}
			catch (ConvertM4AException cme)
			{
				// A conversion failure shows the help text with the localized message and does not
				// call StopDraPlayback.
				removePlayStopToggleStartStateEvent(true);
				stop();
				new M4AConvertHelper().ShowHelp(cme.LocalizedMessage);
			}
			catch (Exception ex)
			{
				removePlayStopToggleStartStateEvent(true);
				stop();
				StopDraPlayback();

				// The extension is taken from the grid selection, not from the file that failed.
				// Without a file list selection no extension is found and the generic error is shown.
				string extension = Path.GetExtension((MainGridController.ActiveController as FileListController)?.SelectedDictationFileSpec);
				// ToLower makes the comparison case-insensitive, e.g. "Memo.MP3" gives ".mp3" and
				// the VBR MP3 message.
				if (extension?.ToLower() == ".mp3")
					FormManager.MsgBoxError(ErrorStrings.CannotPlayVBRMP3File);
				else
					ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Runs under WebDriveProcess. End is called in finally, so the progress form closes even
		/// when playback throws. Background sync is interrupted and awaited before
		/// DictationFileSpec is read, so the path reflects any move. Failure sets IsAborted, which
		/// the caller checks.
		/// </summary>
		private static void PlaybackDictationOnWebDrive(object threadParam)
		{
			Trace.LogEnter("PlayStopToggleHelper", "PlaybackDictationOnWebDrive");

			var singleDictationOperationThreadParam = (SingleDictationOperationThreadParam)threadParam;
			try
			{
				singleDictationOperationThreadParam.ProgressForm.Begin();

				var webDriveViewBase = new WebDriveViewBase(singleDictationOperationThreadParam.ProgressForm);
				var vm = new PlaybackDictationVM(webDriveViewBase);
				bool success = vm.Playback(singleDictationOperationThreadParam.DictationFileSpec);
			    webDriveViewBase.InterruptBackgroundSynchronizationAndWaitForExitIfRunning();

				if (!string.IsNullOrEmpty(webDriveViewBase.DictationFileSpec))
				{
					// In case of automatic synchronization the dictation can be moved from WD cache into 
					//   other WD cache folder or into local drive
					singleDictationOperationThreadParam.DictationFileSpec = webDriveViewBase.DictationFileSpec;
				}

				if (!success)
				{
					singleDictationOperationThreadParam.IsAborted = true;
				}
			}
			finally
			{
				singleDictationOperationThreadParam.ProgressForm.End();
			}
		}

		/// <summary>
		/// Rebuilds the list instead of removing entries while looping. Files that were deleted, or
		/// are gone after a failed delete, are dropped.
		/// </summary>
		internal static void deleteTempFiles()
		{
			StringCollection coll = new StringCollection();
			string sFile = "";
			for (int i = 0; i < m_collTempFiles.Count; ++i)
			{
				sFile = m_collTempFiles[i];
				try
				{
					DictContWrapper.deleteDictation(sFile);
				}
				catch (Exception)
				{
					if (DirectoryHelper.CommonFastFileExists(sFile))
					{
						coll.Add(sFile);
					}
				}
			}
			m_collTempFiles = coll;
		}

		/// <summary>
		/// Both start handlers are removed because callers do not track which was added; false is
		/// passed by the start handler itself, which has just checked the button.
		/// </summary>
		private static void removePlayStopToggleStartStateEvent(bool bChangeButtonState)
		{
			try
			{
				PlayRecController.I.StateEvent -= onPlayStopToggleStartDictStateEvent;
			}
			catch
			{ }
			
			try
			{
				PlayRecController.I.StateEvent -= onPlayStopToggleStartSpecInstrStateEvent;
			}
			catch
			{ }

			if (bChangeButtonState && m_bUpdateMainToolbar)
			{
				MainToolbarController.setStateToolCheckedState(
					FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID, false, false);
				MainToolbarController.setStateToolCheckedState(
					FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID, false, false);
			}
		}

		/// <summary>
		/// The handler chosen here decides which toolbar item is checked once playback reaches
		/// Play.
		/// </summary>
		private static void addPlayStopToggleStartStateEvent(bool bPlaySpecInstr)
		{
			if (bPlaySpecInstr)
			{
				PlayRecController.I.StateEvent += onPlayStopToggleStartSpecInstrStateEvent;
			}
			else
			{
				PlayRecController.I.StateEvent += onPlayStopToggleStartDictStateEvent;
			}
		}

		private static void onPlayStopToggleStartDictStateEvent(AudioControls.enAudioState enState)
		{
			onPlayStopToggleStartCommon(enState, Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE);
		}

		private static void onPlayStopToggleStartSpecInstrStateEvent(AudioControls.enAudioState enState)
		{
			onPlayStopToggleStartCommon(enState, Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR);
		}

		/// <summary>
		/// Acts only on Play: it checks the item and swaps the start handler for the stop handler,
		/// so this happens once per playback.
		/// </summary>
		private static void onPlayStopToggleStartCommon(AudioControls.enAudioState enState, Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID triggeringFuncID)
		{
			if (enState == AudioControls.enAudioState.Play)
			{
				if (m_bUpdateMainToolbar)
				{
					MainToolbarController.setStateToolCheckedState(
						triggeringFuncID.ID, true, false);
				}

				// Delete event
				removePlayStopToggleStartStateEvent(false);

				// Add event
				addPlayStopToggleStopStateEvent();
			}
		}

		/// <summary>
		/// Shared end of hidden playback, used by stop(), playSelectedDictation and the stop
		/// handler. It unchecks both items, unhooks the stop handler, stops and closes the player,
		/// and deletes temp files.
		/// </summary>
		private static void removePlayStopToggleStopStateEvent()
		{
			if (m_bUpdateMainToolbar)
			{
				MainToolbarController.setStateToolCheckedState(
					FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE.ID, false, false);
				MainToolbarController.setStateToolCheckedState(
					FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR.ID, false, false);
			}

			// Remove event
			try
			{
				PlayRecController.I.StateEvent -= onPlayStopToggleStopStateEvent;
			}
			catch
			{ }

			PlayRecController.I.stop();
			PlayRecController.I.close();

			// Delete temporary files.
			deleteTempFiles();
		}

		private static void addPlayStopToggleStopStateEvent()
		{
			try
			{
				PlayRecController.I.StateEvent += onPlayStopToggleStopStateEvent;
			}
			catch
			{ }
		}

		/// <summary>
		/// Only Stop and StopAfterDelete end playback; any other state leaves the handler hooked.
		/// </summary>
		private static void onPlayStopToggleStopStateEvent(AudioControls.enAudioState enState)
		{
			if (enState == AudioControls.enAudioState.Stop
				|| enState == AudioControls.enAudioState.StopAfterDelete
				)
			{
				// Remove the stop event
				removePlayStopToggleStopStateEvent();
			}
		}

	}
}
