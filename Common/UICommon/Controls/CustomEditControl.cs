using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>The kinds of values a CustomEditControl edits.</summary>
    public enum EditType
    {
        Text,
        Int,
        Double,
        List,
        CheckedList,
        Date,
        DateTime
    }

    /// <summary>
    /// A value field whose editor follows its EditType: a text box, a number field, a date
    /// picker, a drop-down list or a list of check boxes. Value is the edited value (the checked
    /// items joined by commas for a checked list).
    /// </summary>
    public class CustomEditControl : UserControl
    {
        private readonly TextBox _text = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// The bounds span the whole decimal range, so setting any parsed number never throws for
        /// being out of range.
        /// </summary>
        private readonly NumericUpDown _number = new NumericUpDown { Dock = DockStyle.Fill, Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
        private readonly DateTimePicker _date = new DateTimePicker { Dock = DockStyle.Fill };
        private readonly ComboBox _list = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckedListBox _checkedList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private EditType _editType;

        public event EventHandler ValueChanged;

        public CustomEditControl()
        {
            Height = 21;
            // All five editors are always children. EditType only toggles their visibility, so
            // each editor keeps its value when the type changes.
            foreach (Control c in new Control[] { _text, _number, _date, _list, _checkedList })
            {
                Controls.Add(c);
                // Forwards the editors' key presses so that KeyDown handlers on this control see
                // them.
                c.KeyDown += (s, e) => OnKeyDown(e);
            }
            _text.TextChanged += RaiseValueChanged;
            _number.ValueChanged += RaiseValueChanged;
            _date.ValueChanged += RaiseValueChanged;
            _list.SelectedIndexChanged += RaiseValueChanged;
            _list.TextChanged += RaiseValueChanged;
            // ItemCheck fires before the check state changes. Posting the event lets CheckedItems
            // include the change when Value is read. Without a handle it runs at once and still
            // sees the old state.
            _checkedList.ItemCheck += (s, e) => BeginInvokeIfPossible(() => RaiseValueChanged(s, e));
            // Sets visibility and height for the default type. Before this, every editor is
            // visible.
            EditType = EditType.Text;
        }

        private void BeginInvokeIfPossible(Action a)
        {
            if (IsHandleCreated) BeginInvoke(a); else a();
        }

        private void RaiseValueChanged(object sender, EventArgs e) => ValueChanged?.Invoke(this, EventArgs.Empty);

        public EditType EditType
        {
            get { return _editType; }
            set
            {
                _editType = value;
                _text.Visible = value == EditType.Text;
                _number.Visible = value == EditType.Int || value == EditType.Double;
                _number.DecimalPlaces = value == EditType.Double ? 2 : 0;
                _date.Visible = value == EditType.Date || value == EditType.DateTime;
                _date.Format = value == EditType.DateTime ? DateTimePickerFormat.Custom : DateTimePickerFormat.Short;
                // The custom pattern only takes effect with Format Custom, that is for DateTime:
                // the culture's short date, a space, then its short time.
                _date.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
                _list.Visible = value == EditType.List;
                _checkedList.Visible = value == EditType.CheckedList;
                // The checked list gets room for several rows. 21 matches the single-line editors.
                Height = value == EditType.CheckedList ? 80 : 21;
            }
        }

        public bool ReadOnly
        {
            get { return _text.ReadOnly; }
            // The date picker, combo and checked list have no ReadOnly, so they are disabled
            // instead. The getter reports the text box alone.
            set { _text.ReadOnly = value; _number.ReadOnly = value; _date.Enabled = _list.Enabled = _checkedList.Enabled = !value; }
        }

        public object ListDataSource
        {
            get { return _list.DataSource; }
            set { _list.DataSource = value; }
        }

        public string ListDisplayMember { get { return _list.DisplayMember; } set { _list.DisplayMember = value; } }
        public string ListValueMember { get { return _list.ValueMember; } set { _list.ValueMember = value; } }

        public Infragistics.Win.DropDownStyle ListDropDownStyle
        {
            get { return _list.DropDownStyle == ComboBoxStyle.DropDown ? Infragistics.Win.DropDownStyle.DropDown : Infragistics.Win.DropDownStyle.DropDownList; }
            set { _list.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }

        public ComboBox.ObjectCollection ListItems => _list.Items;

        public CheckedListBox.ObjectCollection CheckedListItems => _checkedList.Items;

        public override string Text
        {
            // Formats with the current culture, so a Double 1.5 reads as "1,5" under a culture
            // with a decimal comma.
            get { return Convert.ToString(Value, CultureInfo.CurrentCulture); }
            set { Value = value; }
        }

        public object Value
        {
            get
            {
                switch (_editType)
                {
                    // The cast truncates toward zero, e.g. a set value "2.7" reads back as 2.
                    case EditType.Int: return (int)_number.Value;
                    case EditType.Double: return (double)_number.Value;
                    case EditType.Date: return _date.Value.Date;
                    case EditType.DateTime: return _date.Value;
                    // With no selected item the typed text is returned. Otherwise the bound value
                    // is returned, falling back to the text when SelectedValue is null.
                    case EditType.List: return _list.SelectedItem == null ? _list.Text : (_list.SelectedValue ?? _list.Text);
                    // Items are joined without spaces, e.g. "a,b". The setter splits on commas, so
                    // an item whose text contains one is not matched.
                    case EditType.CheckedList: return string.Join(",", _checkedList.CheckedItems.Cast<object>().Select(o => o.ToString()));
                    default: return _text.Text;
                }
            }
            set
            {
                // Null becomes "", which parses as nothing: numbers fall back to 0 and dates keep
                // their old value.
                string s = Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
                switch (_editType)
                {
                    case EditType.Int:
                    case EditType.Double:
                        decimal d;
                        // Parses with the current culture. Unparsable text sets 0.
                        _number.Value = decimal.TryParse(s, out d) ? d : 0;
                        break;
                    case EditType.Date:
                    case EditType.DateTime:
                        DateTime t;
                        if (DateTime.TryParse(s, out t)) _date.Value = t;
                        break;
                    case EditType.List:
                        // Text is set first. When bound with a ValueMember, SelectedValue then
                        // selects the row whose value matches even if it differs from the shown
                        // text.
                        _list.Text = s;
                        if (_list.ValueMember != "" && value != null) _list.SelectedValue = value;
                        break;
                    case EditType.CheckedList:
                        // Matching is exact and case-sensitive, and spaces after commas are not
                        // trimmed: "a, b" checks "a" but not "b".
                        var wanted = new HashSet<string>(s.Split(','));
                        for (int i = 0; i < _checkedList.Items.Count; i++)
                            _checkedList.SetItemChecked(i, wanted.Contains(_checkedList.Items[i].ToString()));
                        break;
                    default:
                        _text.Text = s;
                        break;
                }
            }
        }

        /// <summary>
        /// Dates are left unchanged. SelectedIndex -1 clears the list selection.
        /// </summary>
        public void Clear()
        {
            _text.Clear();
            _number.Value = 0;
            _list.SelectedIndex = -1;
            for (int i = 0; i < _checkedList.Items.Count; i++) _checkedList.SetItemChecked(i, false);
        }
    }
}
