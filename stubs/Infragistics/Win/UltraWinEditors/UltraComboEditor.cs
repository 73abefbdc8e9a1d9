// Stand-in for Infragistics.Win.UltraWinEditors.UltraComboEditor: a WinForms combo box bound
// to a list, whose Value is the selected item's value member.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraComboEditor : ComboBox, System.ComponentModel.ISupportInitialize
    {
        public new Infragistics.Win.DropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown;
            set => base.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        public bool SyncWithCurrencyManager { get; set; }
        public object Value => SelectedIndex < 0 ? null : SelectedValue;
        private bool _bound;
        public event EventHandler SelectionChanged;
        /// <summary>Binds the list; selection changes are reported from here on.</summary>
        public void DataBind() { _bound = true; }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_bound || DataSource == null) SelectionChanged?.Invoke(this, e);
        }
    }
}
