using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
    /// <summary>
    /// Keeps controls enabled only while a check box is checked.
    /// </summary>
    public class ControlAccessHelper : IDisposable
    {
        private readonly Dictionary<CheckBox, List<Control>> _watches = new Dictionary<CheckBox, List<Control>>();

        public void AddCheckWatch(CheckBox checkBox, Control control)
        {
            List<Control> controls;
            if (!_watches.TryGetValue(checkBox, out controls))
            {
                controls = new List<Control>();
                _watches.Add(checkBox, controls);
                checkBox.CheckedChanged += checkBox_CheckedChanged;
            }
            controls.Add(control);
            control.Enabled = checkBox.Checked;
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            foreach (Control control in _watches[checkBox])
                control.Enabled = checkBox.Checked;
        }

        public void Dispose()
        {
            foreach (CheckBox checkBox in _watches.Keys)
                checkBox.CheckedChanged -= checkBox_CheckedChanged;
            _watches.Clear();
        }
    }
}
