namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
    partial class FrmWordEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWordEditor));
            this.lblWrittenForm = new Infragistics.Win.Misc.UltraLabel();
            this.lblSpokenForm = new Infragistics.Win.Misc.UltraLabel();
            this.txtWrittenForm = new System.Windows.Forms.TextBox();
            this.txtSpokenForm = new System.Windows.Forms.TextBox();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.lblWordEditorNote = new Infragistics.Win.Misc.UltraLabel();
            this.picWordEditorError = new System.Windows.Forms.PictureBox();
            this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picWordEditorError)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWrittenForm
            // 
            resources.ApplyResources(this.lblWrittenForm, "lblWrittenForm");
            this.lblWrittenForm.Name = "lblWrittenForm";
            // 
            // lblSpokenForm
            // 
            resources.ApplyResources(this.lblSpokenForm, "lblSpokenForm");
            this.lblSpokenForm.Name = "lblSpokenForm";
            // 
            // txtWrittenForm
            // 
            resources.ApplyResources(this.txtWrittenForm, "txtWrittenForm");
            this.txtWrittenForm.Name = "txtWrittenForm";
            // 
            // txtSpokenForm
            // 
            resources.ApplyResources(this.txtSpokenForm, "txtSpokenForm");
            this.txtSpokenForm.Name = "txtSpokenForm";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // lblWordEditorNote
            // 
            resources.ApplyResources(this.lblWordEditorNote, "lblWordEditorNote");
            this.lblWordEditorNote.Name = "lblWordEditorNote";
            // 
            // picWordEditorError
            // 
            resources.ApplyResources(this.picWordEditorError, "picWordEditorError");
            this.picWordEditorError.Name = "picWordEditorError";
            this.picWordEditorError.TabStop = false;
            // 
            // toolTipManager
            // 
            this.toolTipManager.AutoPopDelay = 15000;
            this.toolTipManager.ContainingControl = this;
            this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.BalloonTip;
            // 
            // FrmWordEditor
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.picWordEditorError);
            this.Controls.Add(this.lblWordEditorNote);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtSpokenForm);
            this.Controls.Add(this.txtWrittenForm);
            this.Controls.Add(this.lblSpokenForm);
            this.Controls.Add(this.lblWrittenForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmWordEditor";
            ((System.ComponentModel.ISupportInitialize)(this.picWordEditorError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Infragistics.Win.Misc.UltraLabel lblWrittenForm;
        private Infragistics.Win.Misc.UltraLabel lblSpokenForm;
        private System.Windows.Forms.TextBox txtWrittenForm;
        private System.Windows.Forms.TextBox txtSpokenForm;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraLabel lblWordEditorNote;
        private System.Windows.Forms.PictureBox picWordEditorError;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
    }
}
