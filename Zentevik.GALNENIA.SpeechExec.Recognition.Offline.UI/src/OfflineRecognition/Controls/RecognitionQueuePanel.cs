using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinExplorerBar;

using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;

using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;

using System.Threading;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation;
using SpeechExec.Core.UI.WinForms.Forms;
using System.ComponentModel;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
	/// <summary>
	/// Definition of a user control containing the offline recognition queue panel 
	/// </summary>
	public partial class RecognitionQueuePanel : System.Windows.Forms.UserControl
	{
		#region Members
		/// <summary>
		/// These keys register the value lists in the grid layout and look them up again in
		/// ApplyGridStyle.
		/// </summary>
		private	const	String  VALUELIST_ADAPTATION_MODE = "AdaptationModeValueList";
		private	const	String  VALUELIST_RECOGNITION_MODE = "RecognitionStateValueList";

		/// <summary>
		/// This must match the group key set in the designer for the task explorer bar.
		/// </summary>
		private static String KEY_TASKS = "KEY_TASKS";

		// gradient color for item progress
		private Color m_colProgressStart = Color.FromArgb(203, 250, 208);
		private Color m_colProgressEnd = Color.FromArgb(44, 248, 66);

		// color indicating the currently processes dictation
		private Color m_currentRecognizedRowColor = Color.FromArgb(183, 239, 226);

		// colors for the grid lines
		private Color m_colActiveGridRow = Color.FromArgb(255,255,255);
		private Color m_colActiveGridRowAlternate = Color.FromArgb(243, 244, 245);

		private Color m_colFinishedGridRow = Color.FromArgb(204, 251, 233);
		private Color m_colFinishedGridRowAlternate = Color.FromArgb(243, 244, 245);

		private Color m_colRejectedGridRow = Color.FromArgb(253, 236, 236);
		private Color m_colRejectedGridRowAlternate = Color.FromArgb(245, 217, 217);

		/// <summary>
		/// Only one of these views is bound at a time. DeleteSelectedRows tells them apart by
		/// reference.
		/// </summary>
		private DataView m_dvActive;
		private DataView m_dvFinished;
		private DataView m_dvRejected;
		private DataView m_dvAdaptation;

		private QueueManager _queueManager;
		/// <summary>
		/// This stays false until the parent sets it, and it gates starting the queue, adaptation
		/// and refresh.
		/// </summary>
		private bool		_isSrAvailableAndEnabled = false;
        /// <summary>
        /// This turns false when the monitor reports the folder unavailable, and true again on the
        /// next content notification.
        /// </summary>
        private bool        _isFolderPathAccessible = true;

        private AdaptationManager _adaptationManager;
		private AdaptationFolderMonitor _adaptFolderMonitor;
		private DSAdaptationQueue.AdaptationQueueDataTable _adaptationDataTable = new DSAdaptationQueue.AdaptationQueueDataTable();

		private RecognitionView m_actView;

		/// <summary>
		/// These are the task commands of each view, keyed by the state item key. They are created
		/// once and moved in and out of the task group on each view switch.
		/// </summary>
		private Dictionary<String, List<UltraExplorerBarItem>> m_htSubCommandItems = new Dictionary<String, List<UltraExplorerBarItem>>();

		//Stores the pending start of Adaptation, if existed
		private bool	_startAdaptFolderMonitorAtCreation = false;
		/// <summary>
		/// These two appearance objects are swapped onto the start/stop item instead of creating
		/// new ones each time.
		/// </summary>
		private Infragistics.Win.Appearance _queueStoppedAppearance;
		private Infragistics.Win.Appearance _queueStartedAppearance;

		/// <summary>
		/// This is non-null only while the stop dialog is open.
		/// </summary>
		private FrmTaskDialog _displayedAdvancedMessageBox;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new <see cref="RecognitionQueuePanel"/> panel instance.
        /// </summary>
        public RecognitionQueuePanel()
		{
            Trace.LogEnter("RecognitionQueuePanel", "RecognitionQueuePanel");
			////////////////////////////////////////////////////
			// Required by Windows Form Designer
			InitializeComponent();

			///////////////////////////////////////////////////
			// Obtain AdaptationManager Instance / general settings
			_adaptationManager = AdaptationManager.I;

			// The stopped appearance shows the start image and the started appearance shows the
			// stop image, so the icon always matches the action a click performs.
			_queueStoppedAppearance = new Infragistics.Win.Appearance();
			_queueStoppedAppearance.Image = Properties.Resources.start_recognition;

            _queueStartedAppearance = new Infragistics.Win.Appearance();
			_queueStartedAppearance.Image = Properties.Resources.stop_recognition;

			//////////////////////////////////////////////////
			// initialize ExplorerBar and its styles
			InitializeExplorerBar();

			//////////////////////////////////////////////////
			// initialize grid and its styles
			InitializeGrid();

			///////////////////////////////////////////////////
			// apply global language resources
			ApplyResources();

			// we have to change the panel visibilities for the "language settings dialog"
			pnlRecognitionEngineStatus.BringToFront();
			pnlRecognitionGrid.Visible = false;
            grbRejectInfo.Visible = true;

            //////////////////////////////////////////////////
            // clear reject reason info
            // set appropriate text
            lblRejectedDictationPath.Text = "";
            lblRejectionReason.Text = "";
            lblSrInformation.Text = "";

            lblSrInformationFiller.Appearance.BackGradientStyle = GradientStyle.None;
            // Deletion must be allowed so that the grid raises BeforeRowsDeleted, which this panel
            // redirects to the QueueManager.
            griRecognition.DisplayLayout.Override.AllowDelete = DefaultableBoolean.True;
			
			UpdateRecognitionPanelState();
			// Until a QueueManager is assigned, the start/stop item is disabled.
			UpdateStartStopQueueItem();

			// Tab changes drive SwitchGridView, which rebinds the grid and swaps the task
			// commands.
			this.tabRecognition.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(tabRecognition_SelectedTabChanged);
            grbAdpatationFolderIsNotAccessible.Visible = false;

        }

		/// <summary>
		/// applies the language dependant strings to relevant components
		/// </summary>
		private void ApplyResources()
		{
            Trace.LogEnter("RecognitionQueuePanel", "ApplyResources");
            ////////////////////////////////////////////
			// apply tab captions
			tpActiveView.Tab.Text	= Strings.RECOGNITION_PANEL_ITEM_STATE_ACTIVE_DESCRIPTION;
			tpActiveView.Tab.ToolTipText = tpActiveView.Tab.Text;
			tpFinishedView.Tab.Text	= Strings.RECOGNITION_PANEL_ITEM_STATE_FINISHED_DESCRIPTION;
			tpFinishedView.Tab.ToolTipText = tpFinishedView.Tab.Text;
			tpRejectedView.Tab.Text	= Strings.RECOGNITION_PANEL_ITEM_STATE_REJECTED_DESCRIPTION;
            tpRejectedView.Tab.ToolTipText = tpRejectedView.Tab.Text;
            tpAdaptationView.Tab.Text = Strings.TEXT_ADAPTATION_TAB_TITLE;
			tpAdaptationView.Tab.ToolTipText = tpAdaptationView.Tab.Text;

            ////////////////////////////////////////////
            // apply box captions
            grbTasks.Text			= Strings.TEXT_TASKS;
			grbActions.Text			= Strings.TEXT_ACTIONS;
			grbRejectInfo.Text		= Strings.TEXT_REJECTION_INFORMATION;
		}

		/// <summary>
		/// helper method for creating explorer item instances
		/// </summary>
		/// <param name="item">descriptor instance to use for the explorer item</param>
		/// <returns>instance of initialized ultra explorer bar item</returns>
		private UltraExplorerBarItem CreateExplorerItem(RecognitionPanelItem item)
		{
            Trace.LogEnter("RecognitionQueuePanel", "CreateExplorerItem");
            // The item key is what the click handlers compare against to pick the command.
            UltraExplorerBarItem expItem = new UltraExplorerBarItem(item.Key);
			expItem.Text			= item.Text;
			expItem.Settings.AppearancesSmall.Appearance.Image = item.Image;

            return expItem;
		}

        /// <summary>
        /// initializes the explorer bars of the recognition queue panel 
        /// </summary>
        private void InitializeExplorerBar()
		{
            Trace.LogEnter("RecognitionQueuePanel", "InitializeExplorerBar");
            ////////////////////////////////////////////////
			// apply styles
			ApplyExplorerBarStyle(explRecognition);
			ApplyExplorerBarStyle(explActions);
			
            // set application specific attributes
			explRecognition.ShowDefaultContextMenu	= false;
			explRecognition.NavigationAllowGroupReorder = false;

            ////////////////////////////////////////////////
			// add application specific sub commands for each command category
			List<UltraExplorerBarItem> listSubCommands;

			//////////////////////////////////////////////
			//// ACTIVE
			listSubCommands = new List<UltraExplorerBarItem>();
			listSubCommands.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_ACTIVE_REMOVE));

			// SwitchGridView reads this list back using the same state key.
			m_htSubCommandItems.Add(RecognitionPanelItems.ITEM_STATE_ACTIVE.Key, listSubCommands);

			//////////////////////////////////////////////
			//// FINISHED
			listSubCommands = new List<UltraExplorerBarItem>();
			listSubCommands.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_FINISHED_CLEAR));

			m_htSubCommandItems.Add(RecognitionPanelItems.ITEM_STATE_FINISHED.Key, listSubCommands);

			//////////////////////////////////////////////
			//// REJECTED
			listSubCommands = new List<UltraExplorerBarItem>();
			listSubCommands.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REMOVE));
			listSubCommands.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE));
			listSubCommands.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE_ALL));

			m_htSubCommandItems.Add(RecognitionPanelItems.ITEM_STATE_REJECTED.Key, listSubCommands);


			//////////////////////////////////////////////
			//// ADAPTATION
			listSubCommands = new List<UltraExplorerBarItem>();
			listSubCommands.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_ADAPTATION_REFRESH));

			m_htSubCommandItems.Add(RecognitionPanelItems.ITEM_STATE_ADAPTATION.Key, listSubCommands);

			// apply to this panel
			this.BackColor = tabRecognition.Appearance.BackColor;
		}
		
		/// <summary>
		/// helper function for applying a uniform style to explorer bars
		/// </summary>
		/// <param name="explorerBar">bar to apply the style to</param>
		private void ApplyExplorerBarStyle(UltraExplorerBar explorerBar)
		{
            Trace.LogEnter("RecognitionQueuePanel", "ApplyExplorerBarStyle");
            explorerBar.ItemSettings.MaxLines = 2;
			explorerBar.ItemSettings.AppearancesSmall.Appearance.ForeColor = Office2007ColorTable.Colors.ButtonForeColor;
			explorerBar.ItemSettings.AppearancesSmall.Appearance.BorderColor = Color.Transparent;
			explorerBar.ItemSettings.AppearancesSmall.HotTrackAppearance.BackColor = Office2007ColorTable.Colors.ButtonHighlightGradientLight;
			explorerBar.ItemSettings.AppearancesSmall.HotTrackAppearance.BackColor2 = Office2007ColorTable.Colors.ButtonHighlightGradientDark;
			explorerBar.ItemSettings.AppearancesSmall.HotTrackAppearance.BorderColor = Office2007ColorTable.Colors.ButtonHighlightBorderGradientDark;
			explorerBar.GroupSettings.UseMnemonics	= DefaultableBoolean.True;
			explorerBar.ItemSettings.UseMnemonics	= DefaultableBoolean.True;

            // The draw filter removes the default focus rectangle from the explorer bar.
            explorerBar.DrawFilter = new InfragisticsControlNoFocusRectDrawFilter(); // remove default focus-rect 
        }

		/// <summary>
		/// helper function for varying the UI according to queue state changes
		/// </summary>
		private void UpdateRecognitionPanelState()
		{
            Trace.LogEnter("RecognitionQueuePanel", "UpdateRecognitionPanelState");
            // change visibilities of recognition grid and engine status panel
			pnlRecognitionEngineStatus.SendToBack();
			pnlRecognitionGrid.BringToFront();
			pnlRecognitionGrid.Visible = true;
		}

        /// <summary>
        /// created the dataviews for different recognition queue panel view
        /// </summary>
        private void InitializeViews()
		{
            Trace.LogEnter("RecognitionQueuePanel", "InitializeViews");
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidDelegate(InitializeViews));
                return;
            }

            // All three queue views read the same table and split it by RecognitionState. A row is
            // in the finished view for Finished, in the rejected view for Rejected, and otherwise
            // in the active view. So Queued, Converting, Recognizing, Canceling and Synchronizing
            // rows all appear under the active tab.
            m_dvActive	= new DataView(_queueManager.Queue);
			// The filter compares against the integer value of the enum, because the column holds
			// the state as a number.
			m_dvActive.RowFilter	= "RecognitionState <> " + ((Int32)OfflineRecognitionState.Finished).ToString() +
									  " AND RecognitionState <> " + ((Int32)OfflineRecognitionState.Rejected).ToString();
			m_dvActive.Sort			= "RecognitionState DESC, DictationCreationTime"; // show items currently recognized above queued ones
			// CurrentRows leaves out rows that are deleted but not yet committed.
			m_dvActive.RowStateFilter = DataViewRowState.CurrentRows;

			m_dvFinished = new DataView(_queueManager.Queue);
			m_dvFinished.RowFilter	= "RecognitionState = " + ((Int32)OfflineRecognitionState.Finished).ToString();
			m_dvFinished.Sort		= "DictationCreationTime";
			
			m_dvRejected = new DataView(_queueManager.Queue);
			m_dvRejected.RowFilter	= "RecognitionState = " + ((Int32)OfflineRecognitionState.Rejected).ToString();
			m_dvRejected.Sort		= "DictationCreationTime";

			// The adaptation view shows the local table that is refilled from folder
			// notifications, not the queue table.
			m_dvAdaptation			= new DataView(_adaptationDataTable);
			m_dvAdaptation.Sort		= "DictationFileName";

			///////////////////////////////////////////////////
			// initialize value lists for column drop downs
			ValueList valRecognitionState	= this.griRecognition.DisplayLayout.ValueLists.Add(VALUELIST_RECOGNITION_MODE);

			valRecognitionState.ValueListItems.Add((Int32)OfflineRecognitionState.Queued,		Strings.RECOGNITION_STATE_QUEUED);
			valRecognitionState.ValueListItems.Add((Int32)OfflineRecognitionState.Converting,	Strings.RECOGNITION_STATE_CONVERTING);
			valRecognitionState.ValueListItems.Add((Int32)OfflineRecognitionState.Recognizing,	Strings.RECOGNITION_STATE_RECOGNIZING);
			valRecognitionState.ValueListItems.Add((Int32)OfflineRecognitionState.Finished,		Strings.RECOGNITION_STATE_FINISHED);		
			valRecognitionState.ValueListItems.Add((Int32)OfflineRecognitionState.Rejected,		Strings.RECOGNITION_STATE_REJECTED);	
			valRecognitionState.ValueListItems.Add((Int32)OfflineRecognitionState.Canceling,	Strings.RECOGNITION_STATE_CANCELING);
			valRecognitionState.ValueListItems.Add((Int32)OfflineRecognitionState.Synchronizing, Strings.RECOGNITION_STATE_SYNCHRONIZING);

			// The draw filter receives the queue table and the progress gradient colours, so it is
			// replaced whenever a new manager is assigned.
			this.griRecognition.DrawFilter = new RecognitionGridDrawFilter(_queueManager.Queue, m_colProgressStart, m_colProgressEnd, this.griRecognition); 


			// Adapt
			ValueList valAdaptationMode	= this.griRecognition.DisplayLayout.ValueLists.Add(VALUELIST_ADAPTATION_MODE);

			// Value 2 is shown as acoustic and value 1 as vocabulary. Value 3, which is 1 + 2, is
			// shown with both names.
			valAdaptationMode.ValueListItems.Add((int)AdaptationMode.AdaptationAcoustic, Strings.TEXT_ADAPTATION_ACOUSTIC_MODE); 
			valAdaptationMode.ValueListItems.Add((int)AdaptationMode.AdaptationVocabularyExtension, Strings.TEXT_ADAPTATION_VOCABULARY_MODE);
			valAdaptationMode.ValueListItems.Add(3, String.Format("{0}, {1}", Strings.TEXT_ADAPTATION_ACOUSTIC_MODE, Strings.TEXT_ADAPTATION_VOCABULARY_MODE));
			// The active view is shown first once a queue is available.
			SwitchGridView(RecognitionView.Active);
        }

        /// <summary>
        /// initialize and applies styles to the recognition queue grid
        /// </summary>
        private void InitializeGrid()
		{
            Trace.LogEnter("RecognitionQueuePanel", "InitializeGrid");

            TemplateFormWrapper.I.CopyGridTemplate(this.griRecognition);

			this.griRecognition.UseAppStyling = true;
			this.griRecognition.StyleLibraryName		= "NEWSTYLESET";
            this.griRecognition.StyleSetName		= "FILELISTGRID";
		    
        }

		/// <summary>
		/// changes grid data source / layout to the current state
		/// </summary>
		/// <param name="recView">new data source</param>
		private void SwitchGridView(RecognitionView recView)
		{
            Trace.LogEnter("RecognitionQueuePanel", "SwitchGridView");
            // The grid is rebound, recoloured and given new task items only when the view really
            // changes. UpdateTaskItems and ApplyGridStyle still run on every call.
            if (m_actView != recView)
			{
				m_actView = recView;
                UpdateFolderPathAccessible();
                switch (m_actView)
				{
					case RecognitionView.Active:
						// Sorting is set before DataSource, because ApplySortingStyle unbinds the
						// grid.
						ApplySortingStyle(false);
						this.griRecognition.DataSource = m_dvActive;
						if (this._queueManager != null)
						{
							this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[_queueManager.Queue.ProgressDisplayColumn.ColumnName].Hidden = false;
						}

						this.griRecognition.DisplayLayout.Override.RowAppearance.BackColor = m_colActiveGridRow;
						this.griRecognition.DisplayLayout.Override.RowAlternateAppearance.BackColor = m_colActiveGridRowAlternate;

						// set appropriate ExplorerBar item group
						explRecognition.Groups[0].Items.Clear();
						foreach (UltraExplorerBarItem item in m_htSubCommandItems[RecognitionPanelItems.ITEM_STATE_ACTIVE.Key])
						{
							explRecognition.Groups[0].Items.Add(item);
						}

						ShowHideRejectedInfo(false);

						break;
					case RecognitionView.Finished:
						ApplySortingStyle(true);
						this.griRecognition.DataSource = m_dvFinished;
						if (this._queueManager != null)
						{
							this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[_queueManager.Queue.ProgressDisplayColumn.ColumnName].Hidden = true;
						}

						this.griRecognition.DisplayLayout.Override.RowAppearance.BackColor = m_colFinishedGridRow;
						this.griRecognition.DisplayLayout.Override.RowAlternateAppearance.BackColor = m_colFinishedGridRowAlternate;

						// set appropriate ExplorerBar item group
						explRecognition.Groups[0].Items.Clear();
						foreach (UltraExplorerBarItem item in m_htSubCommandItems[RecognitionPanelItems.ITEM_STATE_FINISHED.Key])
						{
							explRecognition.Groups[0].Items.Add(item);
						}

						ShowHideRejectedInfo(false);

						break;
					case RecognitionView.Rejected:
						ApplySortingStyle(true);
						this.griRecognition.DataSource = m_dvRejected;
						if (this._queueManager != null)
						{
							this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[_queueManager.Queue.ProgressDisplayColumn.ColumnName].Hidden = true;
						}

						this.griRecognition.DisplayLayout.Override.RowAppearance.BackColor = m_colRejectedGridRow;
						this.griRecognition.DisplayLayout.Override.RowAlternateAppearance.BackColor = m_colRejectedGridRowAlternate;

						// set appropriate ExplorerBar item group
						explRecognition.Groups[0].Items.Clear();
						foreach (UltraExplorerBarItem item in m_htSubCommandItems[RecognitionPanelItems.ITEM_STATE_REJECTED.Key])
						{
							explRecognition.Groups[0].Items.Add(item);
						}

						this.ClearRejectReasonInfo();
						ShowHideRejectedInfo(true);

						break;
					case RecognitionView.Adaptation:
						ApplySortingStyle(true);
						this.griRecognition.DataSource = this.m_dvAdaptation;

						// The adaptation view reuses the finished row colours.
						this.griRecognition.DisplayLayout.Override.RowAppearance.BackColor = m_colFinishedGridRow;
						this.griRecognition.DisplayLayout.Override.RowAlternateAppearance.BackColor = m_colFinishedGridRowAlternate;

						// set appropriate ExplorerBar item group
						explRecognition.Groups[0].Items.Clear();
						foreach (UltraExplorerBarItem item in m_htSubCommandItems[RecognitionPanelItems.ITEM_STATE_ADAPTATION.Key])
						{
							explRecognition.Groups[0].Items.Add(item);
						}

						ShowHideRejectedInfo(false);

						break;
				}

				try
				{
					this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[_queueManager.Queue.ProgressDisplayColumn.ColumnName].Hidden = m_actView != RecognitionView.Active; // hide progress display for finished, rejected and adapt items
				}
				catch 
				{
					//for adaption not available
				}
			}

			UpdateTaskItems();
			ApplyGridStyle();
		}

		/// <summary>
		/// apply the styles to the recognition queue grid
		/// </summary>
		private void ApplyGridStyle()
		{
            Trace.LogEnter("RecognitionQueuePanel", "ApplyGridStyle");
            if (m_actView == RecognitionView.Adaptation)
			{

                griRecognition.DisplayLayout.Bands[_adaptationDataTable.TableName].Columns[_adaptationDataTable.DictationFileNameColumn.ColumnName].Header.Caption = Strings.TEXT_FILE_NAME;
				griRecognition.DisplayLayout.Bands[_adaptationDataTable.TableName].Columns[_adaptationDataTable.AdaptationModeColumn.ColumnName].Header.Caption = Strings.TEXT_ADAPTATION_ADAPT_MODE;

				// Adaptation mode cells can be activated but not edited.
				griRecognition.DisplayLayout.Bands[_adaptationDataTable.TableName].Columns[_adaptationDataTable.AdaptationModeColumn.ColumnName].CellActivation = Activation.ActivateOnly;
				griRecognition.DisplayLayout.Bands[_adaptationDataTable.TableName].Columns[_adaptationDataTable.AdaptationModeColumn.ColumnName].ValueList = griRecognition.DisplayLayout.ValueLists[VALUELIST_ADAPTATION_MODE];

				griRecognition.DisplayLayout.Bands[_adaptationDataTable.TableName].Columns[_adaptationDataTable.AdaptationModeColumn.ColumnName].CellAppearance.TextHAlign = HAlign.Center;
            }
			else
			{
				// Hidden columns are still read by code: the path, error message and last state
				// change date are taken from row cells in the handlers.
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.ErrorMessageColumn.ColumnName].Hidden = true;
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.ProgressColumn.ColumnName].Hidden = true;
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.DictationPathColumn.ColumnName].Hidden = true;

				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.DictationFileNameColumn.ColumnName].Hidden = false;
                griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.RecognitionStateColumn.ColumnName].Hidden = false;
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.LastStateChangeDateColumn.ColumnName].Hidden = true;
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.DictationCreationTimeColumn.ColumnName].Hidden = true;
                griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.WorkstationColumn.ColumnName].Hidden = true;

                griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.RecognitionStateColumn.ColumnName].Header.Caption = Strings.TEXT_RECOGNITION_STATE;
                griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.DictationFileNameColumn.ColumnName].Header.Caption = Strings.TEXT_FILE_NAME;
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.ProgressDisplayColumn.ColumnName].Header.Caption = Strings.TEXT_PROGRESS;

				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.RecognitionStateColumn.ColumnName].ValueList = griRecognition.DisplayLayout.ValueLists[VALUELIST_RECOGNITION_MODE];
				// With a value list attached, the state column shows the localized text for its
				// integer value.
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.RecognitionStateColumn.ColumnName].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.RecognitionStateColumn.ColumnName].CellAppearance.TextHAlign = HAlign.Center;

				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.DictationFileNameColumn.ColumnName].AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
				// File names can be selected but not edited.
				griRecognition.DisplayLayout.Bands[_queueManager.Queue.TableName].Columns[_queueManager.Queue.DictationFileNameColumn.ColumnName].CellActivation = Activation.NoEdit;
			}

			griRecognition.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			griRecognition.DisplayLayout.Override.AllowDelete = DefaultableBoolean.True;
			
		}

        /// <summary>
        /// helper method for showing, hiding the sort arrow in grid header control
        /// </summary>
        /// <param name="allowSorting">flag for indicating auto sorting behavior</param>
        private void ApplySortingStyle(bool allowSorting)
		{
            Trace.LogEnter("RecognitionQueuePanel", "ApplySortingStyle", "{0}", allowSorting);
            // The grid is unbound before the header click mode changes, so callers must set
            // DataSource only after this method returns.
            this.griRecognition.SetDataBinding(null, null);

			//////////////////////////////////////////////
			// Handle Sort-Event appropriately
			try
			{
				// The handler is removed before it is conditionally added again, so it is attached
				// at most once however often the view switches.
				this.griRecognition.BeforeSortChange -= new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.OnGridBeforeSortChange);
			}
			catch 
			{
			}
			// ExternalSortSingle keeps header clicks from reordering rows. Together with the
			// cancelling BeforeSortChange handler, the active view keeps the DataView order, with
			// processing items above queued ones.
			this.griRecognition.DisplayLayout.Override.HeaderClickAction = allowSorting ? HeaderClickAction.SortSingle : HeaderClickAction.ExternalSortSingle;
			if (!allowSorting)
			{
				this.griRecognition.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.OnGridBeforeSortChange);
			}
		}

		/// <summary>
		/// prevents inadvertent sorting
		/// </summary>
		/// <param name="sender">irrelevant</param>
		/// <param name="e">event arguments</param>
		private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
		{
            Trace.LogEnter("RecognitionQueuePanel", "OnGridBeforeSortChange");
            e.Cancel = true;
		}


		/// <summary>
		/// Shows or hides the rejected dictation information section
		/// </summary>
		/// <param name="show"></param>
		private void ShowHideRejectedInfo(bool show)
        {
            Trace.LogEnter("RecognitionQueuePanel", "ShowHideRejectedInfo", "{0}", show);
            // The grid height changes only when the group box visibility actually flips. Calling
            // this twice with the same flag must not shrink or grow the grid a second time.
            if (this.grbRejectInfo.Visible != show)
			{
				if (show)
				{
					this.griRecognition.Height = this.griRecognition.Height - this.grbRejectInfo.Height;
				}
				else
				{
					this.griRecognition.Height = this.griRecognition.Height + this.grbRejectInfo.Height;
				}

				this.grbRejectInfo.Visible = show;
			}
		}

		/// <summary>
		/// Global event for notifier outside to handle
		/// </summary>
		public event VoidDelegate ShowSRSettings;

		/// <summary>
		/// Raises the <see cref="ShowSRSettings"/> event.
		/// </summary>
		private void OnShowSRSettings()
        {
            Trace.LogEnter("RecognitionQueuePanel", "OnShowSRSettings");
            if (ShowSRSettings != null)
			{
				ShowSRSettings();
			}
		}

		/// <summary>
		/// Global event for notifier outside to handle
		/// </summary>
		public event VoidDelegate RowsSelected;

		/// <summary>
		/// removes all finished items from the queue
		/// </summary>
		private void ClearFinishedRows()
        {
            Trace.LogEnter("RecognitionQueuePanel", "ClearFinishedRows");
            try
			{
				// The paths are gathered first and removed in one call. This keeps the loop index
				// independent of rows leaving the view.
				int numItems = this.m_dvFinished.Count;
				List<String> lPath = new List<String>(numItems);
				List<DateTime> lLastStateChangeDate = new List<DateTime>(numItems);

				for (int i = 0; i < numItems; i++)
				{
					DSRecognitionQueue.QueueRow r = (this.m_dvFinished[i].Row as DSRecognitionQueue.QueueRow);

					// only if this is a QueueRow
					if (r != null)
					{
						// Both lists are filled inside the same check, so path i and date i always
						// belong to the same row.
						lPath.Add(r.DictationPath);
						lLastStateChangeDate.Add(System.Convert.ToDateTime(r.LastStateChangeDate));	
					}
				}

				QueueManager.Remove(lPath, OfflineRecognitionView.Finished, lLastStateChangeDate, false);		
			}
			catch 
			{
			}
		}

        /// <summary>
        /// Clear the selected rows
        /// </summary>
        public void ClearRowsSelection()
        {
            Trace.LogEnter("RecognitionQueuePanel", "ClearRowsSelection");
            griRecognition.SelectedRows.Clear();           
        }

		/// <summary>
		/// general method for grid item deletion
		/// </summary>
		/// <param name="g">grid instance to use</param>
		/// <param name="remove">flag indicating definitive deletion / requeue</param>
		private void DeleteSelectedRows(Infragistics.Win.UltraWinGrid.UltraGrid g, bool remove)
		{
            Trace.LogEnter("RecognitionQueuePanel", "DeleteSelectedRows", "{0}", remove);
            OfflineRecognitionView viewType;
			object dataSource = griRecognition.DataSource;
			// The view type is found by comparing the bound object with the three DataViews by
			// reference. Any other data source, such as the adaptation view, removes nothing.
			if (dataSource == m_dvActive)
			{
				viewType = OfflineRecognitionView.Active;
			}
			else if (dataSource == m_dvFinished)
			{
				viewType = OfflineRecognitionView.Finished;
			}
			else if (dataSource == m_dvRejected)
			{
				viewType = OfflineRecognitionView.Rejected;
			}
			else
			{
				return;
			}

			try
			{
				List<String> lPath					= new List<string>();
				List<DateTime> lLastStateChangeDate = new List<DateTime>();

                UltraGridRow rw = null;
                for (int i = 0; i < g.Selected.Rows.Count; i++)
				{
                    rw = null;

                    try
                    {
                        rw = g.Selected.Rows[i];
                    }
                    catch
                    {
                        rw = null;
                    }
					
					// only handle UltraGridRows
					// reject header rows
					if (rw != null)
					{
						// Rows in Converting, Recognizing, Canceling or Synchronizing are skipped
						// without notice. Only the deletable rows reach Remove.
						OfflineRecognitionState state = (OfflineRecognitionState)(rw.Cells[_queueManager.Queue.RecognitionStateColumn.ColumnName].Value);

						if(IsSelectedRowDeletable(state))
						{
							lPath.Add(rw.Cells[_queueManager.Queue.DictationPathColumn.ColumnName].Text);
							// The date is read back from the cell's display text and parsed with
							// the current culture. Its index always matches the path added just
							// before it.
							lLastStateChangeDate.Add(System.Convert.ToDateTime(rw.Cells[_queueManager.Queue.LastStateChangeDateColumn.ColumnName].Text));
						}
					}
				}

				// ask the queue manager
				this.QueueManager.Remove(lPath, viewType, lLastStateChangeDate, true);		
			}
			catch 
			{
			}
			// The reject info is cleared even when collecting or removing the rows throws, since
			// the catch above swallows the exception.
			if (viewType == OfflineRecognitionView.Rejected)
			{
				this.ClearRejectReasonInfo();
			}
		}

		/// <summary>
		/// check whether a rows state allow removing operation
		/// </summary>
		/// <param name="offlineRecognitionState">state of const <see cref="Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.OfflineRecognitionState" />to test</param>
		/// <returns>flag for indicating removing operation possible</returns>
		private bool IsSelectedRowDeletable(OfflineRecognitionState offlineRecognitionState)
        {
            Trace.LogEnter("RecognitionQueuePanel", "IsSelectedRowDeletable");
            // Queued, Finished and Rejected rows may be removed. Every other state, including any
            // unlisted value, returns false.
            switch (offlineRecognitionState)
			{	
				case OfflineRecognitionState.Queued:
					return true;
				case OfflineRecognitionState.Finished:
				case OfflineRecognitionState.Rejected:
					return true;
				case OfflineRecognitionState.Converting:
				case OfflineRecognitionState.Recognizing:
				case OfflineRecognitionState.Canceling:
				case OfflineRecognitionState.Synchronizing:
				default:
					return false;
			}
		}

        /// <summary>
        /// rerecognises the speciefic dictation instance
        /// </summary>
        /// <param name="dictationPaths">list of paths to the wave files</param>
        /// <param name="lastChangeDates">list of last change date information</param>
        private void RequeueDictations(String[] dictationPaths, DateTime[] lastChangeDates)
		{
            Trace.LogEnter("RecognitionQueuePanel", "RequeueDictations");
            Form parentForm = this.FindForm();
			Cursor parentCursor = parentForm.Cursor;

            if (parentForm != null)
			{
				parentForm.Cursor = Cursors.WaitCursor;
			}
			// The wait cursor is restored in finally, even when requeueing throws.
			try
			{
				QueueManager.RequeueRejectedItem(dictationPaths, lastChangeDates);
			}
			finally
			{
				if (parentForm != null)
				{
					parentForm.Cursor = parentCursor;
				}
			}
		}

        /// <summary>
        /// rerecognises all dictations
        /// </summary>
        private void RequeueDictationsAll()
		{
            Trace.LogEnter("RecognitionQueuePanel", "RequeueDictationsAll");
            if (this.m_dvRejected == null)
			{
				return;
			}

			// The arrays are sized from the view at this moment, and each index pairs one path
			// with its date.
			String[] dictationPaths = new String[m_dvRejected.Count];
			DateTime[] dictationLastChangeDates = new DateTime[m_dvRejected.Count];

			for (int i = 0; i < dictationPaths.Length; i++)
			{
				dictationPaths[i] = m_dvRejected[i].Row[_queueManager.Queue.DictationPathColumn.ColumnName].ToString();
				// The date is converted through its string form, so parsing uses the current
				// culture.
				dictationLastChangeDates[i] = System.Convert.ToDateTime(m_dvRejected[i].Row[_queueManager.Queue.LastStateChangeDateColumn.ColumnName].ToString());
			}

			this.RequeueDictations(dictationPaths, dictationLastChangeDates);
		}

        /// <summary>
        /// cancels asynchronous recognition of the currently processed item
        /// </summary>
        private void CancelAsyncRecognition()
        {
            Trace.LogEnter("RecognitionQueuePanel", "CancelAsyncRecognition");
        }

        /// <summary>
        /// resumes the previously paused asynchronous recognition process
        /// </summary>
        private void ResumeAsyncRecognition()
        {
            Trace.LogEnter("RecognitionQueuePanel", "ResumeAsyncRecognition");
        }

        /// <summary>
        /// update UI elements of stop / start resume action
        /// </summary>
        private void UpdateStartStopQueueItem()
        {
            Trace.LogEnter("RecognitionQueuePanel", "UpdateStartStopQueueItem");
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidDelegate(UpdateStartStopQueueItem), null);
                return;
            }

            UltraExplorerBarItem item = this.StartStopQueueItem;
            Boolean stopped = (QueueManager == null) || !QueueManager.IsQueueRunning;
            item.Text = stopped ? Strings.TEXT_START_RECOGNITION_QUEUE : Strings.TEXT_STOP_RECOGNITION_QUEUE;
			item.Settings.AppearancesSmall.Appearance = stopped ? _queueStoppedAppearance : _queueStartedAppearance;

			if(QueueManager == null )
			{
				item.Settings.Enabled = DefaultableBoolean.False;
			}
			else
			{
				Boolean enabled = true;
				if (stopped)
				{			
					// While the queue is stopped, starting needs an available speech engine and at
					// least one active item. For example, with the engine enabled and ActiveCount
					// 0, the item stays disabled.
					enabled = IsSrAvailableAndEnabled && QueueManager.ActiveCount != 0;
				}
				else
				{
					// While the queue is running, the item is enabled only when StopType is
					// Cancel, which is the same condition under which the click handler calls
					// Stop.
					enabled =  QueueManager.IsQueueRunning && (QueueManager.StopType == OfflineRecognitionQueueStopType.Cancel );
				}
				item.Settings.Enabled = enabled ? DefaultableBoolean.True : DefaultableBoolean.False;
				// Adaptation can be launched only while the queue is stopped and the engine is
				// available and enabled.
				StartAdaptationItem.Settings.Enabled = stopped && this.IsSrAvailableAndEnabled ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
			UpdateTaskItems();

		}

		/// <summary>
		/// Helperproperty for accessing start/stop queue functionality item
		/// </summary>
		private UltraExplorerBarItem StartStopQueueItem
		{
			get
			{
				// The key set in the designer must equal this descriptor key, or the lookup finds
				// no item.
				return this.explActions.Groups[0].Items[RecognitionPanelItems.ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION.Key];
			}
		}

		private UltraExplorerBarItem StartAdaptationItem
		{
			get
			{
				return this.explActions.Groups[0].Items[RecognitionPanelItems.ITEM_ACTION_START_ADAPTATION.Key];
			}
		}

		/// <summary>
		/// update availablility of task items according to the current state
		/// </summary>
		private void UpdateTaskItems()
		{
			Trace.LogEnter("RecognitionQueuePanel", "UpdateTaskItems");
			if (this.InvokeRequired)
            {
                this.Invoke(new VoidDelegate(UpdateTaskItems), null);
                return;
            }

			int numSelected = griRecognition.SelectedRows.Count;

			////////////////////////////////////////////////
			// REJECT
			if (explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE.Key) &&
                explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE_ALL.Key) &&
                explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REMOVE.Key))
            {
				UltraExplorerBarItem reject			= explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE.Key];
				UltraExplorerBarItem rejectAll		= explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE_ALL.Key];
				UltraExplorerBarItem rejectDelete	= explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_REJECTED_REMOVE.Key];

				reject.Settings.Enabled		= numSelected > 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
				// Requeue-all needs only some rows in the current view, not a selection.
				rejectAll.Settings.Enabled	= griRecognition.Rows.Count > 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
				rejectDelete.Settings.Enabled = numSelected > 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
			}

			////////////////////////////////////////////////
			// FINISHED
			if (explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_FINISHED_CLEAR.Key))
			{
				explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_FINISHED_CLEAR.Key].Settings.Enabled = griRecognition.Rows.Count > 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
			}

			////////////////////////////////////////////////
			// ACTIVE // activity only allowed for the top most entry (= current recognition)
			if (explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_ACTIVE_REMOVE.Key))
			{
				// With exactly one row selected, removal depends on that row's state. With several
				// rows selected the item stays enabled, and DeleteSelectedRows later skips the
				// rows that cannot be removed.
				bool ret = true;
				if (numSelected == 1)
				{
					OfflineRecognitionState state = (OfflineRecognitionState)(griRecognition.SelectedRows[0].Cells[_queueManager.Queue.RecognitionStateColumn.ColumnName].Value);
					ret = IsSelectedRowDeletable(state);
				}
				explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_ACTIVE_REMOVE.Key].Settings.Enabled = (numSelected > 0) && ret ? DefaultableBoolean.True : DefaultableBoolean.False;
			}

			////////////////////////////////////////////////
			// ADAPTATION
			if (explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_ADAPTATION_REFRESH.Key))
			{
				// Refresh is available only while the queue is not running and the engine is
				// available and enabled.
				explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_ADAPTATION_REFRESH.Key].Settings.Enabled =
					(QueueManager == null || !QueueManager.IsQueueRunning) && IsSrAvailableAndEnabled ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
		}

		/// <summary>
		/// called for easier usage of shortcut key activation
		/// </summary>
		public void EnableTabStop()
        {
            Trace.LogEnter("RecognitionQueuePanel", "EnableTabStop");
            griRecognition.TabStop = true;
			tabRecognition.TabStop = true;

			this.TabStop = true;
		}

		/// <summary>
		/// handles click event of the ACTIVE context menu item for stopping recognition processing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_btnActiveStopRecognition_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "m_btnActiveStopRecognition_Click");
            CancelAsyncRecognition();
		}

		/// <summary>
		/// handles click event of the ACTIVE context menu item for resuming recognition processing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_btnActiveResume_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "m_btnActiveResume_Click");
            ResumeAsyncRecognition();
		}

		/// <summary>
		/// handles click event of the FINISHED context menu item for clearing all finished items from queue list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_btnFinishedClear_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "m_btnFinishedClear_Click");
            ClearFinishedRows();
		}

		/// <summary>
		/// requeues the selected rejected items for recognition once more
		/// </summary>
		private void RequeueDictations()
        {
            Trace.LogEnter("RecognitionQueuePanel", "RequeueDictations");
            String[] paths = new String[griRecognition.Selected.Rows.Count];
			DateTime[] lastChangDates = new DateTime[griRecognition.Selected.Rows.Count];

			// The paths and dates follow the order of the selected rows, one pair per row.
			for (int i = 0; i < paths.Length; i++)
			{
				paths[i] = griRecognition.Selected.Rows[i].Cells[_queueManager.Queue.DictationPathColumn.ColumnName].Text;
				lastChangDates[i] = System.Convert.ToDateTime(griRecognition.Selected.Rows[i].Cells[_queueManager.Queue.LastStateChangeDateColumn.ColumnName].Text);
			}

			this.RequeueDictations(paths, lastChangDates);
		}

		/// <summary>
		/// removes the selected items of the ACTIVE view
		/// </summary>
		private void RemoveActiveSelectedItem()
        {
            Trace.LogEnter("RecognitionQueuePanel", "RemoveActiveSelectedItem");
            DeleteSelectedRows(griRecognition, true);
		}

		/// <summary>
		/// handles click event of the ACTIVE context menu item for stopping recognition processing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_activeStopRecognitionMenuItem_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "m_activeStopRecognitionMenuItem_Click");
            CancelAsyncRecognition();
		}

		/// <summary>
		/// handles click event of the ACTIVE context menu item for resuming recognition processing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_activeResumeRecognitionMenuItem_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "m_activeResumeRecognitionMenuItem_Click");
            ResumeAsyncRecognition();
		}

		/// <summary>
		/// delete selected rejected item with it's wave file
		/// </summary>
		private void DeleteRejectedItem()
        {
            Trace.LogEnter("RecognitionQueuePanel", "DeleteRejectedItem");
            DeleteSelectedRows(griRecognition, false);
		}

		/// <summary>
		/// clears reject reason information
		/// </summary>
		private void ClearRejectReasonInfo()
		{
            Trace.LogEnter("RecognitionQueuePanel", "ClearRejectReasonInfo");
            this.lblRejectedDictationPath.Text = "";
            this.lblRejectionReason.Text = "";
		}
        #region Event handlers

        /// <summary>
        /// ExplRecognition_ActiveItemChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExplRecognition_ActiveItemChanged(object sender, ItemEventArgs e)
		{
            Trace.LogEnter("RecognitionQueuePanel", "ExplRecognition_ActiveItemChanged");
            if (e.Item != null)
			{
				// Activating an explorer item returns keyboard focus to the grid.
				this.griRecognition.Focus();
			}
		}

        /// <summary>
        /// handle exploreer bar actions
        /// </summary>
        /// <param name="sender">irrelevant</param>
        /// <param name="e">event arguments</param>
        private void ExplRecognition_ItemClick(object sender, ItemEventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "HandleExplRecognitionClick");
            // Only commands from the first group are handled here.
            if (e.Item.Group.Index == 0) // only use this for the first explorer bar
			{
				String key = e.Item.Key;

				///////////////////////////////////////////////////
				// active
				if (key == RecognitionPanelItems.ITEM_COMMAND_ACTIVE_REMOVE.Key)
				{
					this.RemoveActiveSelectedItem();
					return;
				}

				///////////////////////////////////////////////////
				// finished
				if (key == RecognitionPanelItems.ITEM_COMMAND_FINISHED_CLEAR.Key)
				{
					this.ClearFinishedRows();
					return;
				}

				///////////////////////////////////////////////////
				// rejected
				if (key == RecognitionPanelItems.ITEM_COMMAND_REJECTED_REMOVE.Key)
				{
					this.DeleteRejectedItem();
					this.ClearRejectReasonInfo();
					return;
				}

				if (key == RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE.Key)
				{	
					this.RequeueDictations();

                    //change the situation of button
                    OnGridAfterSelectChange(sender, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
                    return;
				}

				if (key == RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE_ALL.Key)
				{
					this.RequeueDictationsAll();

                    //change the situation of button
					OnGridAfterSelectChange(sender, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
                    return;
				}

				///////////////////////////////////////////////////
				// adapt
				if (key == RecognitionPanelItems.ITEM_COMMAND_ADAPTATION_REFRESH.Key)
				{
					using (TransparentProgress transparentProgress = new TransparentProgress())
					{
						transparentProgress.RestorePositionInFirstPaint = false;
						transparentProgress.StartPosition  = FormStartPosition.CenterParent;
						transparentProgress.Icon  = this.ParentForm.Icon;						
						transparentProgress.CancelButtonVisible = false;
						transparentProgress.ProgressBarVisible = true;

						RefreshAdaptationDictationsThreadParam param = new RefreshAdaptationDictationsThreadParam();
						param.ProgressForm =  transparentProgress;

						// The worker starts before ShowDialog, and the modal progress form blocks
						// the UI until the dialog returns. The using block then disposes the form.
						Thread refreshThread = new Thread(new ParameterizedThreadStart(CollectDictationsForAdaptationInThread));
						refreshThread.Priority = ThreadPriority.BelowNormal;

						refreshThread.Name = "CollectDictationsForAdaptationThread";
						// As a background thread it does not keep the process alive on exit.
						refreshThread.IsBackground = true;
						// The UI cultures are copied so that strings and formatting produced on
						// the worker match the UI thread.
						refreshThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
						refreshThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
						refreshThread.Start(param);

						transparentProgress.ShowDialog(this.ParentForm);
					}
				}
			}
		}

        /// <summary>
        /// Execute the CollectDictationsForAdaptation on background thread
        /// </summary>
        /// <param name="threadParam"></param>
        private void CollectDictationsForAdaptationInThread(object threadParam)
        {
            RefreshAdaptationDictationsThreadParam realParam = (RefreshAdaptationDictationsThreadParam)threadParam;

            try
            {
                // The content-changed handler is detached while the folder is collected. The
                // finally block reattaches it even if collecting throws.
                try
                {
                    // remove monitoring notification of adaptation folder content
                    this._adaptationManager.AdaptationFolderContentChanged -= new AdaptationFolderMonitor.AdaptationFolderContentChangedEventHandler(AdaptationFolderMonitor_AdaptationFolderContentChanged);
                }
                catch
                {
                }
                realParam.ProgressForm.Begin();
                // collect dictations in adaptation folder + update adaptation queue list
                _adaptFolderMonitor.CollectDictations(realParam, false);
            }
            finally
            {
                // add monitoring notification of adaptation folder content
                this._adaptationManager.AdaptationFolderContentChanged += new AdaptationFolderMonitor.AdaptationFolderContentChangedEventHandler(AdaptationFolderMonitor_AdaptationFolderContentChanged);
                // End is called in finally, so the progress form is ended whether collection
                // succeeds or fails.
                realParam.ProgressForm.End();
            }
        }

        /// <summary>
        /// avoids user inference with expand/collapsing of explorer bar groups
        /// </summary>
        /// <param name="sender">irrelevant</param>
        /// <param name="e">event arguments</param>
        private void OnGroupExpandCollapseChange(object sender, CancelableGroupEventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "OnGroupExpandCollapseChange");
            // Expanding and collapsing are always cancelled, so both groups stay in a fixed
            // layout.
            e.Cancel = true;
        }

        /// <summary>
        /// handles grid selection event in order to update queue panel actions accordingly
        /// </summary>
        /// <param name="sender">irrelevant</param>
        /// <param name="e">event arguments</param>
        private void OnGridAfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "OnGridAfterSelectChange");
            // AfterSelectChange also fires for cell and column selection. Only row selection
            // changes task states or reject info.
            if (e.Type != typeof(UltraGridRow))
			{
				return; // column value selection
			}

			//////////////////////////////////////////////////////////
			// important events:
			// (1) selected item count = 0 --> deactivate Tasks and Option buttons
			// (2) selected item count > 0	--> hightlight buttons
			int numSelected = this.griRecognition.SelectedRows.Count;

			/////////////////////////////////////////////////////////
			// update task item availability
			UpdateTaskItems();
			
			///////////////////////////////////////////////////
			// (3) Rejected-View	--> show selected item's reject reason 
			if (m_actView == RecognitionView.Rejected)
			{
				if (numSelected == 0)
				{
					// no (row) selected | deselecting elements | change views
					ClearRejectReasonInfo();
				}
				else if (numSelected == 1)
				{
					// With exactly one rejected row selected, its path and its stored error
					// message are shown. These columns are hidden in the grid but still hold the
					// values.
					this.lblRejectedDictationPath.Text = String.Format(Strings.TEXT_REJECTED_DICTATION_PATH, this.griRecognition.SelectedRows[0].Cells[_queueManager.Queue.DictationPathColumn.ColumnName].Value.ToString());
					this.lblRejectionReason.Text = String.Format(Strings.TEXT_REJECTION_REASON, this.griRecognition.SelectedRows[0].Cells[_queueManager.Queue.ErrorMessageColumn.ColumnName].Value.ToString());
				}
				else if (numSelected > 1)
				{
					this.lblRejectedDictationPath.Text = Strings.TEXT_REJECTION_MULTIPLE_DICT_SELECTED;					
					this.lblRejectionReason.Text = "";					
				}
			}
			else
			{
				// RowsSelected is raised only outside the rejected view, and only when at least
				// one row is selected.
				if (numSelected > 0 && this.RowsSelected != null)
				{
					this.RowsSelected();
				}

				this.ClearRejectReasonInfo();
			}
		}

		/// <summary>
		/// Helper property indicating special engine states. Only percolated by the parent.
		/// </summary>
		public AdaptationFolderMonitor AdaptationFolderMonitor
		{
			get
			{
				return _adaptFolderMonitor;
			}
		}

		/// <summary>
		/// Helper property indicating special engine states. Only percolated by the parent.
		/// </summary>
		public bool IsSrAvailableAndEnabled
		{
			// The getter is private. Only the parent sets this value, and every set refreshes the
			// start/stop and adaptation items.
			private get
			{
				return _isSrAvailableAndEnabled;
			}
			set
			{
				_isSrAvailableAndEnabled = value;
				UpdateStartStopQueueItem();
			}
		}

		/// <summary>
		/// Helper property handling recognition queue functionality requested by the panel, injected by the parent.
		/// </summary>
		public QueueManager QueueManager
		{
			private get
			{
				return _queueManager;
			}
			set
			{
				_queueManager = value;
				// recreate controls with new data source
				InitializeViews();

				// Content changes can change ActiveCount, and the enabled state of start/stop
				// depends on it.
				_queueManager.QueueContentChanged += delegate (object sender, QueueItemChangedEventArgs e)
                {
                    UpdateStartStopQueueItem();
                }; // update QueueManager info when content has changed

				_queueManager.QueueStateChange += new TemplatedVoidDelegate<OfflineRecognitionQueueState>(QueueManager_QueueStateChange);
				_queueManager.QueueStopping += new QueueManager.StopOfflineQueueDelegate(_queueManager_QueueStopping);
				_queueManager.ProfileRestoreFailed += new TemplatedVoidDelegate<ProfileRestoreException>(_queueManager_ProfileRestoreFailed);
			}
		}

		/// <summary>
		/// Property indicating if the QueueStopDialog is currently displayed
		/// </summary>
		public FrmTaskDialog DisplayedAdvancedMessageBox
		{
            // Callers can check this to see whether the stop dialog is currently open.
            get { return _displayedAdvancedMessageBox; }
		}

		/// <summary>
		/// Triggers the AdaptationFolder-monitoring
		/// </summary>
		public void StartAdaptationFolderMonitoring()
		{
            Trace.LogEnter("RecognitionQueuePanel", "StartAdaptationFolderMonitoring");
            // The monitor exists only after OnParentChanged has found a parent form. Until then
            // the start request is stored and replayed there.
            if (_adaptFolderMonitor != null)
			{
				_adaptFolderMonitor.Start();
			}
			else
			{
				_startAdaptFolderMonitorAtCreation = true;
			}
		}

		/// <summary>
		/// Routine for handling of the QueueManager Stop-event. This event is raised by the QM to ask explicitly
		/// what the user wants to do with the recognition in progress.
		/// </summary>
		/// <returns>The state the user wants to end the recognition in, </returns>
		private OfflineRecognitionQueueStopType _queueManager_QueueStopping()
        {
            Trace.LogEnter("RecognitionQueuePanel", "_queueManager_QueueStopping");
            // The field exposes the open dialog through DisplayedAdvancedMessageBox. It is reset
            // to null in finally, so it is non-null only while the dialog is shown.
            FrmTaskDialog msgBox = _displayedAdvancedMessageBox = new FrmTaskDialog();
			try
			{
				msgBox.Title = Strings.TEXT_STOP_OFFLINE_RECOGNITION;
				msgBox.Message = Strings.TEXT_STOP_OFFLINE_RECOGNITION_DESCRIPTION;

				msgBox.Icon = SystemIcons.Question;
				msgBox.SetButtonOptions(0, Strings.TEXT_ABORT_CURRENT_RECOGNITION, Strings.TEXT_ABORT_CURRENT_RECOGNITION_DESCRIPTION, (int)DialogResult.Abort, null);
				msgBox.SetButtonOptions(1, Strings.TEXT_WAIT_UNTIL_CURRENT_RECOGNITION_IS_FINISHED, Strings.TEXT_WAIT_UNTIL_CURRENT_RECOGNITION_IS_FINISHED_DESCRIPTION, (int)DialogResult.Yes, null);
				msgBox.SetButtonOptions(2, Strings.TEXT_DO_NOT_TURN_OFF_OFFLINE_RECOGNITION, Strings.TEXT_DO_NOT_TURN_OFF_OFFLINE_RECOGNITION_DESCRIPTION, (int)DialogResult.No, null);
				// The first option, aborting the current recognition, is preselected.
				msgBox.SelectButton(0);

				msgBox.IsCancelable = true; // Exit with ESC or Alt + F4
				DialogResult result = (DialogResult)msgBox.ShowDialog(this);

				// Abort maps to Abort and Yes maps to Wait. No, ESC, Alt+F4 and any other result
				// all map to Cancel, which keeps recognition running.
				switch (result)
				{
					case DialogResult.Abort:
						return OfflineRecognitionQueueStopType.Abort;
					case DialogResult.Yes:
						return OfflineRecognitionQueueStopType.Wait;
					default:
						return OfflineRecognitionQueueStopType.Cancel;
				}
			}
            finally
            {
				if(msgBox != null)
				{
					msgBox.Dispose();
				}

				//reset _displayedAdvancedMessageBox
				_displayedAdvancedMessageBox = null;
            }
		}

		/// <summary>
		/// Registers some event-handlers with the sro, e.g. handlers for SR-status information
		/// </summary>
		private void RegisterAdaptationManagerEvents()
        {
            Trace.LogEnter("RecognitionQueuePanel", "RegisterAdaptationManagerEvents");
            try
			{
				// Removing before adding keeps the handler attached once, even if OnParentChanged
				// runs several times.
				_adaptationManager.AdaptationFolderContentChanged -= new AdaptationFolderMonitor.AdaptationFolderContentChangedEventHandler(AdaptationFolderMonitor_AdaptationFolderContentChanged);// remove event handler if already exists
			}
			catch 
			{
			}
			_adaptationManager.AdaptationFolderContentChanged += new AdaptationFolderMonitor.AdaptationFolderContentChangedEventHandler(AdaptationFolderMonitor_AdaptationFolderContentChanged);
		}

		private void RegisterAdaptationMonitorEvents()
        {
            Trace.LogEnter("RecognitionQueuePanel", "RegisterAdaptationMonitorEvents");
            try
			{
				// Same pattern: remove, then add, so each monitor event calls this panel at most
				// once.
				_adaptFolderMonitor.AdaptationFolderContentChanged -= new AdaptationFolderMonitor.AdaptationFolderContentChangedEventHandler(AdaptationFolderMonitor_AdaptationFolderContentChanged);// remove event handler if already exists
			}
			catch 
			{
			}
            // remove event handler if already exists
            try
            {
                _adaptFolderMonitor.AdaptationFolderNotAvailable -= new Action<String>(AdaptationFolderMonitor_AdaptationFolderNotAvailable);
            }
            catch
            {
            }
            
			// add event handler
			_adaptFolderMonitor.AdaptationFolderContentChanged += new AdaptationFolderMonitor.AdaptationFolderContentChangedEventHandler(AdaptationFolderMonitor_AdaptationFolderContentChanged);
			_adaptFolderMonitor.AdaptationFolderNotAvailable += new Action<String>(AdaptationFolderMonitor_AdaptationFolderNotAvailable);
		}

		/// <summary>
		/// Handles any error ocurring durinf profile restoration which breaks the recognition
		/// </summary>
		/// <param name="exception"></param>
		private void _queueManager_ProfileRestoreFailed(ProfileRestoreException exception)
        {
            Trace.LogEnter("RecognitionQueuePanel", "_queueManager_ProfileRestoreFailed");
            FrmMessageWithDisableChk frmMsg = new FrmMessageWithDisableChk();
			frmMsg.CheckBoxText = null; // disable check box

			frmMsg.Message = exception.LocalizedMessage;
			
			// A fatal error is shown modally, while a warning is shown modelessly and does not
			// block the caller.
			if (exception.IsFatalError)
			{
				frmMsg.Title = SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE; // provide title string with fatal errors
				frmMsg.Icon =SystemIcons.Error;
				frmMsg.ShowDialog(this.FindForm());
			}
			else
			{
				frmMsg.Title = Common.Resources.CommonStrings.WARNING;
				frmMsg.Icon = SystemIcons.Warning;
				frmMsg.Show(this.FindForm());
			}
		}

		/// <summary>
		/// update UI / grid elements for queue activity change
		/// </summary>
		/// <param name="queueState">state of queue</param>		
		private void QueueManager_QueueStateChange(OfflineRecognitionQueueState queueState)
        {
            Trace.LogEnter("RecognitionQueuePanel", "QueueManager_QueueStateChange", "{0}", queueState);
            //Align label appearance and text to respective SR-engine status
            setSRInfoLabelAppearance(queueState);
			setSRInfoLabelText(queueState);

			focusParentFormIfNeeded(queueState);
			
			UpdateStartStopQueueItem();
		}

		/// <summary>
		/// Keyboard focus needed after Abort operation
		/// </summary>
		/// <param name="queueState"></param>
		private void focusParentFormIfNeeded(OfflineRecognitionQueueState queueState)
        {
            Trace.LogEnter("RecognitionQueuePanel", "focusParentFormIfNeeded", "{0}", queueState);
            try
			{
				// Only the Aborted state returns focus to the hosting form.
				if (queueState == OfflineRecognitionQueueState.Aborted && this != null) 
				{ 				
					// Find is necessary to locate the form in which this panel is embedded		
					this.FindForm()?.Focus();
				}
			}
            catch (Exception ex1)
            {
                Trace.LogError(ex1);
            }

		}

		/// <summary>
		/// Sets display text on the label depending on SR engine state
		/// </summary>
		/// <param name="queueState"></param>
		private void setSRInfoLabelText(OfflineRecognitionQueueState queueState)
        {
            Trace.LogEnter("RecognitionQueuePanel", "setSRInfoLabelText", "{0}", queueState);
            try
			{
				switch (queueState)
				{
					case OfflineRecognitionQueueState.Processing:
						this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_IS_IN_PROGESS;
						break;
					case OfflineRecognitionQueueState.Idle:
						// Set the SR info-label (on top) with info about the finished items in the current Queue-Manager-process
						// Ex: Finished 5 items, rejected 1 item.
						this.lblSrInformation.Text = string.Format(Strings.OFFLINE_RECOGNITION_QUEUE_FINISHED, this.QueueManager.NumOfFinishedItemsInCurrentProcess, this.QueueManager.NumOfRejectedItemsInCurrentProcess);	
						break;
					case OfflineRecognitionQueueState.FinishedWithError:
						this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_FINISHED_WITH_ERROR;
						break;
					case OfflineRecognitionQueueState.Aborted:
						this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_ABORTED;
						break;
					case OfflineRecognitionQueueState.Aborting:
						this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_ABORTING;
						break;
					case OfflineRecognitionQueueState.DragonCrashed:
						this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_DRAGON_CRASHED;
						break;
					case OfflineRecognitionQueueState.DragonNotFound:			
						this.lblSrInformation.Text = Zentevik.GALNENIA.SpeechExec.Recognition.Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR;
						break;
					case OfflineRecognitionQueueState.DragonInUse:
						this.lblSrInformation.Text = Zentevik.GALNENIA.SpeechExec.Recognition.Resources.RecognitionErrorStrings.OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE;
						break;
				}
			}
            catch (Exception ex1)
            {
                Trace.LogError(ex1);
            }
		}

		/// <summary>
		/// Sets the label appearance depending on SR engine state
		/// </summary>
		/// <param name="queueState"></param>
		private void setSRInfoLabelAppearance(OfflineRecognitionQueueState queueState)
        {
            Trace.LogEnter("RecognitionQueuePanel", "setSRInfoLabelAppearance", "{0}", queueState);
            try
			{
				// For better code readability.
				AppearanceBase labelAppearance = this.lblSrInformation.Appearance;
				AppearanceBase fillerLabelAppearance = lblSrInformationFiller.Appearance;

				// The foreground colour and the filler gradient end are reset on every call before
				// the state-specific colours are applied.
				labelAppearance.ForeColor = Color.White;
				fillerLabelAppearance.BackColor2 = Color.Transparent;
				
				switch (queueState)
				{
					case OfflineRecognitionQueueState.Processing:
						labelAppearance.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.ForeColor;
						labelAppearance.BackColor = fillerLabelAppearance.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.WarningForeColorOnLightBackground;
						break;
					case OfflineRecognitionQueueState.Idle:
						labelAppearance.BackColor = fillerLabelAppearance.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.ProgressCompleteGreenColor;
						break;
					case OfflineRecognitionQueueState.Ready:
						// In ready state we don't display any color in sr-info view
						break;
					// Every state not listed above, including the error, abort and engine states,
					// gets the error colour.
					default:
						labelAppearance.BackColor = fillerLabelAppearance.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.ErrorForeColorOnLightBackground;
						break;
				}
			}
            catch (Exception ex1)
            {
                Trace.LogError(ex1);
            }
		}

		private void AdaptationFolderMonitor_AdaptationFolderNotAvailable(String folderPath)
        {
            Trace.LogEnter("RecognitionQueuePanel", "AdaptationFolderMonitor_AdaptationFolderNotAvailable", "{0}", folderPath);
            // This stays false until the next content notification sets it back to true.
            _isFolderPathAccessible = false;
            this.UpdateFolderPathAccessible();
            
        }

        private void UpdateFolderPathAccessible()
        {
            Trace.LogEnter("RecognitionQueuePanel", "UpdateFolderPathAccessible");
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidDelegate(UpdateFolderPathAccessible));
                return;
            }

            // The not-accessible box replaces the grid only in the adaptation view. In every other
            // view the grid is shown and the box is hidden.
            if (m_actView == RecognitionView.Adaptation)
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecognitionQueuePanel));
                // The message text comes from this panel's resources and is formatted with the
                // configured adaptation folder path.
                this.lblAdpatationFolderIsNotAccessible.Text = String.Format(resources.GetString("lblAdpatationFolderIsNotAccessible.Text"), this._adaptationManager.AdaptationFolderPath);

                this.griRecognition.Visible = _isFolderPathAccessible;//false if FolderPath is InAccessible
                this.grbAdpatationFolderIsNotAccessible.Visible = !_isFolderPathAccessible;
            }
            else
            {
                this.griRecognition.Visible = true;
                this.grbAdpatationFolderIsNotAccessible.Visible = false;
            }
        }

        /// <summary>
        /// Refills the adaptation list with the current content of the adaptation folder
        /// </summary>
        /// <param name="adaptInfos"></param>
        private void AdaptationFolderMonitor_AdaptationFolderContentChanged(AdaptationInformation[] adaptInfos)
        {
            Trace.LogEnter("RecognitionQueuePanel", "AdaptationFolderMonitor_AdaptationFolderContentChanged");
            // The adaptation table is bound to the grid, so the refill must run on the UI thread.
            // Calls from other threads re-enter through Invoke.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new TemplatedVoidDelegate<AdaptationInformation[]>(AdaptationFolderMonitor_AdaptationFolderContentChanged), new object[] { adaptInfos });
                }
                catch (Exception ex1)
                {
                    ex1.ToString();
                }
                return;
            }

            // A content notification shows that the folder can be read again, so it clears the
            // not-accessible state set by AdaptationFolderNotAvailable.
            _isFolderPathAccessible = true;
            this.UpdateFolderPathAccessible();


            // refill AdaptationDataTable
            this._adaptationDataTable.Clear();
            foreach (AdaptationInformation info in adaptInfos)
            {
                this._adaptationDataTable.AddAdaptationQueueRow(info.FileName, (Int32)info.AdaptationMode);
            }

            // AcceptChanges commits the refilled rows as unchanged rather than added.
            this._adaptationDataTable.AcceptChanges();
        }
        #endregion


        #region New

        /// <summary>
        /// Raises the OnParentChanged
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {

            Trace.LogEnter("RecognitionQueuePanel", "OnParentChanged");
            base.OnParentChanged(e);

			// FormDesigner has some issues
			if (this.ParentForm != null)
			{
				// create the adaptation folder monitor
                if (!ObjectFactory.ContainsInstance<AdaptationFolderMonitor>())
                {
                    // The monitor is given the hosting form.
                    _adaptFolderMonitor = new AdaptationFolderMonitor(this.ParentForm);
                }
				else
				{
					// use the existing singleton instance
					_adaptFolderMonitor = ObjectFactory.GetInstance<AdaptationFolderMonitor>(true);
				}

                RegisterAdaptationManagerEvents();
				RegisterAdaptationMonitorEvents();
				// This replays a StartAdaptationFolderMonitoring call that came before the monitor
				// existed.
				if (_startAdaptFolderMonitorAtCreation)
				{
					StartAdaptationFolderMonitoring();
				}
			}
        }

		private void OnGridBeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "OnGridBeforeRowsDeleted");
            // The grid's own row deletion is replaced: selected rows go through DeleteSelectedRows
            // and the QueueManager, and the grid event is then cancelled. The grid therefore never
            // removes rows from the bound DataView itself. In the adaptation view
            // DeleteSelectedRows returns at once, so a delete there does nothing.
            DeleteSelectedRows(griRecognition, true); // hide base event
			// cancel row deletion
			e.Cancel = true;
		}

		/// <summary>
		/// ExplActions_ActiveItemChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExplActions_ActiveItemChanged(object sender, ItemEventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "ExplActions_ActiveItemChanged");
            if (e.Item != null)
			{
				this.griRecognition.Focus();
			}
		}

		/// <summary>
		/// handle exploreer bar actions
		/// </summary>
		/// <param name="sender">irrelevant</param>
		/// <param name="e">event arguments</param>
		private void ExplActions_ItemClick(object sender, ItemEventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "HandleExplActionsClick");
            String key = e.Item.Key;
			if (key == RecognitionPanelItems.ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION.Key)
			{
				// start/stop recognition queue
				// asynchronous Start action may cause queue stop, while the start is calling to dragon.
				// So here check that item is processed or to be processed or none of both
				if (!_queueManager.IsQueueRunning)
				{
					// start recognition queue
					try
					{
						// may throw when startup failed
                        _queueManager.PingDragon();
                        _queueManager.Start();
					}
					catch
					{
						this.ShowDragonCrashedError();
					}
				}
				else if (_queueManager.StopType == OfflineRecognitionQueueStopType.Cancel)
				{
					// stop recognition queue
					_queueManager.Stop();
				}
			}
			else if (key == RecognitionPanelItems.ITEM_ACTION_START_ADAPTATION.Key)
			{
                // Adaptation uses the same folder monitor that this panel listens to.
                AdaptationUIHelper.ShowAdaptationForm(this.ParentForm, _adaptFolderMonitor);
            }
			else if (key == RecognitionPanelItems.ITEM_ACTION_SR_SETTINGS.Key)
			{
				// open settings dialog
				OnShowSRSettings();
			}
		}

        /// <summary>
        /// Show a messageBox that Dragon recognition process crashed
        /// </summary>
        private void ShowDragonCrashedError()
        {
            Trace.LogEnter("RecognitionQueuePanel", "ShowDragonCrashedError");
            MessageBox.Show(this.FindForm(), Resources.Strings.DRAGON_CALL_RESTART_SE, SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// TabRecognition SelectedTabChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabRecognition_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "tabRecognition_SelectedTabChanged");
            if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_ACTIVE.Key)
            {
                SwitchGridView(RecognitionView.Active);
            }
            else if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_FINISHED.Key)
            {
                SwitchGridView(RecognitionView.Finished);
            }
            else if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_REJECTED.Key)
            {
                SwitchGridView(RecognitionView.Rejected);
            }
            else if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_ADAPTATION.Key)
            {
                SwitchGridView(RecognitionView.Adaptation);
            }

        }

        /// <summary>
        /// TabRecognition ActiveTabChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabRecognition_ActiveTabChanged(object sender, Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventArgs e)
        {
            Trace.LogEnter("RecognitionQueuePanel", "TabRecognition_ActiveTabChanged");
            if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_ACTIVE.Key)
            {
                SwitchGridView(RecognitionView.Active);
            }
            else if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_FINISHED.Key)
            {
                SwitchGridView(RecognitionView.Finished);
            }
            else if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_REJECTED.Key)
            {
                SwitchGridView(RecognitionView.Rejected);
            }
        }
        #endregion

    }
    #endregion
}
