/*
 * Manages one connected dictation device for the worklist. Initialize creates the shared instance
 * and its handler, RegisterEventHandlers subscribes to connect and disconnect notifications, and
 * Deinitialize tears the handler down and clears the instance. Both callbacks are re-posted to the
 * main form's UI thread. There they repoint the device tree node's folder, toggle the sync toolbar
 * entry and refresh download availability. On connect the controller also sends telemetry and, if
 * the setting is on, starts an automatic download guarded by a lock-protected running flag.
 */
using Zentevik.GALNENIA.SpeechExec.Analytics;
using Zentevik.GALNENIA.SpeechExec.Core.Attributes;
using Zentevik.GALNENIA.SpeechExec.Core.Logging;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.Common.Environment;
using SpExec.Functionality.Main;
using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	public class SpeechAirController
	{
		private SpeechAirHandler _speechAirHandler;

		private static SpeechAirController _I;

		/// <summary>
		/// Guards only the download-running flag read and written through SpeechAirDownloadRunning.
		/// </summary>
		private object _lockObj = new object();

		internal bool IsLastConnected { get; set; }

		#region Properties

		internal static SpeechAirController I
		{
			get { return _I; }
		}

		internal bool SpeechAirDownloadRunning
		{
			get { lock (_lockObj) return _speechAirDownloadRunning; }
			set { lock (_lockObj) _speechAirDownloadRunning = value; }
		}

		public bool IsConnected
		{
			get { return _speechAirHandler.IsConnected; }
		}

		public SpeechAirDeviceType DeviceType
		{
			get { return _speechAirHandler.ConnectedDeviceType; }
		}

		private bool _speechAirDownloadRunning = false;

		public string DevicePath
		{
			get { return _speechAirHandler.ZentevikDictationRecorderDictationPath; }
		}

		public string SpeechAirInfoForAboutBox
		{
			get
			{
				// Inserts the localized device type when connected, or "-" otherwise, into the
				// about-box format string.
				return String.Format(
					WLStrings.SPEECHAIR_ABOUT_BOX_INFO,
					IsConnected
						? DeviceType.GetLocalizedDescriptionForField()
						: "-");
			}
		}

		#endregion Properties

		internal SpeechAirController()
		{
			Trace.LogEnter("SpeechAirController", "SpeechAirController");
			_speechAirHandler = new SpeechAirHandler();
		}

		#region Public Methods

		internal static void Initialize()
		{
			Trace.LogEnter("SpeechAirController", "Initialize");
			_I = new SpeechAirController();
		}

		internal static void Deinitialize()
		{
			Trace.LogEnter("SpeechAirController", "Deinitialize");
			// When no instance exists, only the assignment to null below takes effect.
			if (_I != null)
			{
				_I.DeinitializeInstance();
			}
			_I = null;
		}

		internal void RegisterEventHandlers()
		{
			Trace.LogEnter("SpeechAirController", "RegisterEventHandlers");
			// Connect and disconnect notifications reach this controller only after this
			// subscription runs.
			_speechAirHandler.RegisterEventHandlers();

			_speechAirHandler.DeviceConnected += OnDeviceConnected;
			_speechAirHandler.DeviceDisconnected += OnDeviceDisconnected;
		}

		internal void ShowWizard()
		{
			Trace.LogEnter("SpeechAirController", "ShowWizard");
			// Checks run in order: no device, then inaccessible configuration; each shows an error
			// box and returns without opening the wizard.
			if (!IsConnected)
			{
				MessageBox.Show(
					WLStrings.MESSAGE_ERROR_SPEECHAIR_NOT_FOUND,
					WLStrings.TITLE_SPEECHAIR_NOT_CONNECTED,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}
			if (!_speechAirHandler.IsConfigurationAccessible)
			{
				MessageBox.Show(
					WLStrings.MESSAGE_ERROR_SPEECHAIR_CONFIGURATION_NOT_ACCESSIBLE,
					WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			string authorName = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
			// Only a dictation-role Lite installation with a non-empty speech-recognition user
			// name passes that name instead of the active author profile.
			if (ApplicationInfo.I.Role == SpExec.Common.Environment.Role.Dictation &&
			    ApplicationInfo.I.Level == SpExec.Common.Environment.ApplicationLevel.Lite &&
			    !String.IsNullOrEmpty(UserSettController.QuickAccess.SR_DragonUserName))
			{
				authorName = UserSettController.QuickAccess.SR_DragonUserName; // Use Dragon Profile instead of Active Profile
			}

			_speechAirHandler.ShowWizard(DeviceType, authorName, FormManager.I.TopMostForm);
		}

		internal void ForceDeviceConnectedEvent()
		{
			Trace.LogEnter("SpeechAirController", "ForceDeviceConnectedEvent");
			_speechAirHandler?.ForceDeviceConnectedEvent();
		}

		#endregion Public Methods

		#region Private Methods

		private void UpdateSpeechAirNodeFolder()
		{
			Trace.LogEnter("SpeechAirController", "UpdateSpeechAirNodeFolder");
			// Points the device tree node at the device's dictation path, refreshes the node, then
			// updates whether a device download can be started.
			DPMNode.I.FolderPath = _speechAirHandler.ZentevikDictationRecorderDictationPath;
			DPMNode.I.refreshInfoWithReselect();
			DPMController.I.updateStartDPMDownloadFunctionality();
		}

		private void DeinitializeInstance()
		{
			Trace.LogEnter("SpeechAirController", "DeinitializeInstance");
			_speechAirHandler.Deinitialize();
		}

		private void OnDeviceConnected(SpeechAirDeviceInfo deviceInfo)
		{
			Trace.LogEnter("SpeechAirController", "OnDeviceConnected");
			// Device events may arrive off the UI thread; the call is re-posted asynchronously to
			// the main form's thread, and the else branch does the work there.
			if (WorklistMainClass.I.MainForm.InvokeRequired)
			{
				WorklistMainClass.I.MainForm.BeginInvoke(
					new Action<SpeechAirDeviceInfo>(OnDeviceConnected),
					new object[] { deviceInfo });
			}
			else
			{
				IsLastConnected = true;
				UpdateSpeechAirNodeFolder();
				WorklistMainClass.I.MainToolbarVM.SetFunctionalityVisibility(MainFunctionality.DPMSpeechAirSync, true);

				// Telemetry failures are logged and swallowed, so they cannot stop the
				// auto-download check below.
				try
				{
					if (deviceInfo != null)
					{
						// The serial number is hashed and encoded before it is sent, not passed
						// as-is.
						SEProTelemetry.TrackEvent(
							SEProTelemetryHelper.SEProTelemetryEvent_DeviceConnected,
							("lfh", deviceInfo.LFH),
							("serial", deviceInfo.SerialNumber.HashAndEncodeSerial()),
							("fw", deviceInfo.FirmwareVersion)
						);
					}
					else
					{
						Trace.LogDebug("deviceInfo is null, cannot send analytics event");
					}
				}
				catch (Exception ex)
				{
					Trace.LogError(ex);
				}

				if (UserSettController.QuickAccess.SpeechAir_AutoDownloadEnabled)
				{
					StartSpeechAirDownloadIfNotRunning();
				}
			}
		}

		private void OnDeviceDisconnected()
		{
			Trace.LogEnter("SpeechAirController", "OnDeviceDisconnected");
			if (WorklistMainClass.I.MainForm.InvokeRequired)
			{
				// Same UI-thread re-posting as OnDeviceConnected, with no arguments to pass.
				WorklistMainClass.I.MainForm.BeginInvoke(new Action(OnDeviceDisconnected));
			}
			else
			{
				WorklistMainClass.I.MainToolbarVM.SetFunctionalityVisibility(MainFunctionality.DPMSpeechAirSync, false);

				// Deselects before clearing the folder path and restores the earlier selection
				// after the refresh, so the node's selection survives the disconnect.
				bool wasSelected = DPMNode.I.Selected;
				DPMNode.I.Selected = false;
				DPMNode.I.FolderPath = "";
				DPMNode.I.refreshInfoWithReselect();
				DPMNode.I.Selected = wasSelected;
				DPMController.I.updateStartDPMDownloadFunctionality();
			}
		}

		private void StartSpeechAirDownloadIfNotRunning()
		{
			Trace.LogEnter("SpeechAirController", "StartSpeechAirDownloadIfNotRunning");
			// Skips when either this device's download or the general DPM download is already
			// running.
			if (!SpeechAirDownloadRunning && !DPMController.I.DPMDownloadRunning)
			{
				try
				{
					// The flag spans only the download call; finally resets it even if the call
					// throws, so a failed run cannot block later ones.
					SpeechAirDownloadRunning = true;
					DPMAutoDownloadHelper.I.performDPMAutoDownload(enDPMDownloadType.FromSpeechAir);
				}
				finally
				{
					SpeechAirDownloadRunning = false;
				}
			}
		}

		#endregion Private Methods
	}
}
