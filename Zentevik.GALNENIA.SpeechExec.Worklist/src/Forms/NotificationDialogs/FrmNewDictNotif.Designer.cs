namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NotificationDialogs
{
    partial class FrmNewDictNotif
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                try { Controllers.UserSettController.UserSettingsChanged -= onUserSettingsChanged; }
                catch { }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewDictNotif));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Dictations", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumnAuthor = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Author");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumnCreated = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Created");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumnAudioLength = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AudioLength");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumnFilePath = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FilePath");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumnIsPriority = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsPriority");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.RowLayout rowLayoutAudioLengthInNewRow = new Infragistics.Win.UltraWinGrid.RowLayout("AudioLengthInNewRow");
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo1 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "Author", -1, Infragistics.Win.DefaultableBoolean.False);
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo2 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "Created", -1, Infragistics.Win.DefaultableBoolean.False);
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo3 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "AudioLength", -1, Infragistics.Win.DefaultableBoolean.False);
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo4 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "FilePath", -1, Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo5 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "IsPriority", -1, Infragistics.Win.DefaultableBoolean.False);
            Infragistics.Win.UltraWinGrid.RowLayout rowLayoutNormal = new Infragistics.Win.UltraWinGrid.RowLayout("Normal");
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo6 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "Author", -1, Infragistics.Win.DefaultableBoolean.False);
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo7 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "Created", -1, Infragistics.Win.DefaultableBoolean.False);
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo8 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "AudioLength", -1, Infragistics.Win.DefaultableBoolean.False);
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo9 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "FilePath", -1, Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo rowLayoutColumnInfo10 = new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo(Infragistics.Win.UltraWinGrid.RowLayoutColumnInfoContext.Column, "IsPriority", -1, Infragistics.Win.DefaultableBoolean.False);
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            this.panMain = new System.Windows.Forms.Panel();
            this.lblSuspendedValueSeparator = new System.Windows.Forms.Label();
            this.lblToDoAllValueSeparator = new System.Windows.Forms.Label();
            this.lblSuspendedValueWebDrive = new System.Windows.Forms.Label();
            this.lblToDoAllValueWebDrive = new System.Windows.Forms.Label();
            this.llGotoWorklist = new System.Windows.Forms.Label();
            this.llStartTrans = new System.Windows.Forms.Label();
            this.lblNotifCriteria = new System.Windows.Forms.Label();
            this.picShowWorklist = new System.Windows.Forms.PictureBox();
            this.picStartTran = new System.Windows.Forms.PictureBox();
            this.lblSuspendedValueLocal = new System.Windows.Forms.Label();
            this.labSuspInToDoText = new System.Windows.Forms.Label();
            this.lblToDoAllValueLocal = new System.Windows.Forms.Label();
            this.lblToDoAllText = new System.Windows.Forms.Label();
            this.ctx = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxMenuItemStartTranscription = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuItemShowWorklist = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuItemDisplayVisualNotification = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuItemDisplayVisualNotificationForHighPriority = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuItemDisplayReminder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipManager = new System.Windows.Forms.ToolTip(this.components);
            this.dsNotifDictations = new Zentevik.GALNENIA.SpeechExec.Worklist.Forms.DataSets.DSNotifDictations();
            this.lblSeparator = new Infragistics.Win.Misc.UltraLabel();
            this.griDictations = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.pictIcon)).BeginInit();
            this.panMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picShowWorklist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStartTran)).BeginInit();
            this.ctx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsNotifDictations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.griDictations)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            // 
            // panCloseButton
            // 
            resources.ApplyResources(this.panCloseButton, "panCloseButton");
            // 
            // panContextMenuButton
            // 
            resources.ApplyResources(this.panContextMenuButton, "panContextMenuButton");
            // 
            // panTitleBar
            // 
            resources.ApplyResources(this.panTitleBar, "panTitleBar");
            // 
            // panMain
            // 
            resources.ApplyResources(this.panMain, "panMain");
            this.panMain.Controls.Add(this.lblSuspendedValueSeparator);
            this.panMain.Controls.Add(this.lblToDoAllValueSeparator);
            this.panMain.Controls.Add(this.lblSuspendedValueWebDrive);
            this.panMain.Controls.Add(this.lblToDoAllValueWebDrive);
            this.panMain.Controls.Add(this.llGotoWorklist);
            this.panMain.Controls.Add(this.llStartTrans);
            this.panMain.Controls.Add(this.lblNotifCriteria);
            this.panMain.Controls.Add(this.picShowWorklist);
            this.panMain.Controls.Add(this.picStartTran);
            this.panMain.Controls.Add(this.lblSuspendedValueLocal);
            this.panMain.Controls.Add(this.labSuspInToDoText);
            this.panMain.Controls.Add(this.lblToDoAllValueLocal);
            this.panMain.Controls.Add(this.lblToDoAllText);
            this.panMain.Name = "panMain";
            // 
            // lblSuspendedValueSeparator
            // 
            resources.ApplyResources(this.lblSuspendedValueSeparator, "lblSuspendedValueSeparator");
            this.lblSuspendedValueSeparator.Name = "lblSuspendedValueSeparator";
            // 
            // lblToDoAllValueSeparator
            // 
            resources.ApplyResources(this.lblToDoAllValueSeparator, "lblToDoAllValueSeparator");
            this.lblToDoAllValueSeparator.Name = "lblToDoAllValueSeparator";
            // 
            // lblSuspendedValueWebDrive
            // 
            resources.ApplyResources(this.lblSuspendedValueWebDrive, "lblSuspendedValueWebDrive");
            this.lblSuspendedValueWebDrive.Name = "lblSuspendedValueWebDrive";
            // 
            // lblToDoAllValueWebDrive
            // 
            resources.ApplyResources(this.lblToDoAllValueWebDrive, "lblToDoAllValueWebDrive");
            this.lblToDoAllValueWebDrive.Name = "lblToDoAllValueWebDrive";
            // 
            // llGotoWorklist
            // 
            resources.ApplyResources(this.llGotoWorklist, "llGotoWorklist");
            this.llGotoWorklist.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llGotoWorklist.ForeColor = System.Drawing.Color.Blue;
            this.llGotoWorklist.Name = "llGotoWorklist";
            this.llGotoWorklist.Click += new System.EventHandler(this.llGotoWorklist_Click);
            // 
            // llStartTrans
            // 
            resources.ApplyResources(this.llStartTrans, "llStartTrans");
            this.llStartTrans.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llStartTrans.ForeColor = System.Drawing.Color.Blue;
            this.llStartTrans.Name = "llStartTrans";
            this.llStartTrans.Click += new System.EventHandler(this.llStartTrans_Click);
            // 
            // lblNotifCriteria
            // 
            resources.ApplyResources(this.lblNotifCriteria, "lblNotifCriteria");
            this.lblNotifCriteria.Name = "lblNotifCriteria";
            // 
            // picShowWorklist
            // 
            resources.ApplyResources(this.picShowWorklist, "picShowWorklist");
            this.picShowWorklist.Name = "picShowWorklist";
            this.picShowWorklist.TabStop = false;
            // 
            // picStartTran
            // 
            resources.ApplyResources(this.picStartTran, "picStartTran");
            this.picStartTran.Name = "picStartTran";
            this.picStartTran.TabStop = false;
            // 
            // lblSuspendedValueLocal
            // 
            resources.ApplyResources(this.lblSuspendedValueLocal, "lblSuspendedValueLocal");
            this.lblSuspendedValueLocal.Name = "lblSuspendedValueLocal";
            // 
            // labSuspInToDoText
            // 
            resources.ApplyResources(this.labSuspInToDoText, "labSuspInToDoText");
            this.labSuspInToDoText.Name = "labSuspInToDoText";
            // 
            // lblToDoAllValueLocal
            // 
            resources.ApplyResources(this.lblToDoAllValueLocal, "lblToDoAllValueLocal");
            this.lblToDoAllValueLocal.Name = "lblToDoAllValueLocal";
            // 
            // lblToDoAllText
            // 
            resources.ApplyResources(this.lblToDoAllText, "lblToDoAllText");
            this.lblToDoAllText.Name = "lblToDoAllText";
            // 
            // ctx
            // 
            this.ctx.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuItemStartTranscription,
            this.ctxMenuItemShowWorklist,
            this.toolStripSeparator1,
            this.ctxMenuItemDisplayVisualNotification,
            this.ctxMenuItemDisplayVisualNotificationForHighPriority,
            this.ctxMenuItemDisplayReminder});
            this.ctx.Name = "ctx";
            resources.ApplyResources(this.ctx, "ctx");
            this.ctx.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.ctx_Closed);
            // 
            // ctxMenuItemStartTranscription
            // 
            this.ctxMenuItemStartTranscription.Name = "ctxMenuItemStartTranscription";
            resources.ApplyResources(this.ctxMenuItemStartTranscription, "ctxMenuItemStartTranscription");
            this.ctxMenuItemStartTranscription.Click += new System.EventHandler(this.ctxMenuItemStartTranscription_Click);
            // 
            // ctxMenuItemShowWorklist
            // 
            this.ctxMenuItemShowWorklist.Name = "ctxMenuItemShowWorklist";
            resources.ApplyResources(this.ctxMenuItemShowWorklist, "ctxMenuItemShowWorklist");
            this.ctxMenuItemShowWorklist.Click += new System.EventHandler(this.ctxMenuItemShowWorklist_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ctxMenuItemDisplayVisualNotification
            // 
            this.ctxMenuItemDisplayVisualNotification.Name = "ctxMenuItemDisplayVisualNotification";
            resources.ApplyResources(this.ctxMenuItemDisplayVisualNotification, "ctxMenuItemDisplayVisualNotification");
            this.ctxMenuItemDisplayVisualNotification.Click += new System.EventHandler(this.ctxMenuItemDisplayVisualNotification_Click);
            // 
            // ctxMenuItemDisplayVisualNotificationForHighPriority
            // 
            this.ctxMenuItemDisplayVisualNotificationForHighPriority.Name = "ctxMenuItemDisplayVisualNotificationForHighPriority";
            resources.ApplyResources(this.ctxMenuItemDisplayVisualNotificationForHighPriority, "ctxMenuItemDisplayVisualNotificationForHighPriority");
            this.ctxMenuItemDisplayVisualNotificationForHighPriority.Click += new System.EventHandler(this.ctxMenuItemDisplayVisualNotificationForHighPriority_Click);
            // 
            // ctxMenuItemDisplayReminder
            // 
            this.ctxMenuItemDisplayReminder.CheckOnClick = true;
            this.ctxMenuItemDisplayReminder.Name = "ctxMenuItemDisplayReminder";
            resources.ApplyResources(this.ctxMenuItemDisplayReminder, "ctxMenuItemDisplayReminder");
            // 
            // toolTipManager
            // 
            this.toolTipManager.BackColor = System.Drawing.Color.FromArgb(230, 242, 251);
            // 
            // dsNotifDictations
            // 
            this.dsNotifDictations.DataSetName = "DSNotifDictations";
            this.dsNotifDictations.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // lblSeparator
            // 
            appearance4.BorderColor = System.Drawing.Color.FromArgb(93, 161, 209);
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            resources.ApplyResources(appearance4, "appearance4");
            appearance4.ForceApplyResources = "FontData|";
            this.lblSeparator.Appearance = appearance4;
            this.lblSeparator.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.lblSeparator, "lblSeparator");
            this.lblSeparator.Name = "lblSeparator";
            // 
            // griDictations
            // 
            resources.ApplyResources(this.griDictations, "griDictations");
            this.griDictations.DataSource = this.dsNotifDictations;
            appearance17.BackColor = System.Drawing.Color.Transparent;
            appearance17.BorderColor = System.Drawing.Color.Transparent;
            appearance17.ForeColor = System.Drawing.Color.FromArgb(42, 90, 125);
            resources.ApplyResources(appearance17.FontData, "appearance17.FontData");
            resources.ApplyResources(appearance17, "appearance17");
            appearance17.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.Appearance = appearance17;
            this.griDictations.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumnAuthor.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            ultraGridColumnAuthor.CellAppearance = appearance1;
            ultraGridColumnAuthor.Header.VisiblePosition = 1;
            ultraGridColumnAuthor.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumnAuthor.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumnAuthor.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumnAuthor.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumnAuthor.TabStop = false;
            ultraGridColumnAuthor.Width = 165;
            ultraGridColumnCreated.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "";
            ultraGridColumnCreated.CellAppearance = appearance2;
            ultraGridColumnCreated.Header.VisiblePosition = 2;
            ultraGridColumnCreated.RowLayoutColumnInfo.OriginX = 4;
            ultraGridColumnCreated.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumnCreated.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumnCreated.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumnCreated.TabStop = false;
            ultraGridColumnCreated.Width = 87;
            ultraGridColumnAudioLength.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            resources.ApplyResources(appearance3, "appearance3");
            appearance3.ForceApplyResources = "";
            ultraGridColumnAudioLength.CellAppearance = appearance3;
            ultraGridColumnAudioLength.Header.VisiblePosition = 3;
            ultraGridColumnAudioLength.RowLayoutColumnInfo.OriginX = 6;
            ultraGridColumnAudioLength.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumnAudioLength.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumnAudioLength.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumnAudioLength.TabStop = false;
            ultraGridColumnAudioLength.Width = 80;
            ultraGridColumnFilePath.Header.VisiblePosition = 4;
            ultraGridColumnFilePath.Hidden = true;
            ultraGridColumnFilePath.RowLayoutColumnInfo.OriginX = 6;
            ultraGridColumnFilePath.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumnFilePath.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumnFilePath.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumnIsPriority.Header.VisiblePosition = 0;
            ultraGridColumnIsPriority.MinWidth = 7;
            ultraGridColumnIsPriority.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumnIsPriority.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumnIsPriority.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumnIsPriority.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumnIsPriority.Width = 7;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumnAuthor,
            ultraGridColumnCreated,
            ultraGridColumnAudioLength,
            ultraGridColumnFilePath,
            ultraGridColumnIsPriority});
            ultraGridBand1.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
            ultraGridBand1.Expandable = false;
            appearance5.BorderColor = System.Drawing.Color.Transparent;
            ultraGridBand1.Override.ActiveRowAppearance = appearance5;
            rowLayoutColumnInfo1.OriginX = 2;
            rowLayoutColumnInfo1.OriginY = 0;
            rowLayoutColumnInfo1.SpanX = 2;
            rowLayoutColumnInfo1.SpanY = 2;
            rowLayoutColumnInfo2.OriginX = 4;
            rowLayoutColumnInfo2.OriginY = 0;
            rowLayoutColumnInfo2.SpanX = 2;
            rowLayoutColumnInfo2.SpanY = 2;
            rowLayoutColumnInfo3.OriginX = 4;
            rowLayoutColumnInfo3.OriginY = 2;
            rowLayoutColumnInfo3.SpanX = 2;
            rowLayoutColumnInfo3.SpanY = 2;
            rowLayoutColumnInfo4.OriginX = 6;
            rowLayoutColumnInfo4.OriginY = 0;
            rowLayoutColumnInfo4.SpanX = 2;
            rowLayoutColumnInfo4.SpanY = 2;
            rowLayoutColumnInfo5.OriginX = 0;
            rowLayoutColumnInfo5.OriginY = 0;
            rowLayoutColumnInfo5.SpanX = 2;
            rowLayoutColumnInfo5.SpanY = 2;
            rowLayoutAudioLengthInNewRow.ColumnInfos.AddRange(new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo[] {
            rowLayoutColumnInfo1,
            rowLayoutColumnInfo2,
            rowLayoutColumnInfo3,
            rowLayoutColumnInfo4,
            rowLayoutColumnInfo5});
            rowLayoutAudioLengthInNewRow.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.GroupLayout;
            rowLayoutColumnInfo6.OriginX = 2;
            rowLayoutColumnInfo6.OriginY = 0;
            rowLayoutColumnInfo6.SpanX = 2;
            rowLayoutColumnInfo6.SpanY = 2;
            rowLayoutColumnInfo7.OriginX = 4;
            rowLayoutColumnInfo7.OriginY = 0;
            rowLayoutColumnInfo7.SpanX = 2;
            rowLayoutColumnInfo7.SpanY = 2;
            rowLayoutColumnInfo8.OriginX = 6;
            rowLayoutColumnInfo8.OriginY = 0;
            rowLayoutColumnInfo8.SpanX = 2;
            rowLayoutColumnInfo8.SpanY = 2;
            rowLayoutColumnInfo9.OriginX = 6;
            rowLayoutColumnInfo9.OriginY = 0;
            rowLayoutColumnInfo9.SpanX = 2;
            rowLayoutColumnInfo9.SpanY = 2;
            rowLayoutColumnInfo10.OriginX = 0;
            rowLayoutColumnInfo10.OriginY = 0;
            rowLayoutColumnInfo10.SpanX = 2;
            rowLayoutColumnInfo10.SpanY = 2;
            rowLayoutNormal.ColumnInfos.AddRange(new Infragistics.Win.UltraWinGrid.RowLayoutColumnInfo[] {
            rowLayoutColumnInfo6,
            rowLayoutColumnInfo7,
            rowLayoutColumnInfo8,
            rowLayoutColumnInfo9,
            rowLayoutColumnInfo10});
            rowLayoutNormal.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.GroupLayout;
            ultraGridBand1.RowLayouts.AddRange(new Infragistics.Win.UltraWinGrid.RowLayout[] {
            rowLayoutAudioLengthInNewRow,
            rowLayoutNormal});
            ultraGridBand1.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.GroupLayout;
            this.griDictations.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.griDictations.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.griDictations.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.griDictations.DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.Transparent;
            this.griDictations.DisplayLayout.DefaultSelectedForeColor = System.Drawing.Color.FromArgb(42, 90, 125);
            appearance22.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance22.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance22.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance22.FontData, "appearance22.FontData");
            resources.ApplyResources(appearance22, "appearance22");
            appearance22.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.GroupByBox.Appearance = appearance22;
            appearance23.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance23.FontData, "appearance23.FontData");
            resources.ApplyResources(appearance23, "appearance23");
            appearance23.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.GroupByBox.BandLabelAppearance = appearance23;
            this.griDictations.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.griDictations.DisplayLayout.GroupByBox.Hidden = true;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance24.BackColor2 = System.Drawing.SystemColors.Control;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance24.FontData, "appearance24.FontData");
            resources.ApplyResources(appearance24, "appearance24");
            appearance24.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.GroupByBox.PromptAppearance = appearance24;
            this.griDictations.DisplayLayout.MaxColScrollRegions = 1;
            this.griDictations.DisplayLayout.MaxRowScrollRegions = 1;
            this.griDictations.DisplayLayout.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            this.griDictations.DisplayLayout.Override.ActiveCellBorderThickness = 0;
            this.griDictations.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.griDictations.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.griDictations.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.griDictations.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.griDictations.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.griDictations.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.griDictations.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.griDictations.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.griDictations.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.griDictations.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.griDictations.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.griDictations.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.griDictations.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.griDictations.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.griDictations.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.griDictations.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.griDictations.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.griDictations.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.griDictations.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance25.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance25.FontData, "appearance25.FontData");
            resources.ApplyResources(appearance25, "appearance25");
            appearance25.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.Override.CardAreaAppearance = appearance25;
            appearance26.BorderColor = System.Drawing.Color.Transparent;
            appearance26.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance26.FontData, "appearance26.FontData");
            resources.ApplyResources(appearance26, "appearance26");
            appearance26.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.Override.CellAppearance = appearance26;
            this.griDictations.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.griDictations.DisplayLayout.Override.CellPadding = 0;
            this.griDictations.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            appearance27.BackColor = System.Drawing.SystemColors.Control;
            appearance27.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance27.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance27.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance27.FontData, "appearance27.FontData");
            resources.ApplyResources(appearance27, "appearance27");
            appearance27.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.Override.GroupByRowAppearance = appearance27;
            resources.ApplyResources(appearance28, "appearance28");
            resources.ApplyResources(appearance28.FontData, "appearance28.FontData");
            appearance28.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.Override.HeaderAppearance = appearance28;
            this.griDictations.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.griDictations.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance29.BackColor = System.Drawing.Color.Transparent;
            appearance29.BorderColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance29.FontData, "appearance29.FontData");
            resources.ApplyResources(appearance29, "appearance29");
            appearance29.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.Override.RowAppearance = appearance29;
            this.griDictations.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance30.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance30.FontData, "appearance30.FontData");
            resources.ApplyResources(appearance30, "appearance30");
            appearance30.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.Override.SelectedCellAppearance = appearance30;
            appearance31.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance31.FontData, "appearance31.FontData");
            resources.ApplyResources(appearance31, "appearance31");
            appearance31.ForceApplyResources = "FontData|";
            this.griDictations.DisplayLayout.Override.SelectedRowAppearance = appearance31;
            this.griDictations.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griDictations.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griDictations.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griDictations.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.griDictations.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.griDictations.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.None;
            this.griDictations.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.griDictations.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.griDictations.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.griDictations.Name = "griDictations";
            this.griDictations.TabStop = false;
            this.griDictations.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.griDictations_InitializeRow);
            // 
            // FrmNewDictNotif
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSeparator);
            this.Controls.Add(this.griDictations);
            this.Controls.Add(this.panMain);
            this.FadeOutDuration = 1000D;
            this.FadeOutStep = 10;
            this.MaxTransparency = 0.9D;
            this.Name = "FrmNewDictNotif";
            this.Title = "You have new dictations for transcription.";
            this.ContextMenuButtonClick += new System.EventHandler(this.FrmNewDictNotif_ContextMenuButtonClick);
            this.Controls.SetChildIndex(this.panTitleBar, 0);
            this.Controls.SetChildIndex(this.pictIcon, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.panContextMenuButton, 0);
            this.Controls.SetChildIndex(this.panCloseButton, 0);
            this.Controls.SetChildIndex(this.panMain, 0);
            this.Controls.SetChildIndex(this.griDictations, 0);
            this.Controls.SetChildIndex(this.lblSeparator, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictIcon)).EndInit();
            this.panMain.ResumeLayout(false);
            this.panMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picShowWorklist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStartTran)).EndInit();
            this.ctx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsNotifDictations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.griDictations)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.PictureBox picShowWorklist;
        private System.Windows.Forms.PictureBox picStartTran;
        private System.Windows.Forms.Label lblSuspendedValueLocal;
        private System.Windows.Forms.Label labSuspInToDoText;
        private System.Windows.Forms.Label lblToDoAllValueLocal;
        private System.Windows.Forms.Label lblToDoAllText;
        private System.Windows.Forms.ContextMenuStrip ctx;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuItemStartTranscription;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuItemShowWorklist;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuItemDisplayVisualNotification;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuItemDisplayReminder;
        private System.Windows.Forms.Label lblNotifCriteria;
        private System.Windows.Forms.Label llStartTrans;
        private System.Windows.Forms.Label llGotoWorklist;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuItemDisplayVisualNotificationForHighPriority;
        private System.Windows.Forms.Label lblSuspendedValueSeparator;
        private System.Windows.Forms.Label lblToDoAllValueSeparator;
        private System.Windows.Forms.Label lblSuspendedValueWebDrive;
        private System.Windows.Forms.Label lblToDoAllValueWebDrive;
        private System.Windows.Forms.ToolTip toolTipManager;
        private Zentevik.GALNENIA.SpeechExec.Worklist.Forms.DataSets.DSNotifDictations dsNotifDictations;
        private Infragistics.Win.Misc.UltraLabel lblSeparator;
        private Infragistics.Win.UltraWinGrid.UltraGrid griDictations;
    }
}
