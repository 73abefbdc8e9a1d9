/*
 * Hosts a device-configuration wizard control inside a dialog and drives it with Back, Next/Finish
 * and Cancel buttons. The constructor picks a footcontrol or SpeechMike wizard control from the
 * device type, docks it into the panel and widens the window. changeActiveTab moves between pages
 * through IWizardControl. On the last page it uploads the settings, reports the outcome in a
 * message box, stores it in RetVal and closes. For the footcontrol, hands-free and audio
 * reinitialization requests from the control are passed on through this form's own events, and
 * Load closes the dialog if the control cannot load.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Resources;


namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
        public partial class FrmDialogWizard : FrmBase
        {
                /// <summary>
                /// Assigned once in the constructor and used by every button and load handler; it
                /// is the only link between the form and the page logic.
                /// </summary>
                private IWizardControl wizardControl;
                /// <summary>
                /// Message texts choose the SpeechMike wording only when this is Undefined; any
                /// other value selects the footcontrol wording.
                /// </summary>
                SpeechMikeDeviceType deviceType;
                /// <summary>
                /// When true, Load advances past the first page automatically.
                /// </summary>
                private bool _openedFromNewUserWizard;
                /// <summary>
                /// Starts as Cancelled, so closing through the title bar or a failed load reports
                /// Cancelled; only a finished upload replaces it with another result.
                /// </summary>
                private enDevConfWizResult RetVal = enDevConfWizResult.Cancelled;

                /// <summary>
                /// These three events are only reached from the footcontrol wizard, whose requests
                /// the private handlers below forward; each handler checks for a subscriber first.
                /// </summary>
                public event TemplatedDelegate<bool, bool> SetHandsFreeMode;
                public event TemplatedEmptyDelegate<bool> GetHandsFreeMode;
                public event VoidDelegate ReInitializeAudioControl;

                #region Constructor

                /// <summary>
                /// Undefined makes the other constructor build the SpeechMike wizard.
                /// </summary>
                public FrmDialogWizard() : this(SpeechMikeDeviceType.Undefined)
                {
                }

                /// <summary>
                /// initializing form with general or specific properties
                /// </summary>
                /// <param name="devType">Specifies whether Speechmike or Footcontrol needs to be configured / transfered.</param>
                /// <param name="openedFromNewUserWizard">Specifies whether the wizard is triggered when creating a new user</param>
                public FrmDialogWizard(SpeechMikeDeviceType devType, bool openedFromNewUserWizard = false)
                {
                        // Must run first: the panel and title label used below are created here.
                        InitializeComponent();

                        BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultWindowBackgroundColor;
                        base.RestoreSizeInFirstPaint = false;

                        _openedFromNewUserWizard = openedFromNewUserWizard;

                        // Extra pixel widths are multiplied by this factor so the added space
                        // grows with display scaling.
                        float scale = DpiHelper.GetScaleFactor(true);

                        // Only FootControl selects this branch; Undefined and every other type
                        // fall through to the SpeechMike wizard.
                        if (devType != SpeechMikeDeviceType.Undefined && devType == SpeechMikeDeviceType.FootControl)
                        {
                                //add wizard control for footcontrol specific settings
                                FootControlWizard control = new FootControlWizard();
                                control.Dock = DockStyle.Fill;
                                // Hands-free and audio calls from the control are routed through
                                // this form's private handlers, which forward them to the form's
                                // public events.
                                control.GetHandsFreeMode += new TemplatedEmptyDelegate<bool>(wizardControl_GetHandsFreeMode);
                                control.SetHandsFreeMode += new TemplatedDelegate<bool, bool>(wizardControl_SetHandsFreeMode);
                                control.ReInitializeAudioControl += new VoidDelegate(wizardControl_ReInitializeAudioControl);
                                // A radio button change re-enables Next, which is disabled on a
                                // mandatory selection page.
                                control.RadioButtonCheckedChanged += new EventHandler(radioBtnCheckedChanged);
                                panWizardControl.ClientArea.Controls.Add(control);
                                wizardControl = control;

                                Text = DevConfWizResources.TITLE_FOOTCONTROL_WIZARD;
                                Icon = DevConfWizResources.ICON_FOOTCONTROL;
                                //increase window width for mode1 and 2 displays
                                Width += (int)(181 * scale);
                                Height += (int)(24 * scale);
                        }
                        else
                        {
                                //add wizard control for general settings for speechmike
                                SpeechMikeWizard control = new SpeechMikeWizard();
                                control.Dock = DockStyle.Fill;
                                panWizardControl.ClientArea.Controls.Add(control);
                                wizardControl = control;

                                Text = DevConfWizResources.TITLE_SPEECHMIKE_WIZARD;
                                Icon = DevConfWizResources.ICON_SPEECHMIKE;
                                // For example, at a scale of 1.25 the SpeechMike dialog grows by
                                // 125 pixels in width.
                                Width += (int)(100 * scale);
                        }

                        deviceType = devType;
                }

                #endregion

                #region Public Methods
                /// <summary>
                /// Read by the caller after the dialog closes; holds the upload result or
                /// Cancelled.
                /// </summary>
                public enDevConfWizResult retVal
                {
                        get
                        {
                                return RetVal;
                        }
                }

                public string Title
                {
                        set
                        {
                                // Two leading spaces pad the text away from the label's left edge.
                                lbTitle.Text = "  " + value;
                        }
                }
                #endregion

                #region Buttons Events
                //Cancel button
                private void btnCancel_Click(object sender, EventArgs e)
                {
                        // Sets the result explicitly before closing; the button also carries
                        // DialogResult.Cancel.
                        RetVal = enDevConfWizResult.Cancelled;
                        Close();
                }

                //Next/Back Buttons
                private void changeActiveTab(object sender, EventArgs e)
                {
                        //Next & Back buttons
                        if (sender.Equals(btnBack))
                        {
                                // Moving back leaves a page that can always be reached again, so
                                // Next is re-enabled.
                                btnNext.Enabled = true;
                                Title = wizardControl.ShowPreviousPage();
                        }
                        else if (sender.Equals(btnNext))
                        {
                                // On the last page Next acts as Finish and uploads the settings to
                                // the device.
                                if (wizardControl.IsLastPage)  //Current page is last one
                                {
                                        //finish the routine from last page
                                        enDevConfWizResult retVal;
                                        try
                                        {
                                                // Stores the result in both the field returned to
                                                // the caller and a local used for the checks below.
                                                RetVal = retVal = wizardControl.UploadDeviceSettings();
                                                if (retVal == enDevConfWizResult.Success)
                                                {
                                                        MessageBox.Show(deviceType == SpeechMikeDeviceType.Undefined ?
                                                                DevConfWizResources.MESSAGE_TEXT_TRANSFER_SUCCESSFUL_SPEECHMIKE :
                                                                DevConfWizResources.MESSAGE_TEXT_TRANSFER_SUCCESSFUL_FOOTCONTROL
                                                                , DevConfWizResources.TITLE_DEVICE_TRANSFER
                                                                , MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                }
                                                else if (retVal == enDevConfWizResult.WirelessOutOfRange)
                                                {
                                                        // Returns without closing and without a message,
                                                        // leaving the dialog on its last page.
                                                        return;
                                                }
                                                else if (retVal != enDevConfWizResult.Cancelled)
                                                {
                                                        MessageBox.Show(deviceType == SpeechMikeDeviceType.Undefined ?
                                                                DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE :
                                                                DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL
                                                                , DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                }
                                        }
                                        catch (COMException exp)
                                        {
                                                String message = "";
                                                // This specific HRESULT is reported with the invalid
                                                // device ID text; any other COM error uses the
                                                // exception's own message.
                                                if (exp.ErrorCode == -2147221488)
                                                {
                                                        message = deviceType == SpeechMikeDeviceType.Undefined ?
                                                                DevConfWizResources.MESSAGE_TEXT_INVALID_DEVICE_ID_SPEECHMIKE :
                                                                DevConfWizResources.MESSAGE_TEXT_INVALID_DEVICE_ID_FOOTCONTROL;
                                                }
                                                else
                                                {
                                                        message = exp.Message;
                                                }

                                                MessageBox.Show((deviceType == SpeechMikeDeviceType.Undefined ?
                                                        DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE_WITH_REASON :
                                                        DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL_WITH_REASON) + "\n" + message
                                                        , DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        catch (Exception exp)
                                        {
                                                MessageBox.Show((deviceType == SpeechMikeDeviceType.Undefined ?
                                                        DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_SPEECHMIKE_WITH_REASON :
                                                        DevConfWizResources.MESSAGE_TEXT_TRANSFER_FAILED_FOOTCONTROL_WITH_REASON) + "\n" + exp.Message
                                                        , DevConfWizResources.ERROR_OCCURED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        //close dialog
                                        Close();
                                }

                                // Next is disabled on a mandatory selection page until a radio
                                // button change enables it again.
                                btnNext.Enabled = !wizardControl.IsMandatorySelectionPage;
                                // ShowNextPage advances the control and returns the new page's
                                // title.
                                Title = wizardControl.ShowNextPage();
                        }
                        else
                        {
                                return;
                        }
                        //check back button checking condition
                        btnBack.Enabled = !wizardControl.IsFirstPage;

                        //set title to be finish if current page is last page
                        btnNext.Text = wizardControl.IsLastPage ? DevConfWizResources.NEXT_BUTTON_TEXT_FINISH : DevConfWizResources.NEXT_BUTTON_TEXT_NEXT;
                }
                #endregion

                #region Form Events
                private void DialogWizard_Load(object sender, EventArgs e)
                {
                        // A failed load sets Cancelled and closes; the styling below still runs
                        // afterwards.
                        if (!wizardControl.LoadWizard())
                        {
                                RetVal = enDevConfWizResult.Cancelled;
                                Close();
                        }

                        // Restyles the title label at load time, replacing the white designer
                        // appearance and removing its background image.
                        lbTitle.Appearance.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultWindowBackgroundColor;
                        lbTitle.Appearance.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;
                        lbTitle.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                        lbTitle.Font = new System.Drawing.Font(new System.Drawing.FontFamily("Calibri"), 22F);
                        lbTitle.Appearance.ImageBackground = null;

                        ///ADD breath space for titlebar and other
                        panWizardControl.Top -= 20;
                        // The panel is moved up 20 pixels and made 20 taller, so its bottom edge
                        // stays where it was.
                        panWizardControl.Height += 20;
                        // Shows the first page's title before any navigation.
                        Title = wizardControl.FirstPage;

                        // Advances through the same handler as a Next click, so the Back, Next and
                        // title states are updated the same way.
                        if (_openedFromNewUserWizard)
                        {
                                // Start using wizard from second page, because we can assume SpeechMike Premium is connected, same as lightwegiht is...
                                changeActiveTab(btnNext, EventArgs.Empty);
                        }
                }
                #endregion

                #region Events handling
                /// <summary>
                /// Any radio selection satisfies a mandatory selection page.
                /// </summary>
                private void radioBtnCheckedChanged(object sender, EventArgs e)
                {
                        btnNext.Enabled = true;
                }

                /// <summary>
                /// Returns false when nothing subscribes to GetHandsFreeMode.
                /// </summary>
                private bool wizardControl_GetHandsFreeMode()
                {
                        if (GetHandsFreeMode != null)
                                return GetHandsFreeMode();

                        return false;
                }

                /// <summary>
                /// Returns false when nothing subscribes to SetHandsFreeMode, so the control sees
                /// the request as not applied.
                /// </summary>
                private bool wizardControl_SetHandsFreeMode(bool bHandsFreeMode)
                {
                        if (SetHandsFreeMode != null)
                                return SetHandsFreeMode(bHandsFreeMode);

                        return false;
                }

                /// <summary>
                /// Does nothing without a subscriber.
                /// </summary>
                private void wizardControl_ReInitializeAudioControl()
                {
                        if (ReInitializeAudioControl != null)
                        {
                                ReInitializeAudioControl();
                        }
                }
                #endregion
        }
}
