using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.PropertyControls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// Lets the user edit a list of properties, one row each (caption and value; read-only rows
    /// for properties that may not be edited). OK hands the entered values to
    /// <see cref="OKButtonClick"/>, which may keep the dialog open; Cancel leaves the properties as
    /// they were.
    /// </summary>
    public class FrmPropertyList : FrmBase
    {
        private readonly DataGridView m_grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
        };
        private readonly Button m_btnOK = new Button { Text = "OK" };
        private readonly Button m_btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private PropertyColl m_properties = new PropertyColl();

        /// <summary>Raised when OK is pressed, with the entered values; cancelling it keeps the dialog open.</summary>
        public event PropertyListOKButtonClickEventHandler OKButtonClick;

        public FrmPropertyList()
        {
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 240);
            m_grid.Columns.Add("Caption", "");
            m_grid.Columns.Add("Value", "");
            m_grid.Columns[0].ReadOnly = true;
            Controls.Add(m_grid);
            DialogLayout.AddButtonRow(this, m_btnOK, m_btnCancel);
            m_btnOK.Click += (s, e) => onOK();
        }

        public AdvPropCtlViewStyleEnum ViewStyle { get; set; }

        /// <summary>The properties shown; after OK they hold the entered values.</summary>
        public PropertyColl Properties
        {
            get { return m_properties; }
            set
            {
                m_properties = value ?? new PropertyColl();
                m_grid.Rows.Clear();
                foreach (Property property in m_properties)
                {
                    int row = m_grid.Rows.Add(property.DisplayName, property.Value);
                    m_grid.Rows[row].Cells[1].ReadOnly = !property.Editable;
                }
            }
        }

        private void onOK()
        {
            m_grid.EndEdit();
            PropertyColl entered = new PropertyColl();
            for (int i = 0; i < m_properties.Count; i++)
            {
                Property property = m_properties[i].Clone();
                property.Value = (m_grid.Rows[i].Cells[1].Value as string) ?? "";
                entered.Add(property);
            }
            PropertyListCancelEventArgs args = new PropertyListCancelEventArgs(entered);
            OKButtonClick?.Invoke(args);
            if (args.Cancel) return;
            m_properties = entered;
            DialogResult = DialogResult.OK;
        }
    }
}
