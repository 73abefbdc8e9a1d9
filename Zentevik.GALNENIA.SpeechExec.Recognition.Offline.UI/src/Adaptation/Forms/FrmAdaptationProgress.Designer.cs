namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
    partial class FrmAdaptationProgress
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAdaptationProgress));
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MainOperation", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FK_MainOperation_SubOperation");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FK_MainOperation_SubOperation", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ParentID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OperationType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OperationState");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            this.griAdaptation = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid();
            this._ds = new Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data.DSAdaptationProgress();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.lblAdaptationProgress = new Infragistics.Win.Misc.UltraLabel();
            this.lblNumberOfProcessingDicts = new Infragistics.Win.Misc.UltraLabel();
            this.btnContinue = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.griAdaptation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ds)).BeginInit();
            this.SuspendLayout();
            // 
            // griAdaptation
            // 
            resources.ApplyResources(this.griAdaptation, "griAdaptation");
            this.griAdaptation.AutoApplySorting = true;
            this.griAdaptation.DataSource = this._ds;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            ultraGridBand1.GroupHeadersVisible = false;
            ultraGridBand2.ColHeadersVisible = false;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn6.Header.VisiblePosition = 2;
            ultraGridColumn7.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            this.griAdaptation.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.griAdaptation.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            appearance27.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance27.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance27.BorderColor = System.Drawing.SystemColors.Window;
            this.griAdaptation.DisplayLayout.GroupByBox.Appearance = appearance27;
            appearance28.ForeColor = System.Drawing.SystemColors.GrayText;
            this.griAdaptation.DisplayLayout.GroupByBox.BandLabelAppearance = appearance28;
            this.griAdaptation.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.griAdaptation.DisplayLayout.GroupByBox.Hidden = true;
            appearance29.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance29.BackColor2 = System.Drawing.SystemColors.Control;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance29.ForeColor = System.Drawing.SystemColors.GrayText;
            this.griAdaptation.DisplayLayout.GroupByBox.PromptAppearance = appearance29;
            this.griAdaptation.DisplayLayout.MaxColScrollRegions = 1;
            this.griAdaptation.DisplayLayout.MaxRowScrollRegions = 1;
            this.griAdaptation.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.griAdaptation.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            this.griAdaptation.DisplayLayout.Override.CardAreaAppearance = appearance30;
            appearance31.BorderColor = System.Drawing.Color.Silver;
            appearance31.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.griAdaptation.DisplayLayout.Override.CellAppearance = appearance31;
            this.griAdaptation.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.griAdaptation.DisplayLayout.Override.CellPadding = 0;
            this.griAdaptation.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
            appearance32.BackColor = System.Drawing.SystemColors.Control;
            appearance32.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance32.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance32.BorderColor = System.Drawing.SystemColors.Window;
            this.griAdaptation.DisplayLayout.Override.GroupByRowAppearance = appearance32;
            resources.ApplyResources(appearance34, "appearance34");
            this.griAdaptation.DisplayLayout.Override.HeaderAppearance = appearance34;
            this.griAdaptation.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.griAdaptation.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance35.BorderColor = System.Drawing.SystemColors.Control;
            this.griAdaptation.DisplayLayout.Override.RowAppearance = appearance35;
            this.griAdaptation.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.griAdaptation.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.griAdaptation.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.griAdaptation.GridLinesVisible = true;
            this.griAdaptation.Name = "griAdaptation";
            this.griAdaptation.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.griAdaptation_InitializeRow);
            // 
            // _ds
            // 
            this._ds.DataSetName = "DSTest";
            this._ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblAdaptationProgress
            // 
            resources.ApplyResources(this.lblAdaptationProgress, "lblAdaptationProgress");
            this.lblAdaptationProgress.Name = "lblAdaptationProgress";
            // 
            // lblNumberOfProcessingDicts
            // 
            resources.ApplyResources(this.lblNumberOfProcessingDicts, "lblNumberOfProcessingDicts");
            this.lblNumberOfProcessingDicts.Name = "lblNumberOfProcessingDicts";
            // 
            // btnContinue
            // 
            resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // FrmAdaptationProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.griAdaptation);
            this.Controls.Add(this.lblAdaptationProgress);
            this.Controls.Add(this.lblNumberOfProcessingDicts);
            this.MaximizeBox = true;
            this.Name = "FrmAdaptationProgress";
            this.Load += new System.EventHandler(this.FrmAdaptationProgress_Load);
            ((System.ComponentModel.ISupportInitialize)(this.griAdaptation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ds)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid griAdaptation;
        private Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data.DSAdaptationProgress _ds;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraLabel lblAdaptationProgress;
        private Infragistics.Win.Misc.UltraLabel lblNumberOfProcessingDicts;
        private Infragistics.Win.Misc.UltraButton btnContinue;
    }
}
