namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
	partial class RecognitionQueuePanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel pnlSrInformation;
		private System.Windows.Forms.Panel pnlRecognitionEngineStatus;
		private RecognitionGrid griRecognition;
		private System.Windows.Forms.Label lblRecognitionEngineStatus;
		private System.Windows.Forms.Panel pnlRecognitionGrid;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar explRecognition;
		private Infragistics.Win.Misc.UltraGroupBox grbRejectInfo;
		private Infragistics.Win.Misc.UltraLabel lblRejectionReason;
		private Infragistics.Win.Misc.UltraLabel lblRejectedDictationPath;
		private System.Windows.Forms.Panel pnlSRProgress;
		private System.Windows.Forms.PictureBox picProgress;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabRecognition;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage tabSharedPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpActiveView;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpFinishedView;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpRejectedView;
		private Infragistics.Win.Misc.UltraGroupBox grbTasks;
		private Infragistics.Win.Misc.UltraGroupBox grbActions;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar explActions;
		private System.Windows.Forms.Panel pnlExplorerBars;
		private Infragistics.Win.Misc.UltraLabel lblSrInformation;
		private Infragistics.Win.Misc.UltraLabel lblSrInformationFiller;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpAdaptationView;
		private Infragistics.Win.Misc.UltraGroupBox grbAdpatationFolderIsNotAccessible;
		private Infragistics.Win.Misc.UltraLabel lblAdpatationFolderIsNotAccessible;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecognitionQueuePanel));
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			this.tpActiveView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grbAdpatationFolderIsNotAccessible = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblAdpatationFolderIsNotAccessible = new Infragistics.Win.Misc.UltraLabel();
			this.griRecognition = new RecognitionGrid();
			this.tpFinishedView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tpRejectedView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tpAdaptationView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pnlSrInformation = new System.Windows.Forms.Panel();
			this.lblSrInformationFiller = new Infragistics.Win.Misc.UltraLabel();
			this.lblSrInformation = new Infragistics.Win.Misc.UltraLabel();
			this.pnlExplorerBars = new System.Windows.Forms.Panel();
			this.grbTasks = new Infragistics.Win.Misc.UltraGroupBox();
			this.explRecognition = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.grbActions = new Infragistics.Win.Misc.UltraGroupBox();
			this.explActions = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.pnlRecognitionEngineStatus = new System.Windows.Forms.Panel();
			this.pnlRecognitionGrid = new System.Windows.Forms.Panel();
			this.tabRecognition = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.tabSharedPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.grbRejectInfo = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblRejectionReason = new Infragistics.Win.Misc.UltraLabel();
			this.lblRejectedDictationPath = new Infragistics.Win.Misc.UltraLabel();
			this.pnlSRProgress = new System.Windows.Forms.Panel();
			this.picProgress = new System.Windows.Forms.PictureBox();
			this.lblRecognitionEngineStatus = new System.Windows.Forms.Label();
			this.tpActiveView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grbAdpatationFolderIsNotAccessible)).BeginInit();
			this.grbAdpatationFolderIsNotAccessible.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.griRecognition)).BeginInit();
			this.pnlSrInformation.SuspendLayout();
			this.pnlExplorerBars.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grbTasks)).BeginInit();
			this.grbTasks.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.explRecognition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grbActions)).BeginInit();
			this.grbActions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.explActions)).BeginInit();
			this.pnlRecognitionEngineStatus.SuspendLayout();
			this.pnlRecognitionGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabRecognition)).BeginInit();
			this.tabRecognition.SuspendLayout();
			this.tabSharedPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grbRejectInfo)).BeginInit();
			this.grbRejectInfo.SuspendLayout();
			this.pnlSRProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picProgress)).BeginInit();
			this.SuspendLayout();
			// 
			// tpActiveView
			// 
			this.tpActiveView.Controls.Add(this.grbAdpatationFolderIsNotAccessible);
			this.tpActiveView.Controls.Add(this.griRecognition);
			resources.ApplyResources(this.tpActiveView, "tpActiveView");
			this.tpActiveView.Name = "tpActiveView";
			// 
			// grbAdpatationFolderIsNotAccessible
			// 
			this.grbAdpatationFolderIsNotAccessible.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
			this.grbAdpatationFolderIsNotAccessible.Controls.Add(this.lblAdpatationFolderIsNotAccessible);
			resources.ApplyResources(this.grbAdpatationFolderIsNotAccessible, "grbAdpatationFolderIsNotAccessible");
			this.grbAdpatationFolderIsNotAccessible.Name = "grbAdpatationFolderIsNotAccessible";
			this.grbAdpatationFolderIsNotAccessible.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// lblAdpatationFolderIsNotAccessible
			// 
			resources.ApplyResources(this.lblAdpatationFolderIsNotAccessible, "lblAdpatationFolderIsNotAccessible");
			appearance16.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance16, "appearance16");
			resources.ApplyResources(appearance16.FontData, "appearance16.FontData");
			appearance16.ForceApplyResources = "|FontData";
			this.lblAdpatationFolderIsNotAccessible.Appearance = appearance16;
			this.lblAdpatationFolderIsNotAccessible.Name = "lblAdpatationFolderIsNotAccessible";
			this.lblAdpatationFolderIsNotAccessible.StyleLibraryName = "NEWSTYLESET";
			this.lblAdpatationFolderIsNotAccessible.StyleSetName = "ULTRALABEL_FOLDER_NOT_AVAILABLE_2019";
			// 
			// griRecognition
			// 
			resources.ApplyResources(this.griRecognition, "griRecognition");
			this.griRecognition.AutoApplySorting = true;
			appearance10.BackColor = System.Drawing.SystemColors.Window;
			appearance10.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.griRecognition.DisplayLayout.Appearance = appearance10;
			this.griRecognition.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this.griRecognition.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance11.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance11.BackColor2 = System.Drawing.SystemColors.Window;
			appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.griRecognition.DisplayLayout.Override.HeaderAppearance = appearance11;
			appearance12.BorderColor = System.Drawing.SystemColors.Control;
			this.griRecognition.DisplayLayout.Override.RowAppearance = appearance12;
			this.griRecognition.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance13.BackColor = System.Drawing.Color.White;
			appearance13.BackColor2 = System.Drawing.Color.White;
			scrollBarLook1.TrackAppearance = appearance13;
			this.griRecognition.DisplayLayout.ScrollBarLook = scrollBarLook1;
			this.griRecognition.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.griRecognition.GridLinesVisible = true;
			this.griRecognition.Name = "griRecognition";
			this.griRecognition.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.griRecognition.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.griRecognition.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.OnGridAfterSelectChange);
			this.griRecognition.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.OnGridBeforeRowsDeleted);
			// 
			// tpFinishedView
			// 
			resources.ApplyResources(this.tpFinishedView, "tpFinishedView");
			this.tpFinishedView.Name = "tpFinishedView";
			// 
			// tpRejectedView
			// 
			resources.ApplyResources(this.tpRejectedView, "tpRejectedView");
			this.tpRejectedView.Name = "tpRejectedView";
			// 
			// tpAdaptationView
			// 
			resources.ApplyResources(this.tpAdaptationView, "tpAdaptationView");
			this.tpAdaptationView.Name = "tpAdaptationView";
			// 
			// pnlSrInformation
			// 
			this.pnlSrInformation.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.pnlSrInformation.Controls.Add(this.lblSrInformationFiller);
			this.pnlSrInformation.Controls.Add(this.lblSrInformation);
			resources.ApplyResources(this.pnlSrInformation, "pnlSrInformation");
			this.pnlSrInformation.Name = "pnlSrInformation";
			// 
			// lblSrInformationFiller
			// 
			appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance14.BorderAlpha = Infragistics.Win.Alpha.Opaque;
			this.lblSrInformationFiller.Appearance = appearance14;
			resources.ApplyResources(this.lblSrInformationFiller, "lblSrInformationFiller");
			this.lblSrInformationFiller.Name = "lblSrInformationFiller";
			// 
			// lblSrInformation
			// 
			resources.ApplyResources(appearance15, "appearance15");
			appearance15.ForceApplyResources = "";
			this.lblSrInformation.Appearance = appearance15;
			resources.ApplyResources(this.lblSrInformation, "lblSrInformation");
			this.lblSrInformation.Name = "lblSrInformation";
			// 
			// pnlExplorerBars
			// 
			this.pnlExplorerBars.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.pnlExplorerBars.Controls.Add(this.grbTasks);
			this.pnlExplorerBars.Controls.Add(this.grbActions);
			resources.ApplyResources(this.pnlExplorerBars, "pnlExplorerBars");
			this.pnlExplorerBars.Name = "pnlExplorerBars";
			// 
			// grbTasks
			// 
			resources.ApplyResources(this.grbTasks, "grbTasks");
			this.grbTasks.Controls.Add(this.explRecognition);
			this.grbTasks.Name = "grbTasks";
			this.grbTasks.StyleLibraryName = "NEWSTYLESET";
			this.grbTasks.StyleSetName = "ULTRAGRPBOX_SRPANEL_2019";
			this.grbTasks.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// explRecognition
			// 
			resources.ApplyResources(this.explRecognition, "explRecognition");
			this.explRecognition.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			ultraExplorerBarGroup1.Key = "KEY_TASKS";
			appearance7.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance7.FontData, "appearance7.FontData");
			resources.ApplyResources(appearance7, "appearance7");
			appearance7.ForceApplyResources = "FontData|";
			ultraExplorerBarGroup1.Settings.AppearancesSmall.Appearance = appearance7;
			appearance8.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance8.FontData, "appearance8.FontData");
			resources.ApplyResources(appearance8, "appearance8");
			appearance8.ForceApplyResources = "FontData|";
			ultraExplorerBarGroup1.Settings.AppearancesSmall.ItemAreaAppearance = appearance8;
			ultraExplorerBarGroup1.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
			ultraExplorerBarGroup1.Settings.UseMnemonics = Infragistics.Win.DefaultableBoolean.True;
			resources.ApplyResources(ultraExplorerBarGroup1, "ultraExplorerBarGroup1");
			ultraExplorerBarGroup1.ForceApplyResources = "";
			this.explRecognition.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1});
			this.explRecognition.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
			this.explRecognition.GroupSettings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
			appearance18.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance18.FontData, "appearance18.FontData");
			resources.ApplyResources(appearance18, "appearance18");
			appearance18.ForceApplyResources = "FontData|";
			this.explRecognition.GroupSettings.AppearancesSmall.Appearance = appearance18;
			appearance9.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance9.FontData, "appearance9.FontData");
			resources.ApplyResources(appearance9, "appearance9");
			appearance9.ForceApplyResources = "FontData|";
			this.explRecognition.GroupSettings.AppearancesSmall.ItemAreaAppearance = appearance9;
			this.explRecognition.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
			this.explRecognition.GroupSpacing = 0;
			appearance20.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance20.FontData, "appearance20.FontData");
			resources.ApplyResources(appearance20, "appearance20");
			appearance20.ForceApplyResources = "FontData|";
			this.explRecognition.ItemSettings.AppearancesSmall.Appearance = appearance20;
			this.explRecognition.Margins.Bottom = 5;
			this.explRecognition.Margins.Left = 5;
			this.explRecognition.Margins.Right = 5;
			this.explRecognition.Margins.Top = 5;
			this.explRecognition.Name = "explRecognition";
			this.explRecognition.ShowDefaultContextMenu = false;
			this.explRecognition.StyleLibraryName = "NEWSTYLESET";
			this.explRecognition.StyleSetName = "ULTRAEXPBAR_SRGROUPITEMS_2019";
			this.explRecognition.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2007;
			this.explRecognition.ActiveItemChanged += new Infragistics.Win.UltraWinExplorerBar.ActiveItemChangedEventHandler(this.ExplRecognition_ActiveItemChanged);
			this.explRecognition.GroupCollapsing += new Infragistics.Win.UltraWinExplorerBar.GroupCollapsingEventHandler(this.OnGroupExpandCollapseChange);
			this.explRecognition.GroupExpanding += new Infragistics.Win.UltraWinExplorerBar.GroupExpandingEventHandler(this.OnGroupExpandCollapseChange);
			this.explRecognition.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.ExplRecognition_ItemClick);
			// 
			// grbActions
			// 
			resources.ApplyResources(this.grbActions, "grbActions");
			this.grbActions.ContentPadding.Top = 4;
			this.grbActions.Controls.Add(this.explActions);
			this.grbActions.Name = "grbActions";
			this.grbActions.StyleLibraryName = "NEWSTYLESET";
			this.grbActions.StyleSetName = "ULTRAGRPBOX_SRPANEL_2019";
			this.grbActions.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// explActions
			// 
			resources.ApplyResources(this.explActions, "explActions");
			this.explActions.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			ultraExplorerBarItem1.Key = "ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION";
			appearance21.Image = Properties.Resources.start_recognition;
			resources.ApplyResources(appearance21.FontData, "appearance21.FontData");
			resources.ApplyResources(appearance21, "appearance21");
			appearance21.ForceApplyResources = "FontData|";
			ultraExplorerBarItem1.Settings.AppearancesSmall.Appearance = appearance21;
			resources.ApplyResources(ultraExplorerBarItem1, "ultraExplorerBarItem1");
			ultraExplorerBarItem1.ForceApplyResources = "";
			ultraExplorerBarItem2.Key = "ITEM_ACTION_START_ADAPTATION";
			appearance6.Image = Properties.Resources.start_adaptation;
			resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
			resources.ApplyResources(appearance6, "appearance6");
			appearance6.ForceApplyResources = "FontData|";
			ultraExplorerBarItem2.Settings.AppearancesSmall.Appearance = appearance6;
			resources.ApplyResources(ultraExplorerBarItem2, "ultraExplorerBarItem2");
			ultraExplorerBarItem2.ForceApplyResources = "";
			ultraExplorerBarItem3.Key = "ITEM_ACTION_SR_SETTINGS";
			appearance5.Image = Properties.Resources.sr_settings;
			resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
			resources.ApplyResources(appearance5, "appearance5");
			appearance5.ForceApplyResources = "FontData|";
			ultraExplorerBarItem3.Settings.AppearancesSmall.Appearance = appearance5;
			resources.ApplyResources(ultraExplorerBarItem3, "ultraExplorerBarItem3");
			ultraExplorerBarItem3.ForceApplyResources = "";
			ultraExplorerBarGroup2.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem1,
            ultraExplorerBarItem2,
            ultraExplorerBarItem3});
			ultraExplorerBarGroup2.ItemSettings.MaxLines = 2;
			ultraExplorerBarGroup2.Key = "KEY_ACTIONS";
			appearance48.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance48.FontData, "appearance48.FontData");
			resources.ApplyResources(appearance48, "appearance48");
			appearance48.ForceApplyResources = "FontData|";
			ultraExplorerBarGroup2.Settings.AppearancesSmall.Appearance = appearance48;
			appearance49.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance49.FontData, "appearance49.FontData");
			resources.ApplyResources(appearance49, "appearance49");
			appearance49.ForceApplyResources = "FontData|";
			ultraExplorerBarGroup2.Settings.AppearancesSmall.ItemAreaAppearance = appearance49;
			ultraExplorerBarGroup2.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
			ultraExplorerBarGroup2.Settings.UseMnemonics = Infragistics.Win.DefaultableBoolean.True;
			resources.ApplyResources(ultraExplorerBarGroup2, "ultraExplorerBarGroup2");
			ultraExplorerBarGroup2.ForceApplyResources = "";
			this.explActions.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup2});
			appearance50.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance50.FontData, "appearance50.FontData");
			resources.ApplyResources(appearance50, "appearance50");
			appearance50.ForceApplyResources = "FontData|";
			this.explActions.GroupSettings.AppearancesSmall.Appearance = appearance50;
			appearance51.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance51.FontData, "appearance51.FontData");
			resources.ApplyResources(appearance51, "appearance51");
			appearance51.ForceApplyResources = "FontData|";
			this.explActions.GroupSettings.AppearancesSmall.ItemAreaAppearance = appearance51;
			this.explActions.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
			this.explActions.GroupSpacing = 0;
			appearance52.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance52.FontData, "appearance52.FontData");
			resources.ApplyResources(appearance52, "appearance52");
			appearance52.ForceApplyResources = "FontData|";
			this.explActions.ItemSettings.AppearancesSmall.Appearance = appearance52;
			this.explActions.ItemSettings.MaxLines = 2;
			this.explActions.Margins.Bottom = 5;
			this.explActions.Margins.Left = 5;
			this.explActions.Margins.Right = 5;
			this.explActions.Margins.Top = 5;
			this.explActions.Name = "explActions";
			this.explActions.ShowDefaultContextMenu = false;
			this.explActions.StyleLibraryName = "NEWSTYLESET";
			this.explActions.StyleSetName = "ULTRAEXPBAR_SRGROUPITEMS_2019";
			this.explActions.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2007;
			this.explActions.ActiveItemChanged += new Infragistics.Win.UltraWinExplorerBar.ActiveItemChangedEventHandler(this.ExplActions_ActiveItemChanged);
			this.explActions.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.ExplActions_ItemClick);
			// 
			// pnlRecognitionEngineStatus
			// 
			resources.ApplyResources(this.pnlRecognitionEngineStatus, "pnlRecognitionEngineStatus");
			this.pnlRecognitionEngineStatus.BackColor = System.Drawing.Color.FromArgb(222, 238, 251);
			this.pnlRecognitionEngineStatus.Controls.Add(this.pnlRecognitionGrid);
			this.pnlRecognitionEngineStatus.Controls.Add(this.pnlSRProgress);
			this.pnlRecognitionEngineStatus.Name = "pnlRecognitionEngineStatus";
			// 
			// pnlRecognitionGrid
			// 
			resources.ApplyResources(this.pnlRecognitionGrid, "pnlRecognitionGrid");
			this.pnlRecognitionGrid.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.pnlRecognitionGrid.Controls.Add(this.tabRecognition);
			this.pnlRecognitionGrid.Controls.Add(this.pnlExplorerBars);
			this.pnlRecognitionGrid.Controls.Add(this.pnlSrInformation);
			this.pnlRecognitionGrid.Name = "pnlRecognitionGrid";
			// 
			// tabRecognition
			// 
			resources.ApplyResources(this.tabRecognition, "tabRecognition");
			this.tabRecognition.Controls.Add(this.tabSharedPage);
			this.tabRecognition.Controls.Add(this.tpActiveView);
			this.tabRecognition.Controls.Add(this.tpFinishedView);
			this.tabRecognition.Controls.Add(this.tpRejectedView);
			this.tabRecognition.Controls.Add(this.tpAdaptationView);
			this.tabRecognition.ImageSize = new System.Drawing.Size(18, 18);
			this.tabRecognition.InterTabSpacing = new Infragistics.Win.DefaultableInteger(5);
			this.tabRecognition.Name = "tabRecognition";
			this.tabRecognition.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.grbAdpatationFolderIsNotAccessible,
            this.griRecognition});
			this.tabRecognition.SharedControlsPage = this.tabSharedPage;
			this.tabRecognition.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(1);
			this.tabRecognition.StyleLibraryName = "NEWSTYLESET";
			this.tabRecognition.StyleSetName = "ULTRATABCONTROL_SRPANEL_2019";
			this.tabRecognition.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowTabsPerRow;
			ultraTab1.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
			ultraTab1.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
			appearance2.Image = Properties.Resources.recognition_pending;
			resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
			resources.ApplyResources(appearance2, "appearance2");
			appearance2.ForceApplyResources = "FontData|";
			ultraTab1.Appearance = appearance2;
			ultraTab1.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
			ultraTab1.Key = "ITEM_TAB_ACTIVE";
			ultraTab1.TabPage = this.tpActiveView;
			resources.ApplyResources(ultraTab1, "ultraTab1");
			ultraTab1.ForceApplyResources = "";
			ultraTab2.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
			ultraTab2.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
			appearance3.Image = Properties.Resources.recognition_finished;
			resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
			resources.ApplyResources(appearance3, "appearance3");
			appearance3.ForceApplyResources = "FontData|";
			ultraTab2.Appearance = appearance3;
			ultraTab2.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
			ultraTab2.Key = "ITEM_TAB_FINISHED";
			ultraTab2.TabPage = this.tpFinishedView;
			resources.ApplyResources(ultraTab2, "ultraTab2");
			ultraTab2.ForceApplyResources = "";
			appearance4.Image = Properties.Resources.recognition_rejected;
			resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
			resources.ApplyResources(appearance4, "appearance4");
			appearance4.ForceApplyResources = "FontData|";
			ultraTab3.Appearance = appearance4;
			ultraTab3.Key = "ITEM_TAB_REJECTED";
			ultraTab3.TabPage = this.tpRejectedView;
			resources.ApplyResources(ultraTab3, "ultraTab3");
			ultraTab3.ForceApplyResources = "";
			ultraTab4.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
			ultraTab4.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
			appearance1.Image = Properties.Resources.adapt_pending;
			resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
			resources.ApplyResources(appearance1, "appearance1");
			appearance1.ForceApplyResources = "FontData|";
			ultraTab4.Appearance = appearance1;
			ultraTab4.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
			ultraTab4.Key = "ITEM_TAB_ADAPTATION";
			ultraTab4.TabPage = this.tpAdaptationView;
			resources.ApplyResources(ultraTab4, "ultraTab4");
			ultraTab4.ForceApplyResources = "";
			this.tabRecognition.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
			this.tabRecognition.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
			// 
			// tabSharedPage
			// 
			this.tabSharedPage.Controls.Add(this.grbAdpatationFolderIsNotAccessible);
			this.tabSharedPage.Controls.Add(this.griRecognition);
			this.tabSharedPage.Controls.Add(this.grbRejectInfo);
			resources.ApplyResources(this.tabSharedPage, "tabSharedPage");
			this.tabSharedPage.Name = "tabSharedPage";
			// 
			// grbRejectInfo
			// 
			resources.ApplyResources(this.grbRejectInfo, "grbRejectInfo");
			this.grbRejectInfo.Controls.Add(this.lblRejectionReason);
			this.grbRejectInfo.Controls.Add(this.lblRejectedDictationPath);
			this.grbRejectInfo.Name = "grbRejectInfo";
			this.grbRejectInfo.StyleLibraryName = "NEWSTYLESET";
			this.grbRejectInfo.StyleSetName = "ULTRAGRPBOX_SRPANEL_2019";
			this.grbRejectInfo.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// lblRejectionReason
			// 
			resources.ApplyResources(this.lblRejectionReason, "lblRejectionReason");
			appearance17.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance17.FontData, "appearance17.FontData");
			resources.ApplyResources(appearance17, "appearance17");
			appearance17.ForceApplyResources = "FontData|";
			this.lblRejectionReason.Appearance = appearance17;
			this.lblRejectionReason.Name = "lblRejectionReason";
			this.lblRejectionReason.StyleLibraryName = "NEWSTYLESET";
			this.lblRejectionReason.StyleSetName = "ULTRALABEL";
			// 
			// lblRejectedDictationPath
			// 
			resources.ApplyResources(this.lblRejectedDictationPath, "lblRejectedDictationPath");
			appearance19.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance19.FontData, "appearance19.FontData");
			resources.ApplyResources(appearance19, "appearance19");
			appearance19.ForceApplyResources = "FontData|";
			this.lblRejectedDictationPath.Appearance = appearance19;
			this.lblRejectedDictationPath.Name = "lblRejectedDictationPath";
			this.lblRejectedDictationPath.StyleLibraryName = "NEWSTYLESET";
			this.lblRejectedDictationPath.StyleSetName = "ULTRALABEL";
			// 
			// pnlSRProgress
			// 
			resources.ApplyResources(this.pnlSRProgress, "pnlSRProgress");
			this.pnlSRProgress.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.pnlSRProgress.Controls.Add(this.picProgress);
			this.pnlSRProgress.Controls.Add(this.lblRecognitionEngineStatus);
			this.pnlSRProgress.Name = "pnlSRProgress";
			// 
			// picProgress
			// 
			resources.ApplyResources(this.picProgress, "picProgress");
			this.picProgress.Name = "picProgress";
			this.picProgress.TabStop = false;
			// 
			// lblRecognitionEngineStatus
			// 
			resources.ApplyResources(this.lblRecognitionEngineStatus, "lblRecognitionEngineStatus");
			this.lblRecognitionEngineStatus.Name = "lblRecognitionEngineStatus";
			// 
			// RecognitionQueuePanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.Controls.Add(this.pnlRecognitionEngineStatus);
			this.Name = "RecognitionQueuePanel";
			this.tpActiveView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grbAdpatationFolderIsNotAccessible)).EndInit();
			this.grbAdpatationFolderIsNotAccessible.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.griRecognition)).EndInit();
			this.pnlSrInformation.ResumeLayout(false);
			this.pnlSrInformation.PerformLayout();
			this.pnlExplorerBars.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grbTasks)).EndInit();
			this.grbTasks.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.explRecognition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grbActions)).EndInit();
			this.grbActions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.explActions)).EndInit();
			this.pnlRecognitionEngineStatus.ResumeLayout(false);
			this.pnlRecognitionGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabRecognition)).EndInit();
			this.tabRecognition.ResumeLayout(false);
			this.tabSharedPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grbRejectInfo)).EndInit();
			this.grbRejectInfo.ResumeLayout(false);
			this.pnlSRProgress.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picProgress)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
