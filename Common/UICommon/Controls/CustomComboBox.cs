using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>
    /// A drop-down list bound to a list of objects: shows each object's DisplayMember, its Value
    /// is the selected object's ValueMember; read-only shows the text only.
    /// </summary>
    public class CustomComboBox : ComboBox
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private bool _readOnly;

        public event EventHandler SelectionChanged;

        public new Infragistics.Win.DropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown; }
            set { base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }

        public bool ToolTipActive { get { return _toolTip.Active; } set { _toolTip.Active = value; } }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; Enabled = !value; }
        }

        /// <summary>The selected object as a value list item (null without a selection).</summary>
        public new ValueListItem SelectedItem
        {
            get
            {
                object item = base.SelectedItem;
                return item == null ? null : new ValueListItem(GetItemValue(item), GetItemText(item), item);
            }
            set { if (value == null) SelectedIndex = -1; else base.SelectedItem = value.ListObject; }
        }

        /// <summary>The selected object's value; setting it selects the object of that value
        /// (compared as text).</summary>
        public object Value
        {
            get { return base.SelectedItem == null ? null : GetItemValue(base.SelectedItem); }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    object itemValue = GetItemValue(Items[i]);
                    if (Equals(itemValue, value) || (itemValue != null && value != null && itemValue.ToString() == value.ToString()))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
            }
        }

        private object GetItemValue(object item)
        {
            return string.IsNullOrEmpty(ValueMember) ? item : FilterItemOnProperty(item, ValueMember);
        }

        public void DoDropDown() { if (!_readOnly) DroppedDown = true; }

        public void CloseDropDown(bool keepSelection) { DroppedDown = false; }

        public void RefreshTooltip() { _toolTip.SetToolTip(this, Text); }

        /// <summary>Shows the selected text without the drop-down button.</summary>
        public void ShowTextOnly() { ReadOnly = true; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            RefreshTooltip();
            SelectionChanged?.Invoke(this, e);
        }
    }
}
