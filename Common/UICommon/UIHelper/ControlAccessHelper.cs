/*
 * Ties the Enabled state of controls to the Checked state of check boxes and radio buttons. Each
 * watched button gets one CheckedChanged handler, which sets all its controls to match it. Dispose
 * removes those handlers and clears the lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
    /// <summary>
    /// Keeps controls enabled only while a check box (or radio button) is checked.
    /// </summary>
    public class ControlAccessHelper : IDisposable
    {
        /// <summary>
        /// Maps each watched button to the controls it enables; a button is a key just while its
        /// handler is attached.
        /// </summary>
        private readonly Dictionary<ButtonBase, List<Control>> _watches = new Dictionary<ButtonBase, List<Control>>();

        public void AddCheckWatch(CheckBox checkBox, Control control)
        {
            AddWatch(checkBox, control);
        }

        public void AddCheckWatch(RadioButton radioButton, Control control)
        {
            AddWatch(radioButton, control);
        }

        private void AddWatch(ButtonBase button, Control control)
        {
            List<Control> controls;
            // Only the first watch of a button attaches the handler, so it runs once per change.
            if (!_watches.TryGetValue(button, out controls))
            {
                controls = new List<Control>();
                _watches.Add(button, controls);
                Subscribe(button, true);
            }
            controls.Add(control);
            // Sets the state at once, since the handler reacts only to later changes.
            control.Enabled = IsChecked(button);
        }

        private static bool IsChecked(ButtonBase button)
        {
            CheckBox checkBox = button as CheckBox;
            return checkBox != null ? checkBox.Checked : ((RadioButton)button).Checked;
        }

        private void Subscribe(ButtonBase button, bool subscribe)
        {
            CheckBox checkBox = button as CheckBox;
            RadioButton radioButton = button as RadioButton;
            if (checkBox != null && subscribe) checkBox.CheckedChanged += button_CheckedChanged;
            else if (checkBox != null) checkBox.CheckedChanged -= button_CheckedChanged;
            else if (subscribe) radioButton.CheckedChanged += button_CheckedChanged;
            else radioButton.CheckedChanged -= button_CheckedChanged;
        }

        private void button_CheckedChanged(object sender, EventArgs e)
        {
            ButtonBase button = (ButtonBase)sender;
            // The sender is always a key, as only buttons in _watches get this handler.
            foreach (Control control in _watches[button])
                control.Enabled = IsChecked(button);
        }

        public void Dispose()
        {
            foreach (ButtonBase button in _watches.Keys)
                Subscribe(button, false);
            _watches.Clear();
        }
    }
}
