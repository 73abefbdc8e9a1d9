// Stand-in for Infragistics.Win.UltraWinEditors.UltraNumericEditor: a WinForms NumericUpDown
// whose value, minimum and maximum are set and read as objects.
using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum ButtonDisplayStyle { Default, Always, OnMouseEnter, OnFocus, Never }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars, IncludeBoth }
    public enum MaskedEditTabNavigation { NextSection, NextControl }
}

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraNumericEditor : NumericUpDown, System.ComponentModel.ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
        public char PromptChar { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation TabNavigation { get; set; }
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

        /// <summary>An int while no decimal places are shown (the editor's integer type), else the decimal.</summary>
        public new object Value
        {
            get => DecimalPlaces == 0 ? (object)(int)base.Value : base.Value;
            set => base.Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value)));
        }

        public object MaxValue { get => Maximum; set => Maximum = Convert.ToDecimal(value); }
        public object MinValue { get => Minimum; set => Minimum = Convert.ToDecimal(value); }
    }
}
