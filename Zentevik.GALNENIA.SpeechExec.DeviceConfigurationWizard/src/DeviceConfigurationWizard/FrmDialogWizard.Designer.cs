namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
        partial class FrmDialogWizard
        {
                private System.ComponentModel.Container components;

                protected override void Dispose(bool disposing)
                {
                        if (disposing && components != null)
                        {
                                components.Dispose();
                        }
                        base.Dispose(disposing);
                }

                #region Windows Form Designer generated
                private void InitializeComponent()
                {
                        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDialogWizard));
                        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
                        this.lbTitle = new Infragistics.Win.Misc.UltraLabel();
                        this.btnBack = new Infragistics.Win.Misc.UltraButton();
                        this.btnNext = new Infragistics.Win.Misc.UltraButton();
                        this.btnCancel = new Infragistics.Win.Misc.UltraButton();
                        this.panWizardControl = new Infragistics.Win.Misc.UltraPanel();
                        this.panWizardControl.SuspendLayout();
                        this.SuspendLayout();
                        // 
                        // lbTitle
                        // 
                        resources.ApplyResources(this.lbTitle, "lbTitle");
                        appearance1.ForeColor = System.Drawing.Color.White;
                        appearance1.ForeColorDisabled = System.Drawing.Color.White;
                        resources.ApplyResources(appearance1, "appearance1");
                        resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
                        appearance1.ForceApplyResources = "FontData|";
                        this.lbTitle.Appearance = appearance1;
                        this.lbTitle.ForeColor = System.Drawing.Color.White;
                        this.lbTitle.Name = "lbTitle";
                        // 
                        // btnBack
                        // 
                        resources.ApplyResources(this.btnBack, "btnBack");
                        this.btnBack.Name = "btnBack";
                        this.btnBack.Click += new System.EventHandler(this.changeActiveTab);
                        // 
                        // btnNext
                        // 
                        resources.ApplyResources(this.btnNext, "btnNext");
                        this.btnNext.Name = "btnNext";
                        this.btnNext.Click += new System.EventHandler(this.changeActiveTab);
                        // 
                        // btnCancel
                        // 
                        resources.ApplyResources(this.btnCancel, "btnCancel");
                        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        this.btnCancel.Name = "btnCancel";
                        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
                        // 
                        // panWizardControl
                        // 
                        resources.ApplyResources(this.panWizardControl, "panWizardControl");
                        this.panWizardControl.Name = "panWizardControl";
                        // 
                        // FrmDialogWizard
                        // 
                        this.AcceptButton = this.btnNext;
                        resources.ApplyResources(this, "$this");
                        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                        this.CancelButton = this.btnCancel;
                        this.Controls.Add(this.panWizardControl);
                        this.Controls.Add(this.btnCancel);
                        this.Controls.Add(this.btnNext);
                        this.Controls.Add(this.btnBack);
                        this.Controls.Add(this.lbTitle);
                        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                        this.Name = "FrmDialogWizard";
                        this.Load += new System.EventHandler(this.DialogWizard_Load);
                        this.panWizardControl.ResumeLayout(false);
                        this.ResumeLayout(false);

                }
                #endregion //Windows Form Designer generated

                private Infragistics.Win.Misc.UltraButton btnBack;
                private Infragistics.Win.Misc.UltraButton btnNext;
                private Infragistics.Win.Misc.UltraButton btnCancel;
                private Infragistics.Win.Misc.UltraLabel lbTitle;
                private Infragistics.Win.Misc.UltraPanel panWizardControl;
        }
}
