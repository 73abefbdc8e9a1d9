/*
 * Builds an editing dialog over a DictationPropertyUI with three parts: a grid tab of the visible
 * properties, one read-only list tab per named tab, and a bottom row of buttons. Each grid row
 * keeps its DictationPropertyInformation in Tag. Every cell edit is turned from shown text back to
 * a stored value through choices and handed to setValue. The "..." button lets the owner change
 * visibility and order, then the grid is rebuilt with the change handler detached. OK and Cancel
 * first commit the pending edit, then close only when ButtonPressed has no handler or returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.DictPropUI
{
    /// <summary>
    /// The window of <see cref="DictationPropertyUI"/>: one row per shown property (required ones
    /// marked "*"; choice lists for enumerations), the named tabs read-only, the audio buttons
    /// when asked. OK and Cancel close only when ButtonPressed agrees.
    /// </summary>
    internal class FrmDictationProperties : FrmBase
    {
        /// <summary>
        /// The source of rows, captions and edit rules, and the receiver of every edited value and
        /// audio request.
        /// </summary>
        private readonly DictationPropertyUI m_ui;
        /// <summary>
        /// Rows come only from VisibleProperties, so the user may not add or delete them;
        /// EditOnEnter opens a cell's editor as soon as it is selected.
        /// </summary>
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, EditMode = DataGridViewEditMode.EditOnEnter };

        /// <summary>Asked on OK and Cancel; false keeps the window open.</summary>
        internal event Func<enDictPropDialogPressedButtonEnum, bool> ButtonPressed;

        internal FrmDictationProperties(DictationPropertyUI ui, IEnumerable<KeyValuePair<string, KeyValuePair<string[], string[]>>> namedTabs, bool audioPanelVisible)
        {
            m_ui = ui;
            // With one dictation the title is its file name; with several it is their count, e.g.
            // three dictations give "3".
            Text = ui.DictationProperties.Length == 1 ? System.IO.Path.GetFileName(ui.DictationProperty.DictationFileName) : ui.DictationProperties.Length.ToString();
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(480, 420);

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            // The main tab reuses the title, so Text must be set before this line.
            TabPage main = new TabPage(Text);
            main.Controls.Add(m_grid);
            tabs.TabPages.Add(main);
            // Each entry's key is the tab caption; its value pairs an array of names with an array
            // of values, matched by index.
            foreach (KeyValuePair<string, KeyValuePair<string[], string[]>> tab in namedTabs)
            {
                ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
                list.Columns.Add("", 200);
                list.Columns.Add("", 240);
                for (int i = 0; i < tab.Value.Key.Length; i++)
                {
                    // A name with no value at its index gets an empty second column, e.g. three
                    // names and two values leave the third row blank; values beyond the last name
                    // are dropped.
                    list.Items.Add(new ListViewItem(new[] { tab.Value.Key[i], i < tab.Value.Value.Length ? tab.Value.Value[i] : "" }));
                }
                TabPage page = new TabPage(tab.Key);
                page.Controls.Add(list);
                tabs.TabPages.Add(page);
            }

            // Right-to-left flow puts the first added control at the right edge: Cancel, then OK,
            // then "...", and the audio buttons to their left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button btnCancel = new Button { Text = "Cancel" };
            Button btnOK = new Button { Text = string.IsNullOrEmpty(ui.OKButtonCaption) ? "OK" : ui.OKButtonCaption, Visible = ui.OKButtonVisible };
            Button btnOrder = new Button { Text = "...", Width = 30 };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK, btnOrder });
            if (audioPanelVisible)
            {
                Button btnPlay = new Button { Text = "Play" };
                Button btnInstruction = new Button { Text = "Instruction" };
                Button btnStop = new Button { Text = "Stop" };
                // raiseAudio takes false for play, true for instruction and null for stop.
                btnPlay.Click += (s, e) => m_ui.raiseAudio(false);
                btnInstruction.Click += (s, e) => m_ui.raiseAudio(true);
                btnStop.Click += (s, e) => m_ui.raiseAudio(null);
                buttons.Controls.AddRange(new Control[] { btnStop, btnInstruction, btnPlay });
            }
            Controls.Add(tabs);
            Controls.Add(buttons);
            // Escape clicks Cancel, so it also goes through close and ButtonPressed may veto it.
            CancelButton = btnCancel;
            btnOK.Click += (s, e) => close(enDictPropDialogPressedButtonEnum.OK, DialogResult.OK);
            btnCancel.Click += (s, e) => close(enDictPropDialogPressedButtonEnum.Cancel, DialogResult.Cancel);
            btnOrder.Click += (s, e) =>
            {
                m_ui.raiseEditVisibilityAndOrder();
                // Refilling sets cell values, which would fire CellValueChanged and write every
                // shown value back through setValue.
                m_grid.CellValueChanged -= onCellValueChanged;
                fillGrid();
                m_grid.CellValueChanged += onCellValueChanged;
            };

            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value" });
            fillGrid();
            // Attached only after the first fill for the same reason as the detach in the "..."
            // handler.
            m_grid.CellValueChanged += onCellValueChanged;
        }

        private void fillGrid()
        {
            m_grid.Rows.Clear();
            foreach (DictationPropertyInformation info in m_ui.VisibleProperties)
            {
                // Required properties get " *" after their caption; the value is set further down
                // once the cell type is known.
                int index = m_grid.Rows.Add(info.DisplayName + (m_ui.isRequired(info) ? " *" : ""), "");
                DataGridViewRow row = m_grid.Rows[index];
                row.Tag = info;
                string text = m_ui.sharedValueText(info.PropertyIdentifier);
                // Editable enumerations and yes/no properties get a choice list with a blank first
                // entry, which lets the value be cleared; read-only ones keep a text cell.
                if ((info.Type == enBasicTypes.ENUM || info.Type == enBasicTypes.Bool) && m_ui.isEditable(info))
                {
                    DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                    cell.Items.Add("");
                    cell.Items.AddRange(choices(info).Select(c => (object)c.Value).ToArray());
                    row.Cells[1] = cell;
                }
                // The stored text is mapped to its shown text, e.g. an enumeration stored by
                // number shows that value's Identifier; text matching no choice is shown as it is.
                row.Cells[1].Value = choices(info).Where(c => c.Key == text).Select(c => c.Value).DefaultIfEmpty(text).First();
                row.Cells[1].ReadOnly = !m_ui.isEditable(info);
                if (info.PropertyIdentifier == m_ui.EditedPropertyID)
                {
                    // Focus goes to the value cell of the property the dialog was opened for.
                    m_grid.CurrentCell = row.Cells[1];
                }
            }
        }

        /// <summary>Stored value and shown text of the choices of enumerations and yes/no properties.</summary>
        private static IEnumerable<KeyValuePair<string, string>> choices(DictationPropertyInformation info)
        {
            if (info.Type == enBasicTypes.Bool)
            {
                return new[] { new KeyValuePair<string, string>("True", "True"), new KeyValuePair<string, string>("False", "False") };
            }
            // An enumeration without EnumValues, or any type other than these two, has no choices,
            // so both mappings fall back to the raw text.
            IEnumDescription[] values = info.Type == enBasicTypes.ENUM ? info.EnumValues ?? new IEnumDescription[0] : new IEnumDescription[0];
            return values.Select(e => new KeyValuePair<string, string>(e.Value.ToString(), e.Identifier));
        }

        private void onCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = m_grid.Rows[e.RowIndex];
            DictationPropertyInformation info = (DictationPropertyInformation)row.Tag;
            // The blank choice leaves a null value, which is stored as an empty string.
            string text = Convert.ToString(row.Cells[1].Value) ?? "";
            // The reverse of the mapping in fillGrid: shown text goes back to its stored key, and
            // text matching no choice is stored as typed. When two choices share a shown text, the
            // first one wins.
            m_ui.setValue(info.PropertyIdentifier, choices(info).Where(c => c.Value == text).Select(c => c.Key).DefaultIfEmpty(text).First());
        }

        private void close(enDictPropDialogPressedButtonEnum button, DialogResult result)
        {
            // Commits the cell being edited, so its value reaches setValue before ButtonPressed
            // judges the dialog.
            m_grid.EndEdit();
            if (ButtonPressed == null || ButtonPressed(button))
            {
                // Setting DialogResult on a modal form closes it.
                DialogResult = result;
            }
        }
    }
}
