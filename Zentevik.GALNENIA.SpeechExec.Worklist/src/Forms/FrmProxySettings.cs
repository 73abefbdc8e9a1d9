/*
 * Edits one ProxySettings value in three steps. SetProxySettings copies a given object into the
 * controls, the user edits them, and GetProxySettings builds a new object from the controls. User
 * name and password are decrypted through Encryption.I for display and encrypted again on the way
 * out. An empty value stays empty both ways, and a value that fails to decrypt is logged and shown
 * empty. updateEnabledState runs after each load and each change of mode or authentication, and
 * OnShown puts the focus into a text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Interop;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Edits the proxy the program uses: none, the system's, or a server of the user's with
    /// optional credentials. The credentials are shown decrypted and handed back encrypted, as
    /// the settings keep them. The server fields are enabled only for the user's own proxy.
    /// </summary>
    internal class FrmProxySettings : FrmBase
    {
        private readonly RadioButton rbNoProxy = new RadioButton { Text = "No proxy", AutoSize = true };
        private readonly RadioButton rbSystemProxy = new RadioButton { Text = "Use system proxy settings", AutoSize = true };
        private readonly RadioButton rbCustomProxy = new RadioButton { Text = "Manual proxy configuration", AutoSize = true };
        private readonly TextBox txtAddress = new TextBox { Width = 220 };
        /// <summary>
        /// Covers the full range of TCP port numbers.
        /// </summary>
        private readonly NumericUpDown numPort = new NumericUpDown { Minimum = 0, Maximum = 65535, Width = 80 };
        private readonly CheckBox chkAuthentication = new CheckBox { Text = "Proxy server requires authentication", AutoSize = true };
        private readonly TextBox txtUserName = new TextBox { Width = 220 };
        private readonly TextBox txtPassword = new TextBox { Width = 220, UseSystemPasswordChar = true };

        public FrmProxySettings()
        {
            Trace.LogEnter("FrmProxySettings", "FrmProxySettings");
            Text = "Proxy Settings";
            DialogLayout.SetFixedDialog(this, FormStartPosition.WindowsDefaultLocation, new Size(380, 300));
            ShowInTaskbar = false;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10), WrapContents = false };
            panel.Controls.AddRange(new Control[] { rbNoProxy, rbSystemProxy, rbCustomProxy,
                new Label { Text = "Address:", AutoSize = true }, txtAddress, new Label { Text = "Port:", AutoSize = true }, numPort,
                chkAuthentication, new Label { Text = "User name:", AutoSize = true }, txtUserName, new Label { Text = "Password:", AutoSize = true }, txtPassword });
            Controls.Add(panel);
            DialogLayout.AddButtonRow(this, new Button { Text = "OK", DialogResult = DialogResult.OK }, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            // This is the state shown when SetProxySettings is never called.
            rbNoProxy.Checked = true;
            // Only the manual radio needs the handler: checking any other radio in the group
            // unchecks it, which raises its CheckedChanged too.
            EventHandler update = (s, e) => updateEnabledState();
            rbCustomProxy.CheckedChanged += update;
            chkAuthentication.CheckedChanged += update;
            updateEnabledState();
        }

        /// <summary>True: the first empty enabled text box gets the focus; false: the first enabled one, all its text selected.</summary>
        internal bool SelectFirstEnabledText { get; set; }

        internal void SetProxySettings(ProxySettings proxySettings)
        {
            rbNoProxy.Checked = proxySettings.ProxyMode == ProxyMode.NoProxy;
            rbSystemProxy.Checked = proxySettings.ProxyMode == ProxyMode.SystemProxy;
            rbCustomProxy.Checked = proxySettings.ProxyMode == ProxyMode.CustomProxy;
            txtAddress.Text = proxySettings.ProxyServerAddress;
            // NumericUpDown throws for values outside its range, so the stored port is clamped
            // first: a stored 70000 shows as 65535.
            numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, proxySettings.ProxyServerPort));
            chkAuthentication.Checked = proxySettings.UseCustomProxyAuthentication;
            // The credentials are filled even when authentication is off, so they are still there
            // if the user turns it on.
            txtUserName.Text = decrypt(proxySettings.GetCustomAuthenticationUserNameEncrypted());
            txtPassword.Text = decrypt(proxySettings.GetCustomAuthenticationPasswordEncrypted());
            updateEnabledState();
        }

        internal ProxySettings GetProxySettings()
        {
            // Both credentials are encrypted whatever the mode, so text in disabled boxes is kept
            // in the result.
            ProxySettings proxySettings = new ProxySettings(encrypt(txtUserName.Text), encrypt(txtPassword.Text));
            // Manual is checked first, then system; if neither radio is checked, the result is
            // NoProxy.
            proxySettings.ProxyMode = rbCustomProxy.Checked ? ProxyMode.CustomProxy : rbSystemProxy.Checked ? ProxyMode.SystemProxy : ProxyMode.NoProxy;
            proxySettings.ProxyServerAddress = txtAddress.Text;
            proxySettings.ProxyServerPort = (int)numPort.Value;
            proxySettings.UseCustomProxyAuthentication = chkAuthentication.Checked;
            return proxySettings;
        }

        /// <summary>Shows the dialog modally over a WPF window.</summary>
        internal DialogResult ShowDialog(System.Windows.Window owner)
        {
            // Wraps the WPF window's handle in a NativeWindow so that the Windows Forms ShowDialog
            // can use it as owner.
            NativeWindow ownerWindow = new NativeWindow();
            ownerWindow.AssignHandle(new WindowInteropHelper(owner).Handle);
            try
            {
                return ShowDialog(ownerWindow);
            }
            finally
            {
                // ReleaseHandle detaches the wrapper without destroying the WPF window, and it
                // runs even if ShowDialog throws.
                ownerWindow.ReleaseHandle();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Boxes are tried in the order address, user name, password.
            foreach (TextBox textBox in new[] { txtAddress, txtUserName, txtPassword })
            {
                // Disabled boxes are skipped, and with SelectFirstEnabledText so are filled ones.
                // Example: manual mode, address filled, authentication off. With the flag set, no
                // box qualifies and the focus is left unchanged; without it, the address gets the
                // focus with its text selected.
                if (!textBox.Enabled || (SelectFirstEnabledText && textBox.Text.Length > 0)) continue;
                textBox.Focus();
                textBox.SelectAll();
                break;
            }
        }

        private void updateEnabledState()
        {
            // The server fields follow the manual radio alone; the credential boxes also need the
            // authentication box ticked.
            txtAddress.Enabled = numPort.Enabled = chkAuthentication.Enabled = rbCustomProxy.Checked;
            txtUserName.Enabled = txtPassword.Enabled = rbCustomProxy.Checked && chkAuthentication.Checked;
        }

        private static string decrypt(string encrypted)
        {
            // Null or empty input gives an empty string without calling the decryptor.
            if (string.IsNullOrEmpty(encrypted)) return "";
            try
            {
                return Encryption.I.DecryptString(encrypted);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                return "";
            }
        }

        private static string encrypt(string plain)
        {
            // Empty input stays an empty string instead of being encrypted.
            return string.IsNullOrEmpty(plain) ? "" : Encryption.I.EncryptString(plain);
        }
    }
}
