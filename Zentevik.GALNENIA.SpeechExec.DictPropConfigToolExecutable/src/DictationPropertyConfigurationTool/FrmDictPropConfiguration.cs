/*
 * Shows the manager's property definitions in a list and edits the selected one in place through
 * the fields beside it. Selecting an item fills the fields from it, and any field change writes
 * all fields straight back into that same definition object, which the manager later saves. The
 * m_bFillingFields flag keeps these two directions apart, so filling the fields is never written
 * back. Add, remove and move go through the manager and then rebuild the list with refreshList,
 * which chooses the item to select. In read-only mode the editing controls, Add and Save stay
 * disabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool.Helper;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool
{
    /// <summary>
    /// Lists the property definitions in their order and edits the selected one.
    /// </summary>
    public partial class FrmDictPropConfiguration : FrmBase
    {
        #region ---------------- Fields ----------------

        /// <summary>
        /// Owns the list of definitions. The list items are those same objects, so edits made here
        /// change what the manager saves.
        /// </summary>
        private readonly DictationPropertyConfigurationToolManager m_manager;
        private readonly bool m_bReadOnly;

        /// <summary>
        /// Set while the fields are filled from the selected definition, so that filling them is
        /// not taken for an edit.
        /// </summary>
        private bool m_bFillingFields = false;

        #endregion

        #region ---------------- Constructors ----------------

        internal FrmDictPropConfiguration(DictationPropertyConfigurationToolManager manager, bool bReadOnly)
        {
            Trace.LogEnter("FrmDictPropConfiguration", "FrmDictPropConfiguration");
            InitializeComponent();
            m_manager = manager;
            m_bReadOnly = bReadOnly;
            Text = Text + " - " + manager.ConfigurationFilePath;
            refreshList(0);
        }

        #endregion

        #region ---------------- Methods ----------------

        /// <summary>
        /// Null when nothing is selected, for example when the list is empty.
        /// </summary>
        private DictationPropertyInformation SelectedProperty
        {
            get { return lstProperties.SelectedItem as DictationPropertyInformation; }
        }

        /// <summary>
        /// Lists the definitions again and selects the one at the given position.
        /// </summary>
        private void refreshList(int selectedIndex)
        {
            lstProperties.BeginUpdate();
            lstProperties.Items.Clear();
            lstProperties.Items.AddRange(m_manager.Properties.ToArray());
            lstProperties.EndUpdate();
            // Clamps to the last item, so removing the last of four (index 3) selects the new last
            // item at index 2. An empty list gives -1, which means no selection.
            if (selectedIndex >= lstProperties.Items.Count)
            {
                selectedIndex = lstProperties.Items.Count - 1;
            }
            lstProperties.SelectedIndex = selectedIndex;
            // Setting the index raises the selection event only when the index changes, so without
            // this call an empty list would leave the old field values showing.
            fillFields();
        }

        private void fillFields()
        {
            DictationPropertyInformation info = SelectedProperty;
            // Setting the text boxes, combo and checkboxes raises field_Changed, and the flag
            // makes it return without writing anything back.
            m_bFillingFields = true;
            txtIdentifier.Text = info == null ? "" : info.PropertyIdentifier;
            txtDisplayName.Text = info == null ? "" : info.DisplayName;
            // The combo position is used as the enBasicTypes value and back, so the combo items
            // must keep the enum's order.
            cmbType.SelectedIndex = info == null ? -1 : (int)info.Type;
            chkEditableByAuthor.Checked = info != null && info.EditableByAuthor;
            chkEditableByTranscriptionist.Checked = info != null && info.EditableByTranscriptionist;
            chkRequiredByAuthor.Checked = info != null && info.RequiredByAuthor;
            chkRequiredByTranscriptionist.Checked = info != null && info.RequiredByTranscriptionist;
            txtEnumValues.Text = info == null ? "" : DictPropHelper.formatEnumValues(info.EnumValues);
            m_bFillingFields = false;

            // With no selection, or in read-only mode, all editing controls are turned off.
            bool bEditable = info != null && !m_bReadOnly;
            foreach (Control control in new Control[] { txtIdentifier, txtDisplayName, cmbType, chkEditableByAuthor, chkEditableByTranscriptionist,
                                                        chkRequiredByAuthor, chkRequiredByTranscriptionist, btnRemove, btnUp, btnDown })
            {
                control.Enabled = bEditable;
            }
            // Only enum and multi-enum properties have values to list.
            txtEnumValues.Enabled = bEditable && (info.Type == enBasicTypes.ENUM || info.Type == enBasicTypes.MULTIENUM);
            btnAdd.Enabled = !m_bReadOnly;
            btnSave.Enabled = !m_bReadOnly;
        }

        /// <summary>
        /// Tells the user when the configuration file could not be read.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The manager sets LoadError when reading the file failed, so the form opens with an
            // empty list.
            if (m_manager.LoadError != null)
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmDictPropConfiguration));
                MessageBox.Show(this, String.Format(resources.GetString("MSG_LOAD_FAILED"), m_manager.ConfigurationFilePath, m_manager.LoadError), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region ---------------- Event handlers ----------------

        private void lstProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bFillingFields)
            {
                fillFields();
            }
        }

        /// <summary>
        /// Writes the fields back into the selected definition.
        /// </summary>
        private void field_Changed(object sender, EventArgs e)
        {
            DictationPropertyInformation info = SelectedProperty;
            // Each change rewrites every property from the fields, so one handler serves all
            // controls.
            if (m_bFillingFields || info == null)
            {
                return;
            }
            // Only the identifier is trimmed; saveConfiguration rejects it if it is empty or
            // repeated, ignoring case.
            info.PropertyIdentifier = txtIdentifier.Text.Trim();
            info.DisplayName = txtDisplayName.Text;
            info.Type = (enBasicTypes)cmbType.SelectedIndex;
            info.EditableByAuthor = chkEditableByAuthor.Checked;
            info.EditableByTranscriptionist = chkEditableByTranscriptionist.Checked;
            info.RequiredByAuthor = chkRequiredByAuthor.Checked;
            info.RequiredByTranscriptionist = chkRequiredByTranscriptionist.Checked;
            bool bEnumType = info.Type == enBasicTypes.ENUM || info.Type == enBasicTypes.MULTIENUM;
            // Switching to a non-enum type drops the value list, and switching back parses the
            // text box again.
            info.EnumValues = bEnumType ? DictPropHelper.parseEnumValues(txtEnumValues.Text) : null;
            txtEnumValues.Enabled = bEnumType;
            if (sender == txtDisplayName)
            {
                // The list shows the display name; re-setting the item redraws it.
                m_bFillingFields = true;
                lstProperties.Items[lstProperties.SelectedIndex] = info;
                m_bFillingFields = false;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            m_manager.addProperty();
            // addProperty appends, so the last index selects the new definition. Focus then goes
            // to its identifier.
            refreshList(m_manager.Properties.Count - 1);
            txtIdentifier.Focus();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // The position is taken before removing, so the neighbour that moves into it is
            // selected.
            int index = lstProperties.SelectedIndex;
            m_manager.removeProperty(SelectedProperty);
            refreshList(index);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // moveProperty returns the item's new position, or its old one at an end (index 0
            // moving up stays 0), so the selection follows the item.
            refreshList(m_manager.moveProperty(SelectedProperty, -1));
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            refreshList(m_manager.moveProperty(SelectedProperty, 1));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmDictPropConfiguration));
            // A file that could not be read is overwritten only after the user answers Yes.
            if (m_manager.LoadError != null &&
                MessageBox.Show(this, String.Format(resources.GetString("MSG_OVERWRITE_UNREADABLE"), m_manager.ConfigurationFilePath), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                String invalidIdentifier = m_manager.saveConfiguration();
                // A non-null result means nothing was written, because an identifier was empty or
                // repeated.
                if (invalidIdentifier != null)
                {
                    MessageBox.Show(this, String.Format(resources.GetString("MSG_INVALID_IDENTIFIER"), invalidIdentifier), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Write failures are logged and reported, and the form stays open with the edits
                // kept.
                Trace.LogError(ex);
                MessageBox.Show(this, String.Format(resources.GetString("MSG_SAVE_FAILED"), ex.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // btnClose is also the form's CancelButton, so Escape closes the form as well.
            Close();
        }

        #endregion
    }
}
