// Stand-in for Infragistics.Win.UltraWinEditors.UltraComboEditor: a WinForms combo box that
// either shows a bound list (DataSource with ValueMember/DisplayMember) or its own value list
// items (data value and display text); Value is the selected item's value, a null value shows
// the NullText.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraComboEditor : ComboBox, System.ComponentModel.ISupportInitialize
    {
        private bool _bound;
        private bool _readOnly;
        // A bound list whose selection was cleared: its currency manager keeps a position, the
        // editor shows no selection.
        private bool _cleared, _clearing;

        public UltraComboEditor()
        {
            Items = new EditorItems(this);
        }

        public new Infragistics.Win.DropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown;
            set => base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        public bool SyncWithCurrencyManager { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance NullTextAppearance { get; set; } = new Appearance();
        public string NullText { get; set; } = "";
        public bool Nullable { get; set; } = true;
        public int MaxMRUItems { get; set; }
        public int DropDownListWidth { get => DropDownWidth; set { if (value > 0) DropDownWidth = value; } }
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        /// <summary>
        /// ReadOnly disables the whole control here, which greys it out and blocks focus, whereas
        /// the library's ReadOnly leaves it enabled but not changeable.
        /// </summary>
        public bool ReadOnly { get => _readOnly; set { _readOnly = value; Enabled = !value; } }

        /// <summary>The editor's own value list items.</summary>
        public new EditorItems Items { get; }

        public event EventHandler SelectionChanged;
        public event EventHandler AfterCloseUp;
        public event CancelEventHandler BeforeDropDown;

        public override int SelectedIndex
        {
            get => _cleared ? -1 : base.SelectedIndex;
            set
            {
                if (_clearing) return; // the currency manager going back to its position
                _cleared = _clearing = value < 0 && DataSource != null;
                try { base.SelectedIndex = value; }
                finally { _clearing = false; }
            }
        }

        /// <summary>The selected item's value (the bound ValueMember, or the item's data value).</summary>
        public object Value
        {
            get
            {
                if (SelectedIndex < 0) return null;
                if (DataSource != null) return string.IsNullOrEmpty(ValueMember) ? base.SelectedItem : SelectedValue;
                return (base.SelectedItem as ValueListItem)?.DataValue;
            }
            set
            {
                for (int i = 0; i < base.Items.Count; i++)
                {
                    object itemValue = DataSource != null
                        ? (string.IsNullOrEmpty(ValueMember) ? base.Items[i] : FilterItemOnProperty(base.Items[i], ValueMember))
                        : (base.Items[i] as ValueListItem)?.DataValue;
                    if (Equals(itemValue, value) || (itemValue != null && value != null && itemValue.ToString() == value.ToString()))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
            }
        }

        /// <summary>The selected entry as a value list item (null without a selection).</summary>
        public new ValueListItem SelectedItem
        {
            get
            {
                object item = base.SelectedItem;
                if (item == null || _cleared) return null;
                return item as ValueListItem ?? new ValueListItem(Value, GetItemText(item), item);
            }
            set
            {
                if (value == null) SelectedIndex = -1;
                else base.SelectedItem = base.Items.Contains(value) ? value : value.ListObject;
            }
        }

        public void DataBind() { _bound = true; }
        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnDropDown(EventArgs e)
        {
            var args = new CancelEventArgs();
            BeforeDropDown?.Invoke(this, args);
            if (args.Cancel) { DroppedDown = false; return; }
            base.OnDropDown(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            AfterCloseUp?.Invoke(this, e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_bound || DataSource == null) SelectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Only the plain combo box is painted here, so NullText and the appearances are not drawn,
        /// unlike the library's editor.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>The editor's own items: value list items shown by their display text.</summary>
        public class EditorItems
        {
            private readonly UltraComboEditor _owner;
            internal EditorItems(UltraComboEditor owner) { _owner = owner; }

            public ValueListItem Add(object dataValue, string displayText)
            {
                var item = new ValueListItem(dataValue, displayText);
                _owner.ItemsBase.Add(item);
                return item;
            }

            public void Clear() => _owner.ItemsBase.Clear();
            public int Count => _owner.ItemsBase.Count;
            public ValueListItem this[int index] => _owner.ItemsBase[index] as ValueListItem;
        }

        private ObjectCollection ItemsBase => base.Items;
    }
}
