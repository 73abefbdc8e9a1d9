/*
 * Reads the settings of the single connected SpeechMike through SpeechMikeManager.I, shows them on
 * wizard tab pages, and writes the edited values back to the device. The constructor fills
 * LFH-number tables that sort devices into families and loads the sleep and power-off combo items.
 * LoadWizard then identifies the device, reads its settings into the controls, removes pages the
 * device does not use and shows or hides group boxes per family. The host steps through pages with
 * ShowNextPage and ShowPreviousPage and finally calls UploadDeviceSettings, which identifies the
 * device again and pushes each group of settings. Every family test reads m_iCurrLFHNumber, so
 * device-specific results mean nothing until GetDeviceInfo has succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.Misc;


using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.DomainCombo;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.Utils;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Properties;

using Infragistics.Win.UltraWinTabControl;
using SpeechExec.Core.WinAPI;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Internal;

using Infragistics.Win.UltraWinToolTip;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
	/// <summary>
	/// Main wizard control
	/// </summary>
	public class SpeechMikeWizard : SettingsPanelBase, IWizardControl
	{
		#region Fields and properties
		/// =====================================================================
		/// fields and properties
		/// =====================================================================

		private int m_iCurrTabIndex;
		/// <summary>
		/// Instance ID of the connected device as set by GetDeviceInfo, -1 until then; every
		/// SpeechMikeManager read and write in this class passes it.
		/// </summary>
		private int m_iDeviceID = -1;

		/// <summary>
		/// LFH number of the connected device, the key into m_htSpeechMikeDevices and every LFH
		/// list; with the initial -1 no list contains it, so all Is...Device properties are false.
		/// </summary>
		private int m_iCurrLFHNumber = -1;
		/// <summary>
		/// Firmware version taken from the device info when the device is identified.
		/// </summary>
		private int m_iFirmwareVersion = -1;
		/// <summary>
		/// True when the LFH number is in m_arrBarcodeDeviceLFHs; SetTabs removes the barcode page
		/// when it is false.
		/// </summary>
		private bool m_CurrDeviceBarcoded;

		/// <summary>
		/// True for both the older wireless list and the Premium Air list; it decides whether
		/// wireless settings are read and uploaded and whether the air connection page stays.
		/// </summary>
		private bool m_bCurrDeviceWireless = false;

		/// <summary>
		/// Maps LFH number to display name; GetDeviceInfo accepts only devices whose number is a
		/// key here, and LoadWizard uses the name as the first tab's caption.
		/// </summary>
		private Hashtable m_htSpeechMikeDevices = new Hashtable();
		private ArrayList m_arrBarcodeDeviceLFHs = new ArrayList();
		/// <summary>
		/// Older wireless family only; Premium Air numbers sit in their own list.
		/// </summary>
		private ArrayList m_arrWirelessDeviceLFHs = new ArrayList();
		/// <summary>
		/// SpeechMike3 numbers, barcode models included.
		/// </summary>
		private ArrayList m_arrSpeechMike3DeviceLFHs = new ArrayList();
		/// <summary>
		/// Checked directly here; IsSpeechMikePremiumDevice also counts the Premium2 and Premium
		/// Air lists.
		/// </summary>
		private ArrayList m_arrSpeechMikePremiumDeviceLFHs = new ArrayList();
	    private ArrayList m_arrSpeechMikePremium2DeviceLFHs = new ArrayList();
	    private ArrayList m_arrSpeechMikePremiumAirDeviceLFHs = new ArrayList();

		/// <summary>
		/// Selected before any device is read, and again whenever the device reports a sleep time
		/// with no matching combo item.
		/// </summary>
		const int DEFAULT_SLEEP_MODE_PERIOD = 240; //In minutes = 4 hours
		const int DEFAULT_POWER_OFF_PERIOD = 120; //In minutes = 2 hours
		/// <summary>
		/// Combo index recorded at the last programmatic selection; UploadWirelessSettings compares
		/// the current index with it to tell whether the user changed the value.
		/// </summary>
		private int m_originalPowerOffModeComboIndex;
		private int m_originalSleepModeComboIndex;

		/// <summary>
		/// Set together with the LFH and instance fields in GetDeviceInfo; null until a listed
		/// device is found.
		/// </summary>
		private SpeechMikeDeviceInfo m_connectedDeviceInfo;
		public SpeechMikeDeviceInfo ConnectedDeviceInfo
		{
			get { return m_connectedDeviceInfo; }
		}

		#endregion Fields and properties

		#region Constructors
		/// =====================================================================
		/// Constructors
		/// =====================================================================
		public SpeechMikeWizard()
		{
			InitializeComponent();

			// Set height of tbTrackballSpeed. This is done in code, as it can't be set in designer.
			tbTrackballSpeed.Height = 20;

			// The lookup tables must be filled before LoadWizard, because every device-family test
			// reads them.
			InitDeviceNames();
			InitBarcodeDeviceLFHs();
			InitWirelessDeviceLFHs();
			InitSpeechMike3DeviceLFHs();
			InitSpeechMikePremiumDeviceLFHs();
			InitSpeechMikePremium2DeviceLFHs();
			InitSpeechMikePremiumAirDeviceLFHs();
			_controlAccessHelper = new ControlAccessHelper();
			// Registers chEnableTrackball with gbTrackballSpeed on the helper, which Dispose
			// releases.
			_controlAccessHelper.AddCheckWatch(chEnableTrackball, gbTrackballSpeed);
			// The combos are filled before the defaults are applied, since the defaults are
			// selected among these items and their indices recorded as the originals.
			InitializeDomainCombos();
			SetDomainComboDiscreetValue(cmbSleepModeMinutes, DEFAULT_SLEEP_MODE_PERIOD, ref m_originalSleepModeComboIndex);
			SetDomainComboDiscreetValue(cmbPowerOffMinutes, DEFAULT_POWER_OFF_PERIOD, ref m_originalPowerOffModeComboIndex);
			// Scales the fixed 20-pixel height by the DPI factor and truncates; with a factor of
			// 1.5 the track bar becomes 30 pixels high.
			tbTrackballSpeed.Height = (int)(tbTrackballSpeed.Height * DpiHelper.GetScaleFactor(true));
		}
		/// <summary>
		/// Sets the discreet value and records the index the combo lands on as the baseline for
		/// UploadWirelessSettings. GetWirelessSettings catches ArgumentOutOfRangeException from
		/// this call and retries with the default.
		/// </summary>
		private void SetDomainComboDiscreetValue(DomainCombo combo, object value, ref int originalComboIndex)
		{
			combo.DiscreetValue = value;
			originalComboIndex = combo.SelectedIndex;
		}
		/// <summary>
		/// Fills the sleep-mode and power-off combos from two XML resources read into DSDomainCombo
		/// datasets. Each row becomes an item whose value is C_ItemValue and whose caption is the
		/// optional row text, a space, then a localized unit word picked by C_ItemTextType.
		/// </summary>
		private void InitializeDomainCombos()
		{
			//Create new instance of strongly typed DataSet with schema identical to System.Data.DataSet
			try
			{
				StringReader sr = new StringReader(Properties.Resources.SleepModeValues);
				DSDomainCombo ds = new DSDomainCombo();
				ds.ReadXml(sr);

				DomainComboItemIntValue item;
				string strCaption = "";

				foreach (DSDomainCombo.T_DomainComboRow row in ds.T_DomainCombo)
				{
					if (row != null)
					{
						// Reset for each row so a previous row's caption never carries over when
						// this row has no text.
						strCaption = "";
						if (row.C_ItemTextValue != DBNull.Value)
						{
							strCaption = row.C_ItemTextValue as string;
							// The space follows only non-empty text, so a row without text and
							// with type None gets just TEXT_NEVER. Example: text "4" with
							// ManyHours gives "4 " followed by TEXT_HOURS.
							if (!String.IsNullOrEmpty(strCaption))
							{
								strCaption += " ";
							}
						}

						// A type value that matches no case adds no unit word to the caption.
						switch ((DomainComboItemPostfixType)row.C_ItemTextType)
						{
							case DomainComboItemPostfixType.None:
								{
									strCaption += UICommonStrings.TEXT_NEVER;
									break;
								}
							case DomainComboItemPostfixType.OneSecond:
								{
									strCaption += UICommonStrings.TEXT_SECOND;
									break;
								}
							case DomainComboItemPostfixType.ManySeconds:
								{
									strCaption += UICommonStrings.TEXT_SECONDS;
									break;
								}
							case DomainComboItemPostfixType.OneMinute:
								{
									strCaption += UICommonStrings.TEXT_MINUTE;
									break;
								}
							case DomainComboItemPostfixType.ManyMinutes:
								{
									strCaption += UICommonStrings.TEXT_MINUTES;
									break;
								}
							case DomainComboItemPostfixType.OneHour:
								{
									strCaption += UICommonStrings.TEXT_HOUR;
									break;
								}
							case DomainComboItemPostfixType.ManyHours:
								{
									strCaption += UICommonStrings.TEXT_HOURS;
									break;
								}
						}

						item = new DomainComboItemIntValue(row.C_ItemValue, strCaption);

						cmbSleepModeMinutes.Items.Add(item);
					}
				}

				// Same caption building as above, for the power-off items.
				sr = new StringReader(Properties.Resources.PowerOffModeValues);
				DSDomainCombo ds2 = new DSDomainCombo();
				ds2.ReadXml(sr);

				foreach (DSDomainCombo.T_DomainComboRow row in ds2.T_DomainCombo)
				{
					if (row != null)
					{
						strCaption = "";
						if (row.C_ItemTextValue != DBNull.Value)
						{
							strCaption = row.C_ItemTextValue as string;
							if (!String.IsNullOrEmpty(strCaption))
							{
								strCaption += " ";
							}
						}

						switch ((DomainComboItemPostfixType)row.C_ItemTextType)
						{
							case DomainComboItemPostfixType.None:
								{
									strCaption += UICommonStrings.TEXT_NEVER;
									break;
								}
							case DomainComboItemPostfixType.OneSecond:
								{
									strCaption += UICommonStrings.TEXT_SECOND;
									break;
								}
							case DomainComboItemPostfixType.ManySeconds:
								{
									strCaption += UICommonStrings.TEXT_SECONDS;
									break;
								}
							case DomainComboItemPostfixType.OneMinute:
								{
									strCaption += UICommonStrings.TEXT_MINUTE;
									break;
								}
							case DomainComboItemPostfixType.ManyMinutes:
								{
									strCaption += UICommonStrings.TEXT_MINUTES;
									break;
								}
							case DomainComboItemPostfixType.OneHour:
								{
									strCaption += UICommonStrings.TEXT_HOUR;
									break;
								}
							case DomainComboItemPostfixType.ManyHours:
								{
									strCaption += UICommonStrings.TEXT_HOURS;
									break;
								}
						}

						item = new DomainComboItemIntValue(row.C_ItemValue, strCaption);

						cmbPowerOffMinutes.Items.Add(item);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion Constructors

		#region Properties and accessors
		/// =====================================================================
		/// properties and accessors
		/// =====================================================================
		public bool IsFirstPage
		{
			// Index 0 or below counts as the first page.
			get { return (m_iCurrTabIndex <= 0); }
		}

		public bool IsLastPage
		{
			// Uses the live tab count, so once SetTabs removes pages the last page index shrinks
			// with it.
			get { return (m_iCurrTabIndex >= TabCtrl.Tabs.Count - 1); }
		}

		public bool IsMandatorySelectionPage
		{
			// This wizard never forces a selection before moving on.
			get { return false; }
		}

		public string FirstPage
		{
			get
			{
				// Returns the first tab's caption, which LoadWizard replaces with the device name.
				return TabCtrl.Tabs[0].Text;
			}
		}

		protected override UltraTabControl TabCtrl
		{
			get { return tcWizardPages; }
		}

		public bool IsAnyAirDevice
		{
			get
			{
				// Covers the older wireless list and the Premium Air list, unlike
				// IsSpeechMikeAirDevice.
				return m_bCurrDeviceWireless;
			}
		}

		public bool IsSpeechMikeAirDevice
		{
			get
			{
				// Only the older wireless family; a Premium Air device gives false here and true
				// for IsSpeechMikePremiumDevice.
				return m_arrWirelessDeviceLFHs.Contains(m_iCurrLFHNumber);
			}
		}

		public bool IsSpeechMike3Device
		{
			get
			{
				return m_arrSpeechMike3DeviceLFHs.Contains(m_iCurrLFHNumber);
			}
		}

		public bool IsSpeechMikePremiumDevice
		{
			get
			{
				// Premium2 and Premium Air devices count as Premium too, so every Premium-only
				// branch in this class applies to them.
				return m_arrSpeechMikePremiumDeviceLFHs.Contains(m_iCurrLFHNumber)
						|| IsSpeechMikePremium2Device
						|| IsSpeechMikePremiumAirDevice;
			}
		}

	    public bool IsSpeechMikePremium2Device
	    {
	        get
	        {
                return m_arrSpeechMikePremium2DeviceLFHs.Contains(m_iCurrLFHNumber);
	        }
	    }

	    public bool IsSpeechMikePremiumAirDevice
	    {
            get
	        {
                return m_arrSpeechMikePremiumAirDeviceLFHs.Contains(m_iCurrLFHNumber);
	        }
	    }

	    public int ConnectedDeviceLFHNumber
		{
			get
			{
				// -1 until GetDeviceInfo has found a listed device.
				return m_iCurrLFHNumber;
			}
		}

		#endregion Properties and accessors

		#region Public methods
		/// =====================================================================
		/// public methods
		/// =====================================================================

		/// <summary>
		/// Loads all relevant settings and displays them
		/// </summary>
		/// <returns>true, if it succeeds, false if it fails.</returns>
		public bool LoadWizard()
		{
			// Device identity comes first because the tab caption, the settings reads and the page
			// removal all depend on the LFH and instance fields GetDeviceInfo fills.
			// Identification errors are already reported by GetDeviceInfoShowErrors; exceptions
			// are shown in the catch; both paths return false.
			try
			{
				enDevConfWizResult result = GetDeviceInfoShowErrors();
				if (result != enDevConfWizResult.Success)
				{
					return false;
				}

				// GetDeviceInfo succeeds only for LFH numbers in the table, so a name is found
				// here.
				TabCtrl.Tabs[0].Text = m_htSpeechMikeDevices[m_iCurrLFHNumber] as string;

				result = GetDeviceSettings();
				if (result != enDevConfWizResult.Success)
				{
					return false;
				}

				// Pages are removed only after the settings have been read into the controls they
				// hold.
				SetTabs();
				SetControlsVisibility();
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		public enDevConfWizResult UploadDeviceSettings()
		{
			try
			{
				// The device is identified again before writing, so a device unplugged or swapped
				// since LoadWizard is reported with a message box. WirelessOutOfRange is passed on
				// as its own result; every other failure becomes Error.
				enDevConfWizResult result = GetDeviceInfoShowErrors();
				switch (result)
				{
					case enDevConfWizResult.Success:
						{
							// Each step fetches the device configuration itself and uploads on its
							// own; the first step that fails ends the upload with Error and later
							// steps are not sent.
							if (UploadDeviceConfigurationSettings() != enDevConfWizResult.Success)
								return enDevConfWizResult.Error;

							// We don't want to set mouse buttons for remote desktop connections
							// because this will reset the definition of mouse buttons to 
							// default on the remote machine, which makes not much sense.
							if (! Core.ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices)
							{
								if (UploadMouseButtonSettings() != enDevConfWizResult.Success)
									return enDevConfWizResult.Error;

								if (UploadBottomButtonSettings() != enDevConfWizResult.Success)
									return enDevConfWizResult.Error;
							}

							// Premium Air devices take both this branch and the next, so
							// PickAndDrop is written twice from the same check box.
							if (m_bCurrDeviceWireless)
							{
								if (UploadWirelessSettings() != enDevConfWizResult.Success)
									return enDevConfWizResult.Error;
							}

							// It is possible to enable the drag lock function also on a SMP or SM3. (non-wireless)
							if (IsSpeechMike3Device || IsSpeechMikePremiumDevice)
							{
								if (UploadSpeechMike3Settings() != enDevConfWizResult.Success)
									return enDevConfWizResult.Error;
							}

							return enDevConfWizResult.Success;
						}
					case enDevConfWizResult.WirelessOutOfRange:
						{
							return enDevConfWizResult.WirelessOutOfRange;
						}
					default:
						{
							return enDevConfWizResult.Error;
						}
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Show consecutive page in Wizard.
		/// 
		/// </summary>
		/// <returns>Name of the consecutive page.</returns>
		public string ShowNextPage()
		{
			// On the last page the index is left alone and the current caption returned.
			if (IsLastPage)
				return TabCtrl.ActiveTab.Text;

			// Pre-increment keeps m_iCurrTabIndex and the selected tab in step; the index counts
			// tabs left after SetTabs removals.
			TabCtrl.SelectedTab = TabCtrl.Tabs[++m_iCurrTabIndex];
			return GetPageTitle();
		}

		/// <summary>
		/// Show previous page in Wizard.
		/// </summary>
		/// <returns>Name of the previous page.</returns>
		public string ShowPreviousPage()
		{
			if (IsFirstPage)
				return TabCtrl.ActiveTab.Text;

			// Pre-decrement mirrors ShowNextPage so the index and selected tab stay in step.
			TabCtrl.SelectedTab = TabCtrl.Tabs[--m_iCurrTabIndex];
			return GetPageTitle();
		}

		string GetPageTitle()
		{
			// Premium devices get their own title on the scroll wheel and trackball page instead
			// of the tab caption.
			if (IsSpeechMikePremiumDevice
					&& TabCtrl.SelectedTab.TabPage == tpScrollwheelTrackball)
			{
				return DevConfWizResources.TITLE_SPEECHMIKE_PREMIUM_TRACKBALL;
			}
			else
			{
				return TabCtrl.SelectedTab.Text;
			}
		}

		/// <summary>
		/// Gets information about the connected device and checks if
		/// a device is connected and if we can connect to it.
		/// </summary>
		public enDevConfWizResult GetDeviceInfo()
		{
			// Check if at least one device is connected
			try
			{
				// Exactly one device of any type must be connected; zero or more than one is
				// reported before any device info is read.
				int totalDev = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.Any);
				if (totalDev == 0)
					return enDevConfWizResult.NoDeviceConnected;

				if (totalDev > 1)
					return enDevConfWizResult.TooManyDevicesConnected;

				int numAirDev = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.Wireless);
				int numCableDev = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.Cable);

				// The loop below tries indices 0 through the air plus cable count inclusive; with
				// one cable device and no air device it asks for indices 0 and 1, stopping at the
				// first entry whose LFH number is in the device table.
				SpeechMikeDeviceInfo devInfo = null;

				// Loop will at least repeat one time (totalDev >= 1)
				for (int i = 0; i < (numAirDev + numCableDev + 1); i++)
				{
					devInfo = SpeechMikeManager.I.GetDeviceInfo(i);
					// Null entries and LFH numbers missing from the table are skipped; if none
					// match, UnknownLFHNumber is returned.
					if ((devInfo != null) && (m_htSpeechMikeDevices.Contains(devInfo.LFHNumber)))
					{
						// All identity fields are set before the range check, so a
						// WirelessOutOfRange result still leaves them describing the device.
						m_iCurrLFHNumber = devInfo.LFHNumber;
						m_iDeviceID = devInfo.InstanceID;
						m_iFirmwareVersion = Convert.ToInt16(devInfo.FirmwareVersion);
						m_connectedDeviceInfo = devInfo;
						m_CurrDeviceBarcoded = m_arrBarcodeDeviceLFHs.Contains(m_iCurrLFHNumber);
						// Premium Air numbers are not in the older wireless list, so both lists
						// are checked.
						m_bCurrDeviceWireless = m_arrWirelessDeviceLFHs.Contains(m_iCurrLFHNumber)
							 || m_arrSpeechMikePremiumAirDeviceLFHs.Contains(m_iCurrLFHNumber);
						if (SpeechMikeManager.I.IsOutOfRange(i))
						{
							return enDevConfWizResult.WirelessOutOfRange;
						}
						else
						{
							return enDevConfWizResult.Success;
						}
					}
				}

				return enDevConfWizResult.UnknownLFHNumber;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Shows a message box for each failed result and returns it unchanged; UnknownLFHNumber
		/// and any other code fall through to the generic no-information message.
		/// </summary>
		public enDevConfWizResult GetDeviceInfoShowErrors()
		{
			enDevConfWizResult result;
			try
			{
				result = GetDeviceInfo();
			}
			catch
			{
				throw;
			}

			if (result != enDevConfWizResult.Success)
			{
				if (result == enDevConfWizResult.NoDeviceConnected)
				{
					MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_NO_DEVICE_NO_RETRY,
					   DevConfWizResources.ERR_MESSAGE_TITLE_NO_DEVICE,
					   MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (result == enDevConfWizResult.TooManyDevicesConnected)
				{
					MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_TOO_MUCH_DEVICES,
					 DevConfWizResources.ERR_MESSAGE_TITLE_NO_DEVICE,
					 MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (result == enDevConfWizResult.WirelessOutOfRange)
				{
					MessageBox.Show(DevConfWizResources.MESSAGE_TEXT_WIRELESS_DEVICE_OOR,
					 DevConfWizResources.ERROR_OCCURED,
					 MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_NO_DEVICE_INFORMATION,
					 DevConfWizResources.ERROR_OCCURED,
					 MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return result;
		}

		#endregion Public methods

		#region Private methods
		/// =====================================================================
		/// private methods
		/// =====================================================================
		/// <summary>
		/// Removes unnecessary wizard tabs
		/// </summary>
		void SetTabs()
		{
			// Drops the barcode page for devices without a barcode reader and the air connection
			// page for cable devices, nulling each page field afterwards.
			if (!m_CurrDeviceBarcoded)
			{
				TabCtrl.Tabs.Remove(getUltraTabByName(tpBarcodeSettings.Name));
				tpBarcodeSettings = null;
			}

			if (!m_bCurrDeviceWireless)
			{
				TabCtrl.Tabs.Remove(getUltraTabByName(tpAirConnection.Name));
				tpAirConnection = null;
			}
		}

		/// <summary>
		/// Four exclusive branches checked in this order: older wireless, SpeechMike3, Premium
		/// (Premium2 and Premium Air included), then every other device. The SpeechMike3 and last
		/// branches shrink gbTrackball by the height of the volume check box they hide, so no gap
		/// is left.
		/// </summary>
		void SetControlsVisibility()
		{
			toolTipManager.SetUltraToolTip(picScrollWithFKeysInfo, new UltraToolTipInfo
			{
				ToolTipTextFormatted = DevConfWizResources.TOOLTIP_SPEECHMIKE_PREMIUM_SCROLL_WITH_FKEYS_FORMATTED
			});

			SetControlsVisibilityInMouseAndDevicePage();

			if (IsSpeechMikeAirDevice)
			{
				gbScrollWheel.Visible = false;

				gbDynamicCursor.Visible = true;

				gbScrollWithFKeys.Visible = false;

				// Drag lock is offered to the older wireless family; the Premium branch leaves
				// gbDragLock's visibility as it already is.
				gbDragLock.Visible = true;
			}
			else if (IsSpeechMike3Device)
			{
				// SpeechMike3 keeps the scroll wheel box visible but disabled.
				gbScrollWheel.Enabled = false;
				gbDynamicCursor.Visible = false;

				gbScrollWithFKeys.Visible = false;

				gbDragLock.Visible = true;

				gbTrackball.Height -= chEnableTrackballVolume.Height;
				chEnableTrackballVolume.Visible = false;
			}
			else if (IsSpeechMikePremiumDevice) // Air or non-air
			{
				// Premium devices replace the scroll wheel box with the F-key scrolling box.
				gbScrollWheel.Visible = false;
				gbDynamicCursor.Visible = false;

				gbScrollWithFKeys.Visible = true;
			}
			else
			{
				gbScrollWheel.Visible = true;
				gbDynamicCursor.Visible = false;

				gbScrollWithFKeys.Visible = false;

				gbDragLock.Visible = false;

				gbTrackball.Height -= chEnableTrackballVolume.Height;
				chEnableTrackballVolume.Visible = false;
			}

			// Turn off mouse tab completely and disable OK-Button if wizard is started as remote desktop client
			if (Core.ObjectFactory.GetInstance<WinApiFunctionality>().
				IsRunningInTerminalServices)
			{
				// In a remote desktop session mouse buttons are neither read nor written, so their
				// boxes are disabled, along with the barcode configure button.
				gbMouse.Enabled = false;
				gbBottomButton.Enabled = false;

				btnConfigure.Enabled = false;

				// Motion control is also skipped in remote sessions, so its box is disabled there.
				if (IsSpeechMikePremiumDevice) // Air or non-air
					gbMotionControl.Enabled = false;
			}
		}

		/// <summary>
		/// For Premium devices the motion control box is shown; for the rest it is hidden and the
		/// boxes below move up.
		/// </summary>
		void SetControlsVisibilityInMouseAndDevicePage()
		{
			if (IsSpeechMikePremiumDevice)
			{
				gbMotionControl.Visible = true;
			}
			else
			{
				// Order matters: drag lock takes the bottom button's old place first, then the
				// bottom button takes the motion control's place; swapping the two lines would
				// lose the bottom button's original location.
				gbDragLock.Location = gbBottomButton.Location;
				gbBottomButton.Location = gbMotionControl.Location;
				gbMotionControl.Visible = false;
			}
		}

		/// <summary>
		/// Mirrors the conditions in UploadDeviceSettings: mouse buttons skipped in remote
		/// sessions, wireless settings only for wireless devices, drag lock only for SpeechMike3
		/// and Premium. Returns Error at the first failing read.
		/// </summary>
		enDevConfWizResult GetDeviceSettings()
		{
			if (GetDeviceConfigurationSettings() != enDevConfWizResult.Success)
			{
				return enDevConfWizResult.Error;
			}

			// We don't want to get mouse buttons for remote desktop connections
			// because this will falsify the settings.
			// Additionally get the settings only if the specific control exists, because
			// the MouseTab is only available under specific circumstances.
			if (! Core.ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices)
			{
				if (GetMouseButtonSettings() != enDevConfWizResult.Success)
				{
					return enDevConfWizResult.Error;
				}

				if (GetBottomButtonSettings() != enDevConfWizResult.Success)
				{
					return enDevConfWizResult.Error;
				}
			}

			if (m_bCurrDeviceWireless)
			{
				if (GetWirelessSettings() != enDevConfWizResult.Success)
				{
					return enDevConfWizResult.Error;
				}
			}

			if (IsSpeechMike3Device || IsSpeechMikePremiumDevice) // Air or non-air
			{
				if (GetSpeechMike3Settings() != enDevConfWizResult.Success)
				{
					return enDevConfWizResult.Error;
				}
			}

			return enDevConfWizResult.Success;
		}

		enDevConfWizResult GetDeviceConfigurationSettings()
		{
			try
			{
				// A null configuration makes the whole read fail with Error.
				SpeechMikeDeviceConfiguration devConf = SpeechMikeManager.I.GetDeviceConfiguration(m_iDeviceID);

				if (devConf == null) return enDevConfWizResult.Error;

				if (IsSpeechMikePremiumDevice) // Air or non-air
				{
					#region Premium
					// Motion control
					if (!Core.ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices)
					{
						#region NonTerminalServices
						// An unrecognised motion control value falls to the default case and
						// selects Nothing.
						switch (devConf.MotionControl)
						{
							case SpeechMikeMotionControl.Nothing:
							default:
								{
									rbMotionControlNothing.Checked = true;
									break;
								}
							case SpeechMikeMotionControl.ReduceMicSensitivity:
								{
									rbMotionControlReduceMicSensitivity.Checked = true;
									break;
								}
							case SpeechMikeMotionControl.MuteMic:
								{
									rbMotionControlMuteMic.Checked = true;
									break;
								}
						}
						#endregion
					}

					// For Premium devices ScrollWheel drives the F-key scrolling check box instead
					// of the scroll wheel one.
					chScrollWithFKeys.Checked = devConf.ScrollWheel;
					#endregion
				}
				else
				{
					// Non-Premium devices show ScrollWheel on the scroll wheel check box.
					chEnableScrollWheel.Checked = chEnableTrackballVolume.Checked = devConf.ScrollWheel;
				}

				// Runs after the previous line, so chEnableTrackballVolume ends up holding
				// ScrollWheelVolume, which UploadDeviceConfigurationSettings writes back from it
				// for wireless, SpeechMike3 and Premium devices.
				chEnableScrollWheelVolume.Checked = chEnableTrackballVolume.Checked = devConf.ScrollWheelVolume;
				chButtonClickSuppression.Checked = devConf.SwitchClicks;
				chEnableTrackball.Checked = devConf.Trackball;
				// TrackballSpeed becomes the track bar position, whose designer range is 0 to 3.
				tbTrackballSpeed.Value = (int)devConf.TrackballSpeed;

				// Any mode other than Keyboard selects the event trigger radio button.
				if (devConf.BarcodeMode == SpeechMikeBarcodeMode.Keyboard)
					rbKeyboardMode.Checked = true;
				else
					rbEventTriggerMode.Checked = true;
			}
			catch
			{
				throw;
			}
			return enDevConfWizResult.Success;
		}

		/// <summary>
		/// Sets a handedness radio only when the two buttons hold the standard pair (right-handed)
		/// or the swapped pair (left-handed); any other mapping leaves both radios as they were.
		/// </summary>
		enDevConfWizResult GetMouseButtonSettings()
		{
			try
			{
				SpeechMikeConfigurationEvent eventLeft = SpeechMikeManager.I.GetButtonEvent(m_iDeviceID, SpeechMikeButton.ButtonMouseLeft);
				SpeechMikeConfigurationEvent eventRight = SpeechMikeManager.I.GetButtonEvent(m_iDeviceID, SpeechMikeButton.ButtonMouseRight);

				if ((eventLeft == SpeechMikeConfigurationEvent.MouseLeft && eventRight == SpeechMikeConfigurationEvent.MouseRight)
					|| (eventLeft == SpeechMikeConfigurationEvent.MouseRight && eventRight == SpeechMikeConfigurationEvent.MouseLeft))
				{
					if (eventLeft == SpeechMikeConfigurationEvent.MouseLeft)
						rbRightHanded.Checked = true;
					else
						rbLeftHanded.Checked = true;
				}
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}

		enDevConfWizResult GetBottomButtonSettings()
		{
			try
			{
				// Wireless devices (Premium Air included) and SpeechMike3 use ButtonPointer as the
				// bottom button, all others ButtonMouse; UploadBottomButtonSettings must choose
				// the same way.
				SpeechMikeButton bottomButton = ((m_bCurrDeviceWireless || IsSpeechMike3Device)
					? SpeechMikeButton.ButtonPointer : SpeechMikeButton.ButtonMouse);

				SpeechMikeConfigurationEvent bottomButtonEvent = SpeechMikeManager.I.GetButtonEvent(m_iDeviceID, bottomButton);

				// Only mouse left or right events select a radio; other assignments leave both
				// unchanged.
				if (bottomButtonEvent == SpeechMikeConfigurationEvent.MouseLeft
					|| bottomButtonEvent == SpeechMikeConfigurationEvent.MouseRight)
				{
					if (bottomButtonEvent == SpeechMikeConfigurationEvent.MouseLeft)
						rbLeftMouseButton.Checked = true;
					else
						rbRightMouseButton.Checked = true;
				}
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}

		enDevConfWizResult GetWirelessSettings()
		{
			try
			{
				SpeechMikeDeviceConfiguration devConf = SpeechMikeManager.I.GetDeviceConfiguration(m_iDeviceID);
				chEnableDynamicCursor.Checked = devConf.DynamicTrackball;
				// Any positive PickAndDrop value counts as drag lock enabled.
				chEnableDragLock.Checked = 0 < devConf.PickAndDrop;
				chEnableHapticalWarning.Checked = devConf.Haptical;
				chEnableAcousticalWarning.Checked = devConf.AcousticalWarning;

				// A device time with no matching combo item raises ArgumentOutOfRangeException;
				// the default is selected instead and its index becomes the baseline.
				try
				{
					SetDomainComboDiscreetValue(cmbSleepModeMinutes, devConf.SleepModeTime, ref m_originalSleepModeComboIndex);
				}
				catch (ArgumentOutOfRangeException)
				{
					SetDomainComboDiscreetValue(cmbSleepModeMinutes, DEFAULT_SLEEP_MODE_PERIOD, ref m_originalSleepModeComboIndex);
				}

				try
				{
					SetDomainComboDiscreetValue(cmbPowerOffMinutes, devConf.SwitchOffTime, ref m_originalPowerOffModeComboIndex);
				}
				catch (ArgumentOutOfRangeException)
				{
					SetDomainComboDiscreetValue(cmbPowerOffMinutes, DEFAULT_POWER_OFF_PERIOD, ref m_originalPowerOffModeComboIndex);
				}
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}

		/// <summary>
		/// Reads only the drag-lock state; for Premium Air it repeats what GetWirelessSettings
		/// already set.
		/// </summary>
		enDevConfWizResult GetSpeechMike3Settings()
		{
			try
			{
				SpeechMikeDeviceConfiguration devConf = SpeechMikeManager.I.GetDeviceConfiguration(m_iDeviceID);
				chEnableDragLock.Checked = 0 < devConf.PickAndDrop;
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}

		/// <summary>
		/// Uploads the general device configuration settings to the connected device
		/// </summary>
		enDevConfWizResult UploadDeviceConfigurationSettings()
		{
			try
			{
				SpeechMikeDeviceConfiguration devConf = SpeechMikeManager.I.GetDeviceConfiguration(m_iDeviceID);

				if (devConf == null) return enDevConfWizResult.Error;

				// Premium devices take ScrollWheel from the F-key check box, matching how
				// GetDeviceConfigurationSettings displayed it.
				devConf.ScrollWheel = (IsSpeechMikePremiumDevice)
					? chScrollWithFKeys.Checked
					: chEnableScrollWheel.Checked;

				// The trackball volume check box holds the value for these families, as loaded by
				// GetDeviceConfigurationSettings.
				devConf.ScrollWheelVolume = (m_bCurrDeviceWireless || IsSpeechMike3Device || IsSpeechMikePremiumDevice)
					? chEnableTrackballVolume.Checked
					: chEnableScrollWheelVolume.Checked;

				devConf.SwitchClicks = chButtonClickSuppression.Checked;
				devConf.Trackball = chEnableTrackball.Checked;
				devConf.TrackballSpeed = (SpeechMikeTrackballSpeed)tbTrackballSpeed.Value;
				// Anything but keyboard mode is written as EventTrigger, also when the barcode
				// page has been removed.
				devConf.BarcodeMode = ((rbKeyboardMode.Checked == true) ? SpeechMikeBarcodeMode.Keyboard : SpeechMikeBarcodeMode.EventTrigger);

				// Written only under the same condition it was read; otherwise MotionControl stays
				// as fetched.
				if (IsSpeechMikePremiumDevice
					&& (! Core.ObjectFactory.GetInstance<WinApiFunctionality>().IsRunningInTerminalServices)
				)
				{
					if (rbMotionControlMuteMic.Checked)
						devConf.MotionControl = SpeechMikeMotionControl.MuteMic;
					else if (rbMotionControlReduceMicSensitivity.Checked)
						devConf.MotionControl = SpeechMikeMotionControl.ReduceMicSensitivity;
					else
						devConf.MotionControl = SpeechMikeMotionControl.Nothing;
				}

				// Every property set above goes to the device in this single upload call.
				devConf.UploadConfiguration();
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}

		/// <summary>
		/// Uploads left and right mouse button settings to the connected device
		/// </summary>
		enDevConfWizResult UploadMouseButtonSettings()
		{
			try
			{
				// With neither radio checked no button event is written.
				if (rbRightHanded.Checked)
				{
					SpeechMikeManager.I.SetButtonEvent(m_iDeviceID, SpeechMikeButton.ButtonMouseLeft, SpeechMikeConfigurationEvent.MouseLeft);
					SpeechMikeManager.I.SetButtonEvent(m_iDeviceID, SpeechMikeButton.ButtonMouseRight, SpeechMikeConfigurationEvent.MouseRight);
				}
				else if (rbLeftHanded.Checked)
				{
					// Left-handed swaps the two events.
					SpeechMikeManager.I.SetButtonEvent(m_iDeviceID, SpeechMikeButton.ButtonMouseLeft, SpeechMikeConfigurationEvent.MouseRight);
					SpeechMikeManager.I.SetButtonEvent(m_iDeviceID, SpeechMikeButton.ButtonMouseRight, SpeechMikeConfigurationEvent.MouseLeft);
				}
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}

		/// <summary>
		/// Uploads the bottom mouse button settings to the connected device
		/// </summary>
		enDevConfWizResult UploadBottomButtonSettings()
		{
			try
			{
				// Must match the button choice in GetBottomButtonSettings.
				SpeechMikeButton bottomButton = ((m_bCurrDeviceWireless || IsSpeechMike3Device) ? SpeechMikeButton.ButtonPointer : SpeechMikeButton.ButtonMouse);
				if (rbLeftMouseButton.Checked)
				{
					SpeechMikeManager.I.SetButtonEvent(m_iDeviceID, bottomButton, SpeechMikeConfigurationEvent.MouseLeft);
				}
				else if (rbRightMouseButton.Checked)
				{
					SpeechMikeManager.I.SetButtonEvent(m_iDeviceID, bottomButton, SpeechMikeConfigurationEvent.MouseRight);
				}
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}
		/// <summary>
		/// Uploads settings specific to the wireless SpeechMike to the connected device
		/// </summary>
		enDevConfWizResult UploadWirelessSettings()
		{
			try
			{
				SpeechMikeDeviceConfiguration devConf = SpeechMikeManager.I.GetDeviceConfiguration(m_iDeviceID);

				if (devConf == null) return enDevConfWizResult.Error;

				devConf.DynamicTrackball = chEnableDynamicCursor.Checked;
				// Drag lock is written as 50 when checked and 0 otherwise; reading treats any
				// positive value as checked.
				devConf.PickAndDrop = (chEnableDragLock.Checked) ? 50 : 0;
				devConf.Haptical = chEnableHapticalWarning.Checked;
				devConf.AcousticalWarning = chEnableAcousticalWarning.Checked;
				// If the index still equals the one recorded by SetDomainComboDiscreetValue, the
				// combo's DiscreetValue is written, otherwise the selected item's Value. Example:
				// the device reports 240, that item is selected and its index recorded; untouched,
				// DiscreetValue is sent back.
				if (cmbSleepModeMinutes.SelectedIndex != this.m_originalSleepModeComboIndex)
				{
					DomainComboItemBase item = cmbSleepModeMinutes.SelectedItem as DomainComboItemBase;
					devConf.SleepModeTime = (int)item.Value;
				}
				else
					devConf.SleepModeTime = (int)cmbSleepModeMinutes.DiscreetValue;

				// Same change test as the sleep time, against the power-off baseline.
				if (cmbPowerOffMinutes.SelectedIndex != m_originalPowerOffModeComboIndex)
				{
					DomainComboItemBase item = cmbPowerOffMinutes.SelectedItem as DomainComboItemBase;
					devConf.SwitchOffTime = (int)item.Value;
				}
				else
					devConf.SwitchOffTime = (int)cmbPowerOffMinutes.DiscreetValue;

				devConf.UploadConfiguration();
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}

		/// <summary>
		/// Writes only PickAndDrop with the same 50 or 0 encoding.
		/// </summary>
		enDevConfWizResult UploadSpeechMike3Settings()
		{
			try
			{
				SpeechMikeDeviceConfiguration devConf = SpeechMikeManager.I.GetDeviceConfiguration(m_iDeviceID);
				if (devConf == null) return enDevConfWizResult.Error;

				devConf.PickAndDrop = (chEnableDragLock.Checked) ? 50 : 0;

				devConf.UploadConfiguration();
			}
			catch
			{
				throw;
			}

			return enDevConfWizResult.Success;
		}

		/// <summary>
		/// Hashtable.Add throws on a duplicate key, so each LFH number may be added only once.
		/// </summary>
		void InitDeviceNames()
		{
			// SpeechMike Classic
			m_htSpeechMikeDevices.Add(5260, "SpeechMike Classic Zentevik");
			m_htSpeechMikeDevices.Add(5262, "SpeechMike Classic International");
			// SpeechMike Classic Plus
			m_htSpeechMikeDevices.Add(5270, "SpeechMike Classic Plus Zentevik");
			m_htSpeechMikeDevices.Add(5272, "SpeechMike Classic Plus International");
			// SpeechMike Pro
			m_htSpeechMikeDevices.Add(5274, "SpeechMike Pro");
			// SpeechMike Pro Plus
			m_htSpeechMikeDevices.Add(5276, "SpeechMike Pro Plus");
			// SpeechMike Classic with Barcode Reader (BC = Barcode)
			m_htSpeechMikeDevices[5280] = m_htSpeechMikeDevices[5270] + " BC";
			// These barcode names are built from entries added above, so they must follow them;
			// the indexer overwrites rather than throws.
			m_htSpeechMikeDevices[5282] = m_htSpeechMikeDevices[5272] + " BC";
			m_htSpeechMikeDevices[5284] = m_htSpeechMikeDevices[5274] + " BC";
			// SpeechMike Air Pro
			m_htSpeechMikeDevices.Add(3000, "SpeechMike Air Pro 3000");
			// SpeechMike Air Classic
			m_htSpeechMikeDevices.Add(3010, "SpeechMike Air Classic 3010");
			m_htSpeechMikeDevices.Add(3020, "SpeechMike Air Classic 3020");

			// SpeechMike3 Pro
			m_htSpeechMikeDevices.Add(3200, "SpeechMike3 Pro 3200");
			// SpeechMike3 Classic
			m_htSpeechMikeDevices.Add(3210, "SpeechMike3 Classic 3210");
			m_htSpeechMikeDevices.Add(3220, "SpeechMike3 Classic 3220");
			// SpeechMike3 with Barcode Reader (BC = Barcode)
			m_htSpeechMikeDevices.Add(3300, "SpeechMike3 Barcode 3300");
			m_htSpeechMikeDevices.Add(3310, "SpeechMike3 Barcode 3310");
			/// SpeechMike Premium
			m_htSpeechMikeDevices.Add(3500, "SpeechMike Premium 3500");
			m_htSpeechMikeDevices.Add(3510, "SpeechMike Premium 3510");
			m_htSpeechMikeDevices.Add(3520, "SpeechMike Premium 3520");
			// SpeechMike Premium with Barcode Reader (BC = Barcode)
			m_htSpeechMikeDevices.Add(3600, "SpeechMike Premium Barcode 3600");
			m_htSpeechMikeDevices.Add(3610, "SpeechMike Premium Barcode 3610");

		    //SpeechMike Premium Touch
            m_htSpeechMikeDevices.Add(3700, "SpeechMike Premium Touch 3700");
            m_htSpeechMikeDevices.Add(3710, "SpeechMike Premium Touch 3710");
            m_htSpeechMikeDevices.Add(3720, "SpeechMike Premium Touch 3720");
            // SpeechMike Premium Touch with Barcode Reader (BC = Barcode)
            m_htSpeechMikeDevices.Add(3800, "SpeechMike Premium Touch Barcode 3800");
            m_htSpeechMikeDevices.Add(3810, "SpeechMike Premium Touch Barcode 3810");
            m_htSpeechMikeDevices.Add(3820, "SpeechMike Premium Touch Barcode 3820");

		    //SpeechMike Premium Air
            m_htSpeechMikeDevices.Add(4000, "SpeechMike Premium Air 4000");
            m_htSpeechMikeDevices.Add(4010, "SpeechMike Premium Air 4010");
            m_htSpeechMikeDevices.Add(4020, "SpeechMike Premium Air 4020");
        }

		/// <summary>
		/// Membership here sets m_CurrDeviceBarcoded and so decides whether the barcode page is
		/// kept.
		/// </summary>
		void InitBarcodeDeviceLFHs()
		{
			// SpeechMike Classic with Barcode Reader (BC = Barcode)
			m_arrBarcodeDeviceLFHs.Add(5280);
			m_arrBarcodeDeviceLFHs.Add(5282);
			m_arrBarcodeDeviceLFHs.Add(5284);

			// SpeechMike3 with Barcode Reader (BC = Barcode)
			m_arrBarcodeDeviceLFHs.Add(3300);
			m_arrBarcodeDeviceLFHs.Add(3310);

			// SpeechMike Premium with Barcode Reader (BC = Barcode)
			m_arrBarcodeDeviceLFHs.Add(3600);
			m_arrBarcodeDeviceLFHs.Add(3610);

            // SpeechMike Premium Touch with Barcode Reader (BC = Barcode)
            m_arrBarcodeDeviceLFHs.Add(3800);
            m_arrBarcodeDeviceLFHs.Add(3810);
            m_arrBarcodeDeviceLFHs.Add(3820);
		}

		/// <summary>
		/// Premium Air numbers are kept separately and joined into m_bCurrDeviceWireless in
		/// GetDeviceInfo.
		/// </summary>
		void InitWirelessDeviceLFHs()
		{
			// SpeechMike Air Pro
			m_arrWirelessDeviceLFHs.Add(3000);
			// SpeechMike Air Classic
			m_arrWirelessDeviceLFHs.Add(3010);
			m_arrWirelessDeviceLFHs.Add(3020);
		}

		/// <summary>
		/// The barcode models are included, so they also take the SpeechMike3 branches.
		/// </summary>
		void InitSpeechMike3DeviceLFHs()
		{
			// SpeechMike3
			m_arrSpeechMike3DeviceLFHs.Add(3200);
			m_arrSpeechMike3DeviceLFHs.Add(3210);
			m_arrSpeechMike3DeviceLFHs.Add(3220);
			// SpeechMike3 with Barcode Reader (BC = Barcode)
			m_arrSpeechMike3DeviceLFHs.Add(3300);
			m_arrSpeechMike3DeviceLFHs.Add(3310);
		}

		/// <summary>
		/// Premium and Premium barcode numbers; the Premium2 and Premium Air lists are added to the
		/// Premium test separately.
		/// </summary>
		void InitSpeechMikePremiumDeviceLFHs()
		{
			// SpeechMike Premium
			m_arrSpeechMikePremiumDeviceLFHs.Add(3500);
			m_arrSpeechMikePremiumDeviceLFHs.Add(3510);
			m_arrSpeechMikePremiumDeviceLFHs.Add(3520);
			// SpeechMike Premium with Barcode Reader (BC = Barcode)
			m_arrSpeechMikePremiumDeviceLFHs.Add(3600);
			m_arrSpeechMikePremiumDeviceLFHs.Add(3610);
		}

	    /// <summary>
	    /// IsSpeechMikePremiumDevice treats these numbers as Premium.
	    /// </summary>
	    void InitSpeechMikePremium2DeviceLFHs()
	    {
            // SpeechMike Premium Touch
			m_arrSpeechMikePremium2DeviceLFHs.Add(3700);
			m_arrSpeechMikePremium2DeviceLFHs.Add(3710);
			m_arrSpeechMikePremium2DeviceLFHs.Add(3720);
            // SpeechMike Premium Touch with Barcode Reader (BC = Barcode)
            m_arrSpeechMikePremium2DeviceLFHs.Add(3800);
            m_arrSpeechMikePremium2DeviceLFHs.Add(3810);
            m_arrSpeechMikePremium2DeviceLFHs.Add(3820);
	    }

	    /// <summary>
	    /// These numbers count as both wireless and Premium.
	    /// </summary>
	    void InitSpeechMikePremiumAirDeviceLFHs()
	    {
            // SpeechMike Premium Air
            m_arrSpeechMikePremiumAirDeviceLFHs.Add(4000);
            m_arrSpeechMikePremiumAirDeviceLFHs.Add(4010);
            m_arrSpeechMikePremiumAirDeviceLFHs.Add(4020);
	    }

	    /// <summary>
	    /// The same table test GetDeviceInfo uses to accept a device.
	    /// </summary>
	    internal bool IsSpeechMikeDevice(int lfhNumber)
		{
			return m_htSpeechMikeDevices.ContainsKey(lfhNumber);
		}

		internal string GetSpeechMikeDeviceName(int lfhNumber)
		{
			// Unknown numbers give an empty string rather than null.
			return (m_htSpeechMikeDevices[lfhNumber] as string ?? String.Empty);
		}

		#endregion Private methods

		#region Event handlers
		/// =====================================================================
		/// Event handlers
		/// =====================================================================

		private void btnConfigure_Click(object sender, EventArgs e)
		{
			// The tool is looked for in the application's startup folder; it is started only if
			// the file exists, otherwise the message shows the expected path.
			String barcodeConfigPath = Application.StartupPath + @"\BarcodeConfig.exe";
			if (new FileInfo(barcodeConfigPath).Exists)
			{
				Process.Start(barcodeConfigPath);
			}
			else
			{
				MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_BARCODE_CONFIG_NOT_FOUND +
				 "\n" +
				 DevConfWizResources.ERR_BARCODE_CONFIG_NOT_FOUND_EXPECTED_PATH +
				 ":\n" +
				 barcodeConfigPath,
				 DevConfWizResources.ERR_MESSAGE_TITLE_BARCODE_CONFIG_NOT_FOUND,
				 MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion Event handlers

		#region IDisposable members
		/// =====================================================================
		/// IDisposable members
		/// =====================================================================

		protected override void Dispose(bool disposing)
		{
			// The helper and designer components are disposed only on explicit disposal, before
			// the base class.
			if (disposing)
			{
				if (_controlAccessHelper != null)
				{
					_controlAccessHelper.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}

			/// Call last so the fields are released.
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeechMikeWizard));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.tpWelcome = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lbWelcomeTitle = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.lbWelcome = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.tpScrollwheelTrackball = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.gbTrackball = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.chEnableTrackballVolume = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.chEnableTrackball = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.gbScrollWheel = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.chEnableScrollWheelVolume = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.chEnableScrollWheel = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.gbDynamicCursor = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.chEnableDynamicCursor = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.gbTrackballSpeed = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.panTrackballSpeed = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraPanelAsFrame();
			this.tbTrackballSpeed = new System.Windows.Forms.TrackBar();
			this.lbFast = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.lbSlow = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.gbButtonClickSuppression = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.chButtonClickSuppression = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.gbScrollWithFKeys = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.chScrollWithFKeys = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.picScrollWithFKeysInfo = new System.Windows.Forms.PictureBox();
			this.tpMouseDevice = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.gbMotionControl = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.rbMotionControlMuteMic = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.lblMotionControlExplanation = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.rbMotionControlReduceMicSensitivity = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.rbMotionControlNothing = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.gbDragLock = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.chEnableDragLock = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.gbBottomButton = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.rbRightMouseButton = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.rbLeftMouseButton = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.gbMouse = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.rbLeftHanded = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.rbRightHanded = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.tpBarcodeSettings = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.btnConfigure = new Infragistics.Win.Misc.UltraButton();
			this.lbConfigureDescription = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.gbScanMode = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.rbEventTriggerMode = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.rbKeyboardMode = new GALNENIA.SpeechExec.UICommon.Controls.ExecRadioButtonCommonStyle();
			this.lbBarcodePageDescription3 = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.lbBarcodePageDescription2 = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.lbBarcodePageDescription1 = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.tpAirConnection = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.gbWarnings = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.gbInactivityTimers = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGroupBoxCommonStyle();
			this.cmbSleepModeMinutes = new GALNENIA.SpeechExec.UICommon.Controls.DomainCombo.DomainCombo();
			this.cmbPowerOffMinutes = new GALNENIA.SpeechExec.UICommon.Controls.DomainCombo.DomainCombo();
			this.lbPowerOffAfter = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.lbSleepModeAfter = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.chEnableAcousticalWarning = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.chEnableHapticalWarning = new GALNENIA.SpeechExec.UICommon.Controls.ExecCheckBoxCommonStyle();
			this.tpComplete = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lbComplete = new GALNENIA.SpeechExec.UICommon.Controls.ExecUltraLabelCommonStyle();
			this.gbFrame = new Infragistics.Win.Misc.UltraGroupBox();
			this.tcWizardPages = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.toolTipManager = new GALNENIA.SpeechExec.UICommon.Controls.ExecToolTipManager(this.components);
			this.panAll.SuspendLayout();
			this.tpWelcome.SuspendLayout();
			this.tpScrollwheelTrackball.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbTrackball)).BeginInit();
			this.gbTrackball.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbScrollWheel)).BeginInit();
			this.gbScrollWheel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbDynamicCursor)).BeginInit();
			this.gbDynamicCursor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbTrackballSpeed)).BeginInit();
			this.gbTrackballSpeed.SuspendLayout();
			this.panTrackballSpeed.ClientArea.SuspendLayout();
			this.panTrackballSpeed.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbTrackballSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbButtonClickSuppression)).BeginInit();
			this.gbButtonClickSuppression.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbScrollWithFKeys)).BeginInit();
			this.gbScrollWithFKeys.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picScrollWithFKeysInfo)).BeginInit();
			this.tpMouseDevice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbMotionControl)).BeginInit();
			this.gbMotionControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbDragLock)).BeginInit();
			this.gbDragLock.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbBottomButton)).BeginInit();
			this.gbBottomButton.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbMouse)).BeginInit();
			this.gbMouse.SuspendLayout();
			this.tpBarcodeSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbScanMode)).BeginInit();
			this.gbScanMode.SuspendLayout();
			this.tpAirConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbInactivityTimers)).BeginInit();
			this.gbInactivityTimers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbWarnings)).BeginInit();
			this.gbWarnings.SuspendLayout();
			this.tpComplete.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbFrame)).BeginInit();
			this.gbFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tcWizardPages)).BeginInit();
			this.tcWizardPages.SuspendLayout();
			this.SuspendLayout();
			// 
			// panAll
			// 
			resources.ApplyResources(this.panAll, "panAll");
			// 
			// tpWelcome
			// 
			this.tpWelcome.Controls.Add(this.lbWelcomeTitle);
			this.tpWelcome.Controls.Add(this.lbWelcome);
			resources.ApplyResources(this.tpWelcome, "tpWelcome");
			this.tpWelcome.Name = "tpWelcome";
			// 
			// lbWelcomeTitle
			// 
			resources.ApplyResources(this.lbWelcomeTitle, "lbWelcomeTitle");
			this.lbWelcomeTitle.Name = "lbWelcomeTitle";
			this.lbWelcomeTitle.StyleLibraryName = "NEWSTYLESET";
			this.lbWelcomeTitle.StyleSetName = "ULTRALABEL";
			// 
			// lbWelcome
			// 
			resources.ApplyResources(this.lbWelcome, "lbWelcome");
			this.lbWelcome.Name = "lbWelcome";
			this.lbWelcome.StyleLibraryName = "NEWSTYLESET";
			this.lbWelcome.StyleSetName = "ULTRALABEL";
			// 
			// tpScrollwheelTrackball
			// 
			this.tpScrollwheelTrackball.Controls.Add(this.gbTrackball);
			this.tpScrollwheelTrackball.Controls.Add(this.gbScrollWheel);
			this.tpScrollwheelTrackball.Controls.Add(this.gbDynamicCursor);
			this.tpScrollwheelTrackball.Controls.Add(this.gbTrackballSpeed);
			this.tpScrollwheelTrackball.Controls.Add(this.gbButtonClickSuppression);
			this.tpScrollwheelTrackball.Controls.Add(this.gbScrollWithFKeys);
			resources.ApplyResources(this.tpScrollwheelTrackball, "tpScrollwheelTrackball");
			this.tpScrollwheelTrackball.Name = "tpScrollwheelTrackball";
			// 
			// gbTrackball
			// 
			this.gbTrackball.Controls.Add(this.chEnableTrackballVolume);
			this.gbTrackball.Controls.Add(this.chEnableTrackball);
			resources.ApplyResources(this.gbTrackball, "gbTrackball");
			this.gbTrackball.Name = "gbTrackball";
			this.gbTrackball.StyleLibraryName = "NEWSTYLESET";
			this.gbTrackball.StyleSetName = "ULTRAGRPBOX";
			// 
			// chEnableTrackballVolume
			// 
			this.chEnableTrackballVolume.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.chEnableTrackballVolume, "chEnableTrackballVolume");
			this.chEnableTrackballVolume.Name = "chEnableTrackballVolume";
			// 
			// chEnableTrackball
			// 
			this.chEnableTrackball.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.chEnableTrackball, "chEnableTrackball");
			this.chEnableTrackball.Name = "chEnableTrackball";
			// 
			// gbScrollWheel
			// 
			this.gbScrollWheel.Controls.Add(this.chEnableScrollWheelVolume);
			this.gbScrollWheel.Controls.Add(this.chEnableScrollWheel);
			resources.ApplyResources(this.gbScrollWheel, "gbScrollWheel");
			this.gbScrollWheel.Name = "gbScrollWheel";
			this.gbScrollWheel.StyleLibraryName = "NEWSTYLESET";
			this.gbScrollWheel.StyleSetName = "ULTRAGRPBOX";
			// 
			// chEnableScrollWheelVolume
			// 
			this.chEnableScrollWheelVolume.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.chEnableScrollWheelVolume, "chEnableScrollWheelVolume");
			this.chEnableScrollWheelVolume.Name = "chEnableScrollWheelVolume";
			// 
			// chEnableScrollWheel
			// 
			this.chEnableScrollWheel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.chEnableScrollWheel, "chEnableScrollWheel");
			this.chEnableScrollWheel.Name = "chEnableScrollWheel";
			// 
			// gbDynamicCursor
			// 
			this.gbDynamicCursor.Controls.Add(this.chEnableDynamicCursor);
			resources.ApplyResources(this.gbDynamicCursor, "gbDynamicCursor");
			this.gbDynamicCursor.Name = "gbDynamicCursor";
			this.gbDynamicCursor.StyleLibraryName = "NEWSTYLESET";
			this.gbDynamicCursor.StyleSetName = "ULTRAGRPBOX";
			// 
			// chEnableDynamicCursor
			// 
			this.chEnableDynamicCursor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.chEnableDynamicCursor, "chEnableDynamicCursor");
			this.chEnableDynamicCursor.Name = "chEnableDynamicCursor";
			// 
			// gbTrackballSpeed
			// 
			this.gbTrackballSpeed.Controls.Add(this.panTrackballSpeed);
			this.gbTrackballSpeed.Controls.Add(this.lbFast);
			this.gbTrackballSpeed.Controls.Add(this.lbSlow);
			resources.ApplyResources(this.gbTrackballSpeed, "gbTrackballSpeed");
			this.gbTrackballSpeed.Name = "gbTrackballSpeed";
			this.gbTrackballSpeed.StyleLibraryName = "NEWSTYLESET";
			this.gbTrackballSpeed.StyleSetName = "ULTRAGRPBOX";
			// 
			// panTrackballSpeed
			// 
			this.panTrackballSpeed.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			// 
			// panTrackballSpeed.ClientArea
			// 
			this.panTrackballSpeed.ClientArea.Controls.Add(this.tbTrackballSpeed);
			resources.ApplyResources(this.panTrackballSpeed, "panTrackballSpeed");
			this.panTrackballSpeed.Name = "panTrackballSpeed";
			this.panTrackballSpeed.StyleLibraryName = "NEWSTYLESET";
			this.panTrackballSpeed.StyleSetName = "ULTRAPANEL_FRAME";
			// 
			// tbTrackballSpeed
			// 
			resources.ApplyResources(this.tbTrackballSpeed, "tbTrackballSpeed");
			this.tbTrackballSpeed.BackColor = System.Drawing.Color.White;
			this.tbTrackballSpeed.LargeChange = 1;
			this.tbTrackballSpeed.Maximum = 3;
			this.tbTrackballSpeed.Name = "tbTrackballSpeed";
			// 
			// lbFast
			// 
			resources.ApplyResources(this.lbFast, "lbFast");
			this.lbFast.Name = "lbFast";
			this.lbFast.StyleLibraryName = "NEWSTYLESET";
			this.lbFast.StyleSetName = "ULTRALABEL";
			// 
			// lbSlow
			// 
			resources.ApplyResources(appearance1, "appearance1");
			resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
			appearance1.ForceApplyResources = "FontData|";
			this.lbSlow.Appearance = appearance1;
			resources.ApplyResources(this.lbSlow, "lbSlow");
			this.lbSlow.Name = "lbSlow";
			this.lbSlow.StyleLibraryName = "NEWSTYLESET";
			this.lbSlow.StyleSetName = "ULTRALABEL";
			// 
			// gbButtonClickSuppression
			// 
			this.gbButtonClickSuppression.Controls.Add(this.chButtonClickSuppression);
			resources.ApplyResources(this.gbButtonClickSuppression, "gbButtonClickSuppression");
			this.gbButtonClickSuppression.Name = "gbButtonClickSuppression";
			this.gbButtonClickSuppression.StyleLibraryName = "NEWSTYLESET";
			this.gbButtonClickSuppression.StyleSetName = "ULTRAGRPBOX";
			// 
			// chButtonClickSuppression
			// 
			this.chButtonClickSuppression.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.chButtonClickSuppression, "chButtonClickSuppression");
			this.chButtonClickSuppression.Name = "chButtonClickSuppression";
			// 
			// gbScrollWithFKeys
			// 
			this.gbScrollWithFKeys.Controls.Add(this.chScrollWithFKeys);
			this.gbScrollWithFKeys.Controls.Add(this.picScrollWithFKeysInfo);
			resources.ApplyResources(this.gbScrollWithFKeys, "gbScrollWithFKeys");
			this.gbScrollWithFKeys.Name = "gbScrollWithFKeys";
			this.gbScrollWithFKeys.StyleLibraryName = "NEWSTYLESET";
			this.gbScrollWithFKeys.StyleSetName = "ULTRAGRPBOX";
			// 
			// chScrollWithFKeys
			// 
			this.chScrollWithFKeys.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.chScrollWithFKeys, "chScrollWithFKeys");
			this.chScrollWithFKeys.Name = "chScrollWithFKeys";
			// 
			// picScrollWithFKeysInfo
			// 
			resources.ApplyResources(this.picScrollWithFKeysInfo, "picScrollWithFKeysInfo");
			this.picScrollWithFKeysInfo.Name = "picScrollWithFKeysInfo";
			this.picScrollWithFKeysInfo.TabStop = false;
			// 
			// tpMouseDevice
			// 
			this.tpMouseDevice.Controls.Add(this.gbMotionControl);
			this.tpMouseDevice.Controls.Add(this.gbDragLock);
			this.tpMouseDevice.Controls.Add(this.gbBottomButton);
			this.tpMouseDevice.Controls.Add(this.gbMouse);
			resources.ApplyResources(this.tpMouseDevice, "tpMouseDevice");
			this.tpMouseDevice.Name = "tpMouseDevice";
			// 
			// gbMotionControl
			// 
			this.gbMotionControl.Controls.Add(this.rbMotionControlMuteMic);
			this.gbMotionControl.Controls.Add(this.lblMotionControlExplanation);
			this.gbMotionControl.Controls.Add(this.rbMotionControlReduceMicSensitivity);
			this.gbMotionControl.Controls.Add(this.rbMotionControlNothing);
			resources.ApplyResources(this.gbMotionControl, "gbMotionControl");
			this.gbMotionControl.Name = "gbMotionControl";
			this.gbMotionControl.StyleLibraryName = "NEWSTYLESET";
			this.gbMotionControl.StyleSetName = "ULTRAGRPBOX";
			// 
			// rbMotionControlMuteMic
			// 
			this.rbMotionControlMuteMic.BackColor = System.Drawing.Color.Transparent;
			this.rbMotionControlMuteMic.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbMotionControlMuteMic, "rbMotionControlMuteMic");
			this.rbMotionControlMuteMic.Name = "rbMotionControlMuteMic";
			this.rbMotionControlMuteMic.TabStop = true;
			this.rbMotionControlMuteMic.UseVisualStyleBackColor = false;
			// 
			// lblMotionControlExplanation
			// 
			resources.ApplyResources(this.lblMotionControlExplanation, "lblMotionControlExplanation");
			this.lblMotionControlExplanation.Name = "lblMotionControlExplanation";
			this.lblMotionControlExplanation.StyleLibraryName = "NEWSTYLESET";
			this.lblMotionControlExplanation.StyleSetName = "ULTRALABEL";
			// 
			// rbMotionControlReduceMicSensitivity
			// 
			this.rbMotionControlReduceMicSensitivity.BackColor = System.Drawing.Color.Transparent;
			this.rbMotionControlReduceMicSensitivity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbMotionControlReduceMicSensitivity, "rbMotionControlReduceMicSensitivity");
			this.rbMotionControlReduceMicSensitivity.Name = "rbMotionControlReduceMicSensitivity";
			this.rbMotionControlReduceMicSensitivity.TabStop = true;
			this.rbMotionControlReduceMicSensitivity.UseVisualStyleBackColor = false;
			// 
			// rbMotionControlNothing
			// 
			this.rbMotionControlNothing.BackColor = System.Drawing.Color.Transparent;
			this.rbMotionControlNothing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbMotionControlNothing, "rbMotionControlNothing");
			this.rbMotionControlNothing.Name = "rbMotionControlNothing";
			this.rbMotionControlNothing.TabStop = true;
			this.rbMotionControlNothing.UseVisualStyleBackColor = false;
			// 
			// gbDragLock
			// 
			this.gbDragLock.Controls.Add(this.chEnableDragLock);
			resources.ApplyResources(this.gbDragLock, "gbDragLock");
			this.gbDragLock.Name = "gbDragLock";
			this.gbDragLock.StyleLibraryName = "NEWSTYLESET";
			this.gbDragLock.StyleSetName = "ULTRAGRPBOX";
			// 
			// chEnableDragLock
			// 
			this.chEnableDragLock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.chEnableDragLock, "chEnableDragLock");
			this.chEnableDragLock.Name = "chEnableDragLock";
			// 
			// gbBottomButton
			// 
			this.gbBottomButton.Controls.Add(this.rbRightMouseButton);
			this.gbBottomButton.Controls.Add(this.rbLeftMouseButton);
			resources.ApplyResources(this.gbBottomButton, "gbBottomButton");
			this.gbBottomButton.Name = "gbBottomButton";
			this.gbBottomButton.StyleLibraryName = "NEWSTYLESET";
			this.gbBottomButton.StyleSetName = "ULTRAGRPBOX";
			// 
			// rbRightMouseButton
			// 
			this.rbRightMouseButton.BackColor = System.Drawing.Color.Transparent;
			this.rbRightMouseButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbRightMouseButton, "rbRightMouseButton");
			this.rbRightMouseButton.Name = "rbRightMouseButton";
			this.rbRightMouseButton.TabStop = true;
			this.rbRightMouseButton.UseVisualStyleBackColor = false;
			// 
			// rbLeftMouseButton
			// 
			this.rbLeftMouseButton.BackColor = System.Drawing.Color.Transparent;
			this.rbLeftMouseButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbLeftMouseButton, "rbLeftMouseButton");
			this.rbLeftMouseButton.Name = "rbLeftMouseButton";
			this.rbLeftMouseButton.TabStop = true;
			this.rbLeftMouseButton.UseVisualStyleBackColor = false;
			// 
			// gbMouse
			// 
			this.gbMouse.Controls.Add(this.rbLeftHanded);
			this.gbMouse.Controls.Add(this.rbRightHanded);
			resources.ApplyResources(this.gbMouse, "gbMouse");
			this.gbMouse.Name = "gbMouse";
			this.gbMouse.StyleLibraryName = "NEWSTYLESET";
			this.gbMouse.StyleSetName = "ULTRAGRPBOX";
			// 
			// rbLeftHanded
			// 
			this.rbLeftHanded.BackColor = System.Drawing.Color.Transparent;
			this.rbLeftHanded.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbLeftHanded, "rbLeftHanded");
			this.rbLeftHanded.Name = "rbLeftHanded";
			this.rbLeftHanded.TabStop = true;
			this.rbLeftHanded.UseVisualStyleBackColor = false;
			// 
			// rbRightHanded
			// 
			this.rbRightHanded.BackColor = System.Drawing.Color.Transparent;
			this.rbRightHanded.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbRightHanded, "rbRightHanded");
			this.rbRightHanded.Name = "rbRightHanded";
			this.rbRightHanded.TabStop = true;
			this.rbRightHanded.UseVisualStyleBackColor = false;
			// 
			// tpBarcodeSettings
			// 
			this.tpBarcodeSettings.Controls.Add(this.btnConfigure);
			this.tpBarcodeSettings.Controls.Add(this.lbConfigureDescription);
			this.tpBarcodeSettings.Controls.Add(this.gbScanMode);
			this.tpBarcodeSettings.Controls.Add(this.lbBarcodePageDescription3);
			this.tpBarcodeSettings.Controls.Add(this.lbBarcodePageDescription2);
			this.tpBarcodeSettings.Controls.Add(this.lbBarcodePageDescription1);
			resources.ApplyResources(this.tpBarcodeSettings, "tpBarcodeSettings");
			this.tpBarcodeSettings.Name = "tpBarcodeSettings";
			// 
			// btnConfigure
			// 
			resources.ApplyResources(this.btnConfigure, "btnConfigure");
			this.btnConfigure.Name = "btnConfigure";
			this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
			// 
			// lbConfigureDescription
			// 
			resources.ApplyResources(this.lbConfigureDescription, "lbConfigureDescription");
			this.lbConfigureDescription.Name = "lbConfigureDescription";
			this.lbConfigureDescription.StyleLibraryName = "NEWSTYLESET";
			this.lbConfigureDescription.StyleSetName = "ULTRALABEL";
			// 
			// gbScanMode
			// 
			this.gbScanMode.Controls.Add(this.rbEventTriggerMode);
			this.gbScanMode.Controls.Add(this.rbKeyboardMode);
			resources.ApplyResources(this.gbScanMode, "gbScanMode");
			this.gbScanMode.Name = "gbScanMode";
			this.gbScanMode.StyleLibraryName = "NEWSTYLESET";
			this.gbScanMode.StyleSetName = "ULTRAGRPBOX";
			// 
			// rbEventTriggerMode
			// 
			this.rbEventTriggerMode.BackColor = System.Drawing.Color.Transparent;
			this.rbEventTriggerMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbEventTriggerMode, "rbEventTriggerMode");
			this.rbEventTriggerMode.Name = "rbEventTriggerMode";
			this.rbEventTriggerMode.UseVisualStyleBackColor = false;
			// 
			// rbKeyboardMode
			// 
			this.rbKeyboardMode.BackColor = System.Drawing.Color.Transparent;
			this.rbKeyboardMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			resources.ApplyResources(this.rbKeyboardMode, "rbKeyboardMode");
			this.rbKeyboardMode.Name = "rbKeyboardMode";
			this.rbKeyboardMode.UseVisualStyleBackColor = false;
			// 
			// lbBarcodePageDescription3
			// 
			resources.ApplyResources(this.lbBarcodePageDescription3, "lbBarcodePageDescription3");
			this.lbBarcodePageDescription3.Name = "lbBarcodePageDescription3";
			this.lbBarcodePageDescription3.StyleLibraryName = "NEWSTYLESET";
			this.lbBarcodePageDescription3.StyleSetName = "ULTRALABEL";
			// 
			// lbBarcodePageDescription2
			// 
			resources.ApplyResources(this.lbBarcodePageDescription2, "lbBarcodePageDescription2");
			this.lbBarcodePageDescription2.Name = "lbBarcodePageDescription2";
			this.lbBarcodePageDescription2.StyleLibraryName = "NEWSTYLESET";
			this.lbBarcodePageDescription2.StyleSetName = "ULTRALABEL";
			// 
			// lbBarcodePageDescription1
			// 
			resources.ApplyResources(this.lbBarcodePageDescription1, "lbBarcodePageDescription1");
			this.lbBarcodePageDescription1.Name = "lbBarcodePageDescription1";
			this.lbBarcodePageDescription1.StyleLibraryName = "NEWSTYLESET";
			this.lbBarcodePageDescription1.StyleSetName = "ULTRALABEL";
			// 
			// tpAirConnection
			// 
			this.tpAirConnection.Controls.Add(this.gbInactivityTimers);
			this.tpAirConnection.Controls.Add(this.gbWarnings);
			resources.ApplyResources(this.tpAirConnection, "tpAirConnection");
			this.tpAirConnection.Name = "tpAirConnection";
			// 
			// gbWarnings
			// 
			this.gbWarnings.Controls.Add(this.chEnableAcousticalWarning);
			this.gbWarnings.Controls.Add(this.chEnableHapticalWarning);
			resources.ApplyResources(this.gbWarnings, "gbWarnings");
			this.gbWarnings.Name = "gbWarnings";
			this.gbWarnings.StyleLibraryName = "NEWSTYLESET";
			this.gbWarnings.StyleSetName = "ULTRAGRPBOX";
			// 
			// gbInactivityTimers
			// 
			this.gbInactivityTimers.Controls.Add(this.cmbSleepModeMinutes);
			this.gbInactivityTimers.Controls.Add(this.cmbPowerOffMinutes);
			this.gbInactivityTimers.Controls.Add(this.lbPowerOffAfter);
			this.gbInactivityTimers.Controls.Add(this.lbSleepModeAfter);
			resources.ApplyResources(this.gbInactivityTimers, "gbInactivityTimers");
			this.gbInactivityTimers.Name = "gbInactivityTimers";
			this.gbInactivityTimers.StyleLibraryName = "NEWSTYLESET";
			this.gbInactivityTimers.StyleSetName = "ULTRAGRPBOX";
			// 
			// cmbSleepModeMinutes
			// 
			this.cmbSleepModeMinutes.DiscreetValue = null;
			this.cmbSleepModeMinutes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSleepModeMinutes.FormattingEnabled = true;
			resources.ApplyResources(this.cmbSleepModeMinutes, "cmbSleepModeMinutes");
			this.cmbSleepModeMinutes.Name = "cmbSleepModeMinutes";
			// 
			// cmbPowerOffMinutes
			// 
			this.cmbPowerOffMinutes.DiscreetValue = null;
			this.cmbPowerOffMinutes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPowerOffMinutes.FormattingEnabled = true;
			resources.ApplyResources(this.cmbPowerOffMinutes, "cmbPowerOffMinutes");
			this.cmbPowerOffMinutes.Name = "cmbPowerOffMinutes";
			// 
			// lbPowerOffAfter
			// 
			resources.ApplyResources(this.lbPowerOffAfter, "lbPowerOffAfter");
			this.lbPowerOffAfter.Name = "lbPowerOffAfter";
			this.lbPowerOffAfter.StyleLibraryName = "NEWSTYLESET";
			this.lbPowerOffAfter.StyleSetName = "ULTRALABEL";
			// 
			// lbSleepModeAfter
			// 
			resources.ApplyResources(this.lbSleepModeAfter, "lbSleepModeAfter");
			this.lbSleepModeAfter.Name = "lbSleepModeAfter";
			this.lbSleepModeAfter.StyleLibraryName = "NEWSTYLESET";
			this.lbSleepModeAfter.StyleSetName = "ULTRALABEL";
			// 
			// chEnableAcousticalWarning
			// 
			resources.ApplyResources(this.chEnableAcousticalWarning, "chEnableAcousticalWarning");
			this.chEnableAcousticalWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			this.chEnableAcousticalWarning.Name = "chEnableAcousticalWarning";
			this.chEnableAcousticalWarning.UseVisualStyleBackColor = true;
			// 
			// chEnableHapticalWarning
			// 
			resources.ApplyResources(this.chEnableHapticalWarning, "chEnableHapticalWarning");
			this.chEnableHapticalWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(90)))), ((int)(((byte)(125)))));
			this.chEnableHapticalWarning.Name = "chEnableHapticalWarning";
			this.chEnableHapticalWarning.UseVisualStyleBackColor = true;
			// 
			// tpComplete
			// 
			this.tpComplete.Controls.Add(this.lbComplete);
			resources.ApplyResources(this.tpComplete, "tpComplete");
			this.tpComplete.Name = "tpComplete";
			// 
			// lbComplete
			// 
			resources.ApplyResources(this.lbComplete, "lbComplete");
			this.lbComplete.Name = "lbComplete";
			this.lbComplete.StyleLibraryName = "NEWSTYLESET";
			this.lbComplete.StyleSetName = "ULTRALABEL";
			// 
			// gbFrame
			// 
			resources.ApplyResources(this.gbFrame, "gbFrame");
			this.gbFrame.Controls.Add(this.tcWizardPages);
			this.gbFrame.Name = "gbFrame";
			this.gbFrame.StyleLibraryName = "NEWSTYLESET";
			this.gbFrame.StyleSetName = "ULTRAGRPBOX_SQUARE";
			// 
			// tcWizardPages
			// 
			resources.ApplyResources(this.tcWizardPages, "tcWizardPages");
			this.tcWizardPages.Controls.Add(this.ultraTabSharedControlsPage1);
			this.tcWizardPages.Controls.Add(this.ultraTabSharedControlsPage2);
			this.tcWizardPages.Controls.Add(this.tpWelcome);
			this.tcWizardPages.Controls.Add(this.tpScrollwheelTrackball);
			this.tcWizardPages.Controls.Add(this.tpMouseDevice);
			this.tcWizardPages.Controls.Add(this.tpComplete);
			this.tcWizardPages.Controls.Add(this.tpBarcodeSettings);
			this.tcWizardPages.Controls.Add(this.tpAirConnection);
			this.tcWizardPages.Name = "tcWizardPages";
			this.tcWizardPages.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.tcWizardPages.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
			ultraTab1.Key = "tpWelcome";
			ultraTab1.TabPage = this.tpWelcome;
			resources.ApplyResources(ultraTab1, "ultraTab1");
			ultraTab1.ForceApplyResources = "";
			ultraTab2.Key = "tpScrollwheelTrackball";
			ultraTab2.TabPage = this.tpScrollwheelTrackball;
			resources.ApplyResources(ultraTab2, "ultraTab2");
			ultraTab2.ForceApplyResources = "";
			ultraTab3.Key = "tpMouseDevice";
			ultraTab3.TabPage = this.tpMouseDevice;
			resources.ApplyResources(ultraTab3, "ultraTab3");
			ultraTab3.ForceApplyResources = "";
			ultraTab4.Key = "tpBarcodeSettings";
			ultraTab4.TabPage = this.tpBarcodeSettings;
			resources.ApplyResources(ultraTab4, "ultraTab4");
			ultraTab4.ForceApplyResources = "";
			ultraTab6.Key = "tpAirConnection";
			ultraTab6.TabPage = this.tpAirConnection;
			resources.ApplyResources(ultraTab6, "ultraTab6");
			ultraTab6.ForceApplyResources = "";
			ultraTab5.Key = "tpComplete";
			ultraTab5.TabPage = this.tpComplete;
			resources.ApplyResources(ultraTab5, "ultraTab5");
			ultraTab5.ForceApplyResources = "";
			this.tcWizardPages.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab6,
            ultraTab5});
			this.tcWizardPages.TabStop = false;
			// 
			// ultraTabSharedControlsPage1
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// ultraTabSharedControlsPage2
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage2, "ultraTabSharedControlsPage2");
			this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
			// 
			// toolTipManager
			// 
			this.toolTipManager.AutoPopDelay = 15000;
			this.toolTipManager.ContainingControl = this;
			this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.RichText;
			this.toolTipManager.MaxLength = 100;
			// 
			// SpeechMikeWizard
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbFrame);
			this.Name = "SpeechMikeWizard";
			this.Controls.SetChildIndex(this.panAll, 0);
			this.Controls.SetChildIndex(this.gbFrame, 0);
			this.panAll.ResumeLayout(false);
			this.tpWelcome.ResumeLayout(false);
			this.tpWelcome.PerformLayout();
			this.tpScrollwheelTrackball.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbTrackball)).EndInit();
			this.gbTrackball.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbScrollWheel)).EndInit();
			this.gbScrollWheel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbDynamicCursor)).EndInit();
			this.gbDynamicCursor.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbTrackballSpeed)).EndInit();
			this.gbTrackballSpeed.ResumeLayout(false);
			this.panTrackballSpeed.ClientArea.ResumeLayout(false);
			this.panTrackballSpeed.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbTrackballSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbButtonClickSuppression)).EndInit();
			this.gbButtonClickSuppression.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbScrollWithFKeys)).EndInit();
			this.gbScrollWithFKeys.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picScrollWithFKeysInfo)).EndInit();
			this.tpMouseDevice.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbMotionControl)).EndInit();
			this.gbMotionControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbDragLock)).EndInit();
			this.gbDragLock.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbBottomButton)).EndInit();
			this.gbBottomButton.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbMouse)).EndInit();
			this.gbMouse.ResumeLayout(false);
			this.tpBarcodeSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbScanMode)).EndInit();
			this.gbScanMode.ResumeLayout(false);
			this.tpAirConnection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbInactivityTimers)).EndInit();
			this.gbInactivityTimers.ResumeLayout(false);
			this.gbInactivityTimers.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbWarnings)).EndInit();
			this.gbWarnings.ResumeLayout(false);
			this.gbWarnings.PerformLayout();
			this.tpComplete.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbFrame)).EndInit();
			this.gbFrame.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tcWizardPages)).EndInit();
			this.tcWizardPages.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion //Component Designer generated code

		/// <summary>
		/// Designer container, disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraGroupBox gbFrame;
		/// <summary>
		/// Returned by TabCtrl; all page navigation goes through it.
		/// </summary>
		private UltraTabControl tcWizardPages;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
		private UltraTabPageControl tpWelcome;
		private ExecUltraLabelCommonStyle lbWelcome;
		private UltraTabPageControl tpScrollwheelTrackball;
		private ExecUltraGroupBoxCommonStyle gbTrackball;
		private ExecCheckBoxCommonStyle chEnableTrackball;
		private ExecUltraGroupBoxCommonStyle gbTrackballSpeed;
		private ExecUltraLabelCommonStyle lbFast;
		private ExecUltraLabelCommonStyle lbSlow;
		private TrackBar tbTrackballSpeed;
		private ExecUltraGroupBoxCommonStyle gbButtonClickSuppression;
		private ExecCheckBoxCommonStyle chButtonClickSuppression;
		private ExecUltraGroupBoxCommonStyle gbScrollWheel;
		private ExecCheckBoxCommonStyle chEnableScrollWheelVolume;
		private ExecCheckBoxCommonStyle chEnableScrollWheel;
		private UltraTabPageControl tpMouseDevice;
		private ExecUltraGroupBoxCommonStyle gbBottomButton;
		private ExecRadioButtonCommonStyle rbRightMouseButton;
		private ExecRadioButtonCommonStyle rbLeftMouseButton;
		private ExecUltraGroupBoxCommonStyle gbMouse;
		private ExecRadioButtonCommonStyle rbLeftHanded;
		private ExecRadioButtonCommonStyle rbRightHanded;
		private UltraTabPageControl tpComplete;
		private ExecUltraLabelCommonStyle lbComplete;
		/// <summary>
		/// Set to null by SetTabs once the page is removed for devices without a barcode reader.
		/// </summary>
		private UltraTabPageControl tpBarcodeSettings;
		private Infragistics.Win.Misc.UltraButton btnConfigure;
		private ExecUltraLabelCommonStyle lbConfigureDescription;
		private ExecUltraGroupBoxCommonStyle gbScanMode;
		private ExecRadioButtonCommonStyle rbEventTriggerMode;
		private ExecRadioButtonCommonStyle rbKeyboardMode;
		private ExecUltraLabelCommonStyle lbBarcodePageDescription3;
		private ExecUltraLabelCommonStyle lbBarcodePageDescription2;
		private ExecUltraLabelCommonStyle lbBarcodePageDescription1;
		/// <summary>
		/// Set to null by SetTabs for cable devices.
		/// </summary>
		private UltraTabPageControl tpAirConnection;
		private ExecUltraGroupBoxCommonStyle gbWarnings;
		private ExecUltraGroupBoxCommonStyle gbInactivityTimers;
		private ExecCheckBoxCommonStyle chEnableAcousticalWarning;
		private ExecCheckBoxCommonStyle chEnableHapticalWarning;
		private ExecUltraLabelCommonStyle lbPowerOffAfter;
		private ExecUltraLabelCommonStyle lbSleepModeAfter;
		private ExecUltraGroupBoxCommonStyle gbDynamicCursor;
		private ExecCheckBoxCommonStyle chEnableDynamicCursor;
		private ExecUltraGroupBoxCommonStyle gbDragLock;
		private ExecCheckBoxCommonStyle chEnableDragLock;
		private ExecCheckBoxCommonStyle chEnableTrackballVolume;
		/// <summary>
		/// Filled by InitializeDomainCombos; the original indices recorded for both combos drive
		/// change detection on upload.
		/// </summary>
		private GALNENIA.SpeechExec.UICommon.Controls.DomainCombo.DomainCombo cmbPowerOffMinutes;
		private GALNENIA.SpeechExec.UICommon.Controls.DomainCombo.DomainCombo cmbSleepModeMinutes;

		private ExecUltraPanelAsFrame panTrackballSpeed;
		private ExecUltraGroupBoxCommonStyle gbMotionControl;
		private ExecRadioButtonCommonStyle rbMotionControlReduceMicSensitivity;
		private ExecRadioButtonCommonStyle rbMotionControlNothing;
		private ExecRadioButtonCommonStyle rbMotionControlMuteMic;
		private ExecUltraLabelCommonStyle lblMotionControlExplanation;
		private ExecUltraGroupBoxCommonStyle gbScrollWithFKeys;
		private ExecCheckBoxCommonStyle chScrollWithFKeys;
		private ExecUltraLabelCommonStyle lbWelcomeTitle;
		private System.Windows.Forms.PictureBox picScrollWithFKeysInfo;
		private ExecToolTipManager toolTipManager;
	}
}
