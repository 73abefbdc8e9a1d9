using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
    partial class FrmAddUnknownWords
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUnknownWords));
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("UnknownWords", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AddToVocabulary");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WrittenForm");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpokenForm");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RelevantProfilesNames");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RelevantTopic");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RelevantProfiles");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EditWord", 0);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.grbVocabularyExtension = new Infragistics.Win.Misc.UltraGroupBox();
            this.pnlVocabularyExtensionDescription = new System.Windows.Forms.Panel();
            this.picInfoProvider = new System.Windows.Forms.PictureBox();
            this.lblVocabularyExtensionDescription = new System.Windows.Forms.Label();
            this.cmbApplyToAllWords = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblApplyToAllWordsDescription = new Infragistics.Win.Misc.UltraLabel();
            this.btnDeselectAll = new Infragistics.Win.Misc.UltraButton();
            this.btnSelectAll = new Infragistics.Win.Misc.UltraButton();
            this.griVocabularyExtension = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid();
            this._ds = new Zentevik.GALNENIA.SpeechExec.Recognition.Data.DSUnknownWords();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.toolTipManager = new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecToolTipManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grbVocabularyExtension)).BeginInit();
            this.grbVocabularyExtension.SuspendLayout();
            this.pnlVocabularyExtensionDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbApplyToAllWords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.griVocabularyExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ds)).BeginInit();
            this.SuspendLayout();
            // 
            // grbVocabularyExtension
            // 
            resources.ApplyResources(this.grbVocabularyExtension, "grbVocabularyExtension");
            this.grbVocabularyExtension.Controls.Add(this.pnlVocabularyExtensionDescription);
            this.grbVocabularyExtension.Controls.Add(this.cmbApplyToAllWords);
            this.grbVocabularyExtension.Controls.Add(this.lblApplyToAllWordsDescription);
            this.grbVocabularyExtension.Controls.Add(this.btnDeselectAll);
            this.grbVocabularyExtension.Controls.Add(this.btnSelectAll);
            this.grbVocabularyExtension.Controls.Add(this.griVocabularyExtension);
            this.grbVocabularyExtension.Name = "grbVocabularyExtension";
            // 
            // pnlVocabularyExtensionDescription
            // 
            resources.ApplyResources(this.pnlVocabularyExtensionDescription, "pnlVocabularyExtensionDescription");
            this.pnlVocabularyExtensionDescription.Controls.Add(this.picInfoProvider);
            this.pnlVocabularyExtensionDescription.Controls.Add(this.lblVocabularyExtensionDescription);
            this.pnlVocabularyExtensionDescription.Name = "pnlVocabularyExtensionDescription";
            // 
            // picInfoProvider
            // 
            resources.ApplyResources(this.picInfoProvider, "picInfoProvider");
            this.picInfoProvider.Image = global::Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Properties.Resources.SRInfoProvider;
            this.picInfoProvider.Name = "picInfoProvider";
            this.picInfoProvider.TabStop = false;
            // 
            // lblVocabularyExtensionDescription
            // 
            resources.ApplyResources(this.lblVocabularyExtensionDescription, "lblVocabularyExtensionDescription");
            this.lblVocabularyExtensionDescription.Name = "lblVocabularyExtensionDescription";
            // 
            // cmbApplyToAllWords
            // 
            resources.ApplyResources(this.cmbApplyToAllWords, "cmbApplyToAllWords");
            this.cmbApplyToAllWords.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbApplyToAllWords.Name = "cmbApplyToAllWords";
            this.cmbApplyToAllWords.SyncWithCurrencyManager = false;
            this.cmbApplyToAllWords.SelectionChanged += new System.EventHandler(this.cmbApplyToAllWords_SelectionChanged);
            // 
            // lblApplyToAllWordsDescription
            // 
            resources.ApplyResources(this.lblApplyToAllWordsDescription, "lblApplyToAllWordsDescription");
            this.lblApplyToAllWordsDescription.Name = "lblApplyToAllWordsDescription";
            // 
            // btnDeselectAll
            // 
            resources.ApplyResources(this.btnDeselectAll, "btnDeselectAll");
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // griVocabularyExtension
            // 
            resources.ApplyResources(this.griVocabularyExtension, "griVocabularyExtension");
            this.griVocabularyExtension.AutoApplySorting = true;
            this.griVocabularyExtension.DataMember = "UnknownWords";
            this.griVocabularyExtension.DataSource = this._ds;
            this.griVocabularyExtension.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.LockedWidth = true;
            ultraGridColumn1.MaxWidth = 25;
            ultraGridColumn1.MinWidth = 25;
            ultraGridColumn1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            ultraGridColumn1.Width = 25;
            ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.SortComparisonType = Infragistics.Win.UltraWinGrid.SortComparisonType.CaseInsensitive;
            ultraGridColumn2.Width = 145;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.SortComparisonType = Infragistics.Win.UltraWinGrid.SortComparisonType.CaseInsensitive;
            ultraGridColumn3.Width = 148;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 116;
            ultraGridColumn5.Header.VisiblePosition = 5;
            ultraGridColumn5.Width = 82;
            ultraGridColumn6.Header.VisiblePosition = 6;
            ultraGridColumn6.Width = 85;
            appearance2.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance2.ForeColor = System.Drawing.Color.Blue;
            ultraGridColumn7.CellAppearance = appearance2;
            ultraGridColumn7.Header.VisiblePosition = 4;
            ultraGridColumn7.LockedWidth = true;
            ultraGridColumn7.MaxWidth = 50;
            ultraGridColumn7.MinWidth = 50;
            ultraGridColumn7.Width = 50;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            this.griVocabularyExtension.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.griVocabularyExtension.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.griVocabularyExtension.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            appearance3.BorderColor = System.Drawing.SystemColors.Control;
            this.griVocabularyExtension.DisplayLayout.Override.RowAppearance = appearance3;
            this.griVocabularyExtension.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.griVocabularyExtension.GridLinesVisible = true;
            this.griVocabularyExtension.Name = "griVocabularyExtension";
            this.griVocabularyExtension.MouseDown += new System.Windows.Forms.MouseEventHandler(this.griVocabularyExtension_MouseDown);
            this.griVocabularyExtension.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.griVocabularyExtension_BeforeSelectChange);
            this.griVocabularyExtension.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.griVocabularyExtension_AfterCellUpdate);
            // 
            // _ds
            // 
            this._ds.DataSetName = "DSUnknownWords";
            this._ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolTipManager
            // 
            this.toolTipManager.ContainingControl = this;
            this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
            // 
            // FrmAddUnknownWords
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbVocabularyExtension);
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "FrmAddUnknownWords";
            this.Load += new System.EventHandler(this.FrmVocabularyExtension_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grbVocabularyExtension)).EndInit();
            this.grbVocabularyExtension.ResumeLayout(false);
            this.grbVocabularyExtension.PerformLayout();
            this.pnlVocabularyExtensionDescription.ResumeLayout(false);
            this.pnlVocabularyExtensionDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbApplyToAllWords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.griVocabularyExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ds)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox grbVocabularyExtension;
        private ExecUltraGrid griVocabularyExtension;
        private Infragistics.Win.Misc.UltraButton btnDeselectAll;
        private Infragistics.Win.Misc.UltraButton btnSelectAll;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Data.DSUnknownWords _ds;
        private Infragistics.Win.Misc.UltraLabel lblApplyToAllWordsDescription;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbApplyToAllWords;
        private System.Windows.Forms.PictureBox picInfoProvider;
        private System.Windows.Forms.Label lblVocabularyExtensionDescription;
        private System.Windows.Forms.Panel pnlVocabularyExtensionDescription;
        private ExecToolTipManager toolTipManager;
    }
}
