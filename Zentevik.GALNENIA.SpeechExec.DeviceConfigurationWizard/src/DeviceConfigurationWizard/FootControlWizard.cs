/*
 * Lets the user pick one of three pedal layouts for a connected foot control and writes that
 * layout to the device. The constructor builds three hidden panels: welcome, layout choice with a
 * hands-free check box, and complete. The host steps through them with ShowNextPage and
 * ShowPreviousPage. LoadWizard must run first: it finds the device, checks the radio button of the
 * layout its pedals carry now and loads the hands-free state through the host's event.
 * UploadDeviceSettings finds the device again, writes one event per pedal and returns a changed
 * hands-free state through the host's events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
	/// <summary>
	/// Foot control wizard control: a welcome page, the pedal layout page (one layout must be
	/// chosen) with the hands-free mode option, and a complete page. Finish maps the pedals of
	/// the connected foot control to the chosen layout.
	/// </summary>
	public class FootControlWizard : UserControl, IWizardControl
	{
		#region Fields and properties
		/// =====================================================================
		/// fields and properties
		/// =====================================================================

		private const int PAGE_PEDAL_STYLE = 1;

		// Foot control models (LFH numbers).
		private static readonly int[] m_arrFootControlLFHs = { 2310, 2320, 2330, 6210, 6212, 6220 };

		/// <summary>
		/// Pedal order is left, middle, right; index i here pairs with index i of each event array
		/// in m_htPedalStyles.
		/// </summary>
		private static readonly SpeechMikeButton[] m_arrPedals = { SpeechMikeButton.PedalLeft, SpeechMikeButton.PedalMiddle, SpeechMikeButton.PedalRight };

		// Events of the left, middle and right pedal per layout.
		private static readonly Dictionary<enFootControlPedalStyle, SpeechMikeConfigurationEvent[]> m_htPedalStyles = new Dictionary<enFootControlPedalStyle, SpeechMikeConfigurationEvent[]>
		{
			{ enFootControlPedalStyle.kVariant1, new[] { SpeechMikeConfigurationEvent.FastRewind, SpeechMikeConfigurationEvent.FastForward, SpeechMikeConfigurationEvent.Play } },
			{ enFootControlPedalStyle.kVariant2, new[] { SpeechMikeConfigurationEvent.FastRewind, SpeechMikeConfigurationEvent.Play, SpeechMikeConfigurationEvent.FastForward } },
			{ enFootControlPedalStyle.kVariant3, new[] { SpeechMikeConfigurationEvent.Play, SpeechMikeConfigurationEvent.FastRewind, SpeechMikeConfigurationEvent.FastForward } },
		};

		private int m_iCurrPage;
		/// <summary>
		/// Instance ID of the foot control found by GetDeviceSettings; -1 until one is found.
		/// </summary>
		private int m_iDeviceID = -1;
		/// <summary>
		/// Hands-free state as read from the host or last written to it; Finish sends the check box
		/// state only when it differs from this.
		/// </summary>
		private bool m_bLoadedHandsFreeMode;

		/// <summary>
		/// AddPage appends to this list and to m_pageTitles together, so a page's index is also its
		/// title's index.
		/// </summary>
		private readonly List<Panel> m_pages = new List<Panel>();
		private readonly List<string> m_pageTitles = new List<string>();
		private readonly Dictionary<enFootControlPedalStyle, RadioButton> m_rbPedalStyles = new Dictionary<enFootControlPedalStyle, RadioButton>();
		private readonly ExecCheckBoxCommonStyle chHandsFreeMode = new ExecCheckBoxCommonStyle();

		public event TemplatedEmptyDelegate<bool> GetHandsFreeMode;
		public event TemplatedDelegate<bool, bool> SetHandsFreeMode;
		public event VoidDelegate ReInitializeAudioControl;
		public event EventHandler RadioButtonCheckedChanged;

		/// <summary>The layout the foot control's pedals were read with; kCustom when it matches none.</summary>
		public enFootControlPedalStyle PedalStyle { get; private set; } = enFootControlPedalStyle.kCustom;

		public bool IsFirstPage
		{
			get { return m_iCurrPage <= 0; }
		}

		public bool IsLastPage
		{
			get { return m_iCurrPage >= m_pages.Count - 1; }
		}

		/// <summary>True while Next leads to the pedal layout page and no layout is chosen yet.</summary>
		public bool IsMandatorySelectionPage
		{
			// Example: on the welcome page 0 + 1 equals 1, so this is true until a layout button
			// is checked; on the layout page itself 1 + 1 is 2, so it is false.
			get { return m_iCurrPage + 1 == PAGE_PEDAL_STYLE && SelectedPedalStyle == enFootControlPedalStyle.kCustom; }
		}

		public string FirstPage
		{
			get { return m_pageTitles[0]; }
		}

		/// <summary>
		/// Key of the first checked layout radio button in dictionary order, or kCustom when none
		/// is checked.
		/// </summary>
		private enFootControlPedalStyle SelectedPedalStyle
		{
			get
			{
				foreach (KeyValuePair<enFootControlPedalStyle, RadioButton> rb in m_rbPedalStyles)
				{
					if (rb.Value.Checked)
						return rb.Key;
				}
				return enFootControlPedalStyle.kCustom;
			}
		}
		#endregion Fields and properties

		#region Constructors
		public FootControlWizard()
		{
			// Pages are added in order: welcome is page 0, the layout page is page 1 to match
			// PAGE_PEDAL_STYLE, and complete is page 2.
			AddPage(DevConfWizResources.TITLE_FOOTCONTROL_WELCOME, NewLabel(DevConfWizResources.TEXT_FOOTCONTROL_WELCOME));

			Panel pedalPage = AddPage(DevConfWizResources.TITLE_FOOTCONTROL_PEDAL_STYLE);
			int top = 10;
			// Each layout gets a picture and a radio button 58 pixels below the previous pair, at
			// tops 10, 68 and 126. That leaves top at 184, so the check box sits at 194.
			foreach (enFootControlPedalStyle style in m_htPedalStyles.Keys)
			{
				PictureBox picture = new PictureBox { Location = new Point(10, top), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
				// The image resource is named after the layout enum value. This lookup passes no
				// culture, so it uses the current UI culture rather than
				// DevConfWizResources.Culture. A missing resource, or one that is not an image,
				// leaves the picture empty.
				picture.Image = DevConfWizResources.ResourceManager.GetObject(style.ToString()) as Image;
				ExecRadioButtonCommonStyle rb = new ExecRadioButtonCommonStyle { Location = new Point(70, top + 12), AutoSize = true };
				// Builds keys such as TEXT_PEDAL_STYLE_kVariant1, so renaming a layout enum value
				// also needs its resource key renamed.
				rb.Text = DevConfWizResources.ResourceManager.GetString("TEXT_PEDAL_STYLE_" + style);
				rb.CheckedChanged += rbPedalStyle_CheckedChanged;
				m_rbPedalStyles.Add(style, rb);
				pedalPage.Controls.Add(picture);
				pedalPage.Controls.Add(rb);
				top += 58;
			}
			chHandsFreeMode.Text = DevConfWizResources.TEXT_FOOTCONTROL_HANDS_FREE_MODE;
			chHandsFreeMode.Location = new Point(10, top + 10);
			chHandsFreeMode.AutoSize = true;
			pedalPage.Controls.Add(chHandsFreeMode);

			AddPage(DevConfWizResources.TITLE_FOOTCONTROL_COMPLETE, NewLabel(DevConfWizResources.TEXT_FOOTCONTROL_COMPLETE));
			ShowPage(0);
		}
		#endregion Constructors

		#region Public methods
		public bool IsFootControlDevice(int lfhNumber)
		{
			return Array.IndexOf(m_arrFootControlLFHs, lfhNumber) >= 0;
		}

		/// <summary>
		/// Finds the first connected foot control and reads the layout of its pedals into PedalStyle.
		/// </summary>
		public enDevConfWizResult GetDeviceSettings()
		{
			int nCount = SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.SpeechMikeInputDevice);
			for (int i = 0; i < nCount; i++)
			{
				SpeechMikeDeviceInfo deviceInfo = SpeechMikeManager.I.GetDeviceInfo(i);
				// Null device infos are skipped, and only the first foot control found is used.
				if (deviceInfo != null && IsFootControlDevice(deviceInfo.LFHNumber))
				{
					// The ID is stored before ReadPedalStyle runs, because that method reads the
					// pedals of m_iDeviceID.
					m_iDeviceID = deviceInfo.InstanceID;
					PedalStyle = ReadPedalStyle();
					return enDevConfWizResult.Success;
				}
			}
			return enDevConfWizResult.NoDeviceConnected;
		}

		public bool LoadWizard()
		{
			try
			{
				if (GetDeviceSettings() != enDevConfWizResult.Success)
				{
					MessageBox.Show(DevConfWizResources.ERR_MESSAGE_TEXT_NO_DEVICE_INFORMATION, DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				// A custom layout leaves every layout unchecked, so one must be chosen.
				if (PedalStyle != enFootControlPedalStyle.kCustom)
					m_rbPedalStyles[PedalStyle].Checked = true;

				// Without a GetHandsFreeMode handler, the mode loads as off.
				m_bLoadedHandsFreeMode = GetHandsFreeMode != null && GetHandsFreeMode();
				chHandsFreeMode.Checked = m_bLoadedHandsFreeMode;
				return true;
			}
			catch (Exception ex)
			{
				// Any exception while reading the device is shown to the user and ends loading
				// with false.
				MessageBox.Show(ex.Message, DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Maps the pedals of the foot control connected now to the chosen layout, then hands a
		/// changed hands-free mode to the host and lets it re-initialise its audio control.
		/// </summary>
		public enDevConfWizResult UploadDeviceSettings()
		{
			enFootControlPedalStyle style = SelectedPedalStyle;
			// Without a chosen layout, nothing is written and the result is Cancelled.
			if (style == enFootControlPedalStyle.kCustom)
				return enDevConfWizResult.Cancelled;

			// The device is looked up again, so the pedals are written to the foot control
			// connected at Finish; if none is connected the result is Error.
			if (GetDeviceSettings() != enDevConfWizResult.Success)
				return enDevConfWizResult.Error;

			for (int i = 0; i < m_arrPedals.Length; i++)
			{
				// Example: kVariant2 sets the left pedal to FastRewind, the middle to Play and the
				// right to FastForward.
				SpeechMikeManager.I.SetButtonEvent(m_iDeviceID, m_arrPedals[i], m_htPedalStyles[style][i]);
			}
			PedalStyle = style;

			// The mode is sent only when it changed and a handler exists. If the handler returns
			// false the result is Error, and the pedal events stay written.
			if (chHandsFreeMode.Checked != m_bLoadedHandsFreeMode && SetHandsFreeMode != null)
			{
				if (!SetHandsFreeMode(chHandsFreeMode.Checked))
					return enDevConfWizResult.Error;
				// This becomes the new baseline, so a second Finish does not send the same mode
				// again.
				m_bLoadedHandsFreeMode = chHandsFreeMode.Checked;
			}

			// Raised on every successful pedal write, whether or not the hands-free mode changed.
			if (ReInitializeAudioControl != null)
				ReInitializeAudioControl();

			return enDevConfWizResult.Success;
		}

		public string ShowNextPage()
		{
			// On the last page the index stays where it is and the same title is returned again.
			if (!IsLastPage)
				ShowPage(m_iCurrPage + 1);
			return m_pageTitles[m_iCurrPage];
		}

		public string ShowPreviousPage()
		{
			if (!IsFirstPage)
				ShowPage(m_iCurrPage - 1);
			return m_pageTitles[m_iCurrPage];
		}
		#endregion Public methods

		#region Private methods
		private enFootControlPedalStyle ReadPedalStyle()
		{
			foreach (KeyValuePair<enFootControlPedalStyle, SpeechMikeConfigurationEvent[]> style in m_htPedalStyles)
			{
				bool matches = true;
				for (int i = 0; i < m_arrPedals.Length; i++)
				{
					// The & operator does not short-circuit, so all three pedals are read for
					// every layout. Example: left Play, middle FastRewind, right FastForward
					// matches only kVariant3, and any other combination gives kCustom.
					matches &= SpeechMikeManager.I.GetButtonEvent(m_iDeviceID, m_arrPedals[i]) == style.Value[i];
				}
				if (matches)
					return style.Key;
			}
			return enFootControlPedalStyle.kCustom;
		}

		private Panel AddPage(string title, params Control[] controls)
		{
			Panel page = new Panel { Dock = DockStyle.Fill, Visible = false };
			page.Controls.AddRange(controls);
			Controls.Add(page);
			m_pages.Add(page);
			m_pageTitles.Add(title);
			return page;
		}

		private static ExecUltraLabelCommonStyle NewLabel(string text)
		{
			return new ExecUltraLabelCommonStyle { Text = text, Location = new Point(10, 10), Size = new Size(460, 200), ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor };
		}

		private void ShowPage(int index)
		{
			// There is no bounds check here; ShowNextPage and ShowPreviousPage keep the index
			// between 0 and the last page.
			m_iCurrPage = index;
			for (int i = 0; i < m_pages.Count; i++)
				m_pages[i].Visible = i == index;
		}
		#endregion Private methods

		#region Event handlers
		private void rbPedalStyle_CheckedChanged(object sender, EventArgs e)
		{
			// Only the button that becomes checked raises the event, so switching layouts raises
			// it once and not also for the button being unchecked.
			if (((RadioButton)sender).Checked && RadioButtonCheckedChanged != null)
				RadioButtonCheckedChanged(sender, e);
		}
		#endregion Event handlers
	}
}
