using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.DomainCombo
{
    /// <summary>
    /// A combo box over a fixed domain of values. DiscreetValue selects the item holding a value
    /// and keeps the value; a value no item holds throws ArgumentOutOfRangeException.
    /// </summary>
    public class DomainCombo : ComboBox
    {
        private object _discreetValue;

        public object DiscreetValue
        {
            get { return _discreetValue; }
            set
            {
                _discreetValue = value;
                if (value == null)
                {
                    SelectedIndex = -1;
                    return;
                }
                for (int i = 0; i < Items.Count; i++)
                {
                    DomainComboItemBase item = Items[i] as DomainComboItemBase;
                    if (item != null && Equals(item.Value, value))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                throw new ArgumentOutOfRangeException("value", value, "No item holds this value.");
            }
        }
    }
}
