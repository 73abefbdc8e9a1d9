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
        public event EventHandler SelectionChanged;
        public void DataBind() { }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectionChanged?.Invoke(this, e);
        }
    }
}
