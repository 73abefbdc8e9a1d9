namespace Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool
{
    partial class FrmDictPropConfiguration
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDictPropConfiguration));
            this.lstProperties = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.lblIdentifier = new System.Windows.Forms.Label();
            this.txtIdentifier = new System.Windows.Forms.TextBox();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.txtDisplayName = new System.Windows.Forms.TextBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.chkEditableByAuthor = new System.Windows.Forms.CheckBox();
            this.chkEditableByTranscriptionist = new System.Windows.Forms.CheckBox();
            this.chkRequiredByAuthor = new System.Windows.Forms.CheckBox();
            this.chkRequiredByTranscriptionist = new System.Windows.Forms.CheckBox();
            this.lblEnumValues = new System.Windows.Forms.Label();
            this.txtEnumValues = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstProperties
            // 
            this.lstProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lstProperties.IntegralHeight = false;
            this.lstProperties.Location = new System.Drawing.Point(12, 12);
            this.lstProperties.Name = "lstProperties";
            this.lstProperties.Size = new System.Drawing.Size(250, 324);
            this.lstProperties.TabIndex = 0;
            this.lstProperties.SelectedIndexChanged += new System.EventHandler(this.lstProperties_SelectedIndexChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(12, 345);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(122, 25);
            this.btnAdd.TabIndex = 1;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(140, 345);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(122, 25);
            this.btnRemove.TabIndex = 2;
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Location = new System.Drawing.Point(12, 376);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(122, 25);
            this.btnUp.TabIndex = 3;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.Location = new System.Drawing.Point(140, 376);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(122, 25);
            this.btnDown.TabIndex = 4;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // lblIdentifier
            // 
            this.lblIdentifier.Location = new System.Drawing.Point(278, 15);
            this.lblIdentifier.Name = "lblIdentifier";
            this.lblIdentifier.Size = new System.Drawing.Size(140, 20);
            resources.ApplyResources(this.lblIdentifier, "lblIdentifier");
            // 
            // txtIdentifier
            // 
            this.txtIdentifier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIdentifier.Location = new System.Drawing.Point(424, 12);
            this.txtIdentifier.Name = "txtIdentifier";
            this.txtIdentifier.Size = new System.Drawing.Size(244, 20);
            this.txtIdentifier.TabIndex = 5;
            this.txtIdentifier.TextChanged += new System.EventHandler(this.field_Changed);
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.Location = new System.Drawing.Point(278, 44);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Size = new System.Drawing.Size(140, 20);
            resources.ApplyResources(this.lblDisplayName, "lblDisplayName");
            // 
            // txtDisplayName
            // 
            this.txtDisplayName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDisplayName.Location = new System.Drawing.Point(424, 41);
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.Size = new System.Drawing.Size(244, 20);
            this.txtDisplayName.TabIndex = 6;
            this.txtDisplayName.TextChanged += new System.EventHandler(this.field_Changed);
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(278, 73);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(140, 20);
            resources.ApplyResources(this.lblType, "lblType");
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Items.AddRange(new object[] {
            resources.GetString("cmbType.Items"),
            resources.GetString("cmbType.Items1"),
            resources.GetString("cmbType.Items2"),
            resources.GetString("cmbType.Items3"),
            resources.GetString("cmbType.Items4"),
            resources.GetString("cmbType.Items5"),
            resources.GetString("cmbType.Items6")});
            this.cmbType.Location = new System.Drawing.Point(424, 70);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(160, 21);
            this.cmbType.TabIndex = 7;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.field_Changed);
            // 
            // chkEditableByAuthor
            // 
            this.chkEditableByAuthor.Location = new System.Drawing.Point(278, 100);
            this.chkEditableByAuthor.Name = "chkEditableByAuthor";
            this.chkEditableByAuthor.Size = new System.Drawing.Size(390, 22);
            this.chkEditableByAuthor.TabIndex = 8;
            resources.ApplyResources(this.chkEditableByAuthor, "chkEditableByAuthor");
            this.chkEditableByAuthor.CheckedChanged += new System.EventHandler(this.field_Changed);
            // 
            // chkEditableByTranscriptionist
            // 
            this.chkEditableByTranscriptionist.Location = new System.Drawing.Point(278, 124);
            this.chkEditableByTranscriptionist.Name = "chkEditableByTranscriptionist";
            this.chkEditableByTranscriptionist.Size = new System.Drawing.Size(390, 22);
            this.chkEditableByTranscriptionist.TabIndex = 9;
            resources.ApplyResources(this.chkEditableByTranscriptionist, "chkEditableByTranscriptionist");
            this.chkEditableByTranscriptionist.CheckedChanged += new System.EventHandler(this.field_Changed);
            // 
            // chkRequiredByAuthor
            // 
            this.chkRequiredByAuthor.Location = new System.Drawing.Point(278, 148);
            this.chkRequiredByAuthor.Name = "chkRequiredByAuthor";
            this.chkRequiredByAuthor.Size = new System.Drawing.Size(390, 22);
            this.chkRequiredByAuthor.TabIndex = 10;
            resources.ApplyResources(this.chkRequiredByAuthor, "chkRequiredByAuthor");
            this.chkRequiredByAuthor.CheckedChanged += new System.EventHandler(this.field_Changed);
            // 
            // chkRequiredByTranscriptionist
            // 
            this.chkRequiredByTranscriptionist.Location = new System.Drawing.Point(278, 172);
            this.chkRequiredByTranscriptionist.Name = "chkRequiredByTranscriptionist";
            this.chkRequiredByTranscriptionist.Size = new System.Drawing.Size(390, 22);
            this.chkRequiredByTranscriptionist.TabIndex = 11;
            resources.ApplyResources(this.chkRequiredByTranscriptionist, "chkRequiredByTranscriptionist");
            this.chkRequiredByTranscriptionist.CheckedChanged += new System.EventHandler(this.field_Changed);
            // 
            // lblEnumValues
            // 
            this.lblEnumValues.Location = new System.Drawing.Point(278, 202);
            this.lblEnumValues.Name = "lblEnumValues";
            this.lblEnumValues.Size = new System.Drawing.Size(390, 20);
            resources.ApplyResources(this.lblEnumValues, "lblEnumValues");
            // 
            // txtEnumValues
            // 
            this.txtEnumValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnumValues.Location = new System.Drawing.Point(278, 224);
            this.txtEnumValues.Multiline = true;
            this.txtEnumValues.Name = "txtEnumValues";
            this.txtEnumValues.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEnumValues.Size = new System.Drawing.Size(390, 112);
            this.txtEnumValues.TabIndex = 12;
            this.txtEnumValues.TextChanged += new System.EventHandler(this.field_Changed);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(464, 376);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 25);
            this.btnSave.TabIndex = 13;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(570, 376);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.TabIndex = 14;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmDictPropConfiguration
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(682, 413);
            this.Controls.Add(this.lstProperties);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.lblIdentifier);
            this.Controls.Add(this.txtIdentifier);
            this.Controls.Add(this.lblDisplayName);
            this.Controls.Add(this.txtDisplayName);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.chkEditableByAuthor);
            this.Controls.Add(this.chkEditableByTranscriptionist);
            this.Controls.Add(this.chkRequiredByAuthor);
            this.Controls.Add(this.chkRequiredByTranscriptionist);
            this.Controls.Add(this.lblEnumValues);
            this.Controls.Add(this.txtEnumValues);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.MinimumSize = new System.Drawing.Size(560, 360);
            this.Name = "FrmDictPropConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox lstProperties;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Label lblIdentifier;
        private System.Windows.Forms.TextBox txtIdentifier;
        private System.Windows.Forms.Label lblDisplayName;
        private System.Windows.Forms.TextBox txtDisplayName;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.CheckBox chkEditableByAuthor;
        private System.Windows.Forms.CheckBox chkEditableByTranscriptionist;
        private System.Windows.Forms.CheckBox chkRequiredByAuthor;
        private System.Windows.Forms.CheckBox chkRequiredByTranscriptionist;
        private System.Windows.Forms.Label lblEnumValues;
        private System.Windows.Forms.TextBox txtEnumValues;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
    }
}
