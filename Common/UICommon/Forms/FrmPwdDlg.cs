using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>
    /// Asks for a password (twice while the confirmation is editable). The entered password is
    /// handed on only in the form kept in memory by <see cref="EncryptionObject"/>.
    /// </summary>
    public class FrmPwdDlg : FrmBase
    {
        private readonly Label m_lblDescription = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(8) };
        private readonly TextBox m_txtPassword = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top };
        private readonly TextBox m_txtConfirm = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top };
        private readonly Button m_btnOK = new Button { Text = "OK" };
        private readonly Button m_btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        /// <summary>Keeps passwords encrypted in memory with a key made for this process.</summary>
        public static readonly PasswordProtector EncryptionObject = new PasswordProtector();

        /// <summary>Raised when OK is pressed; cancelling it keeps the dialog open.</summary>
        public event CancelEventHandler OKButtonClick;

        public FrmPwdDlg()
        {
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterParent, new Size(360, 150));
            Controls.Add(m_txtConfirm);
            Controls.Add(m_txtPassword);
            Controls.Add(m_lblDescription);
            DialogLayout.AddButtonRow(this, m_btnOK, m_btnCancel);
            m_btnOK.Click += onOKClick;
        }

        public string DescriptionText
        {
            get { return m_lblDescription.Text; }
            set { m_lblDescription.Text = value; }
        }

        public bool ConfirmPasswordEditable
        {
            get { return m_txtConfirm.Visible; }
            set { m_txtConfirm.Visible = value; }
        }

        public bool CancelButtonEnabled
        {
            get { return m_btnCancel.Enabled; }
            set { m_btnCancel.Enabled = value; }
        }

        /// <summary>The password entered, encrypted by EncryptionObject.</summary>
        public string NewPassword1
        {
            get { return EncryptionObject.EncryptString(m_txtPassword.Text); }
        }

        /// <summary>Whether both password fields agree (always while there is no confirmation).</summary>
        public bool PasswordsMatch
        {
            get { return !m_txtConfirm.Visible || m_txtConfirm.Text == m_txtPassword.Text; }
        }

        private void onOKClick(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs(!PasswordsMatch);
            OKButtonClick?.Invoke(this, args);
            if (!args.Cancel) DialogResult = DialogResult.OK;
        }
    }

    /// <summary>Encrypts strings for keeping them in memory, with a random key of this process.</summary>
    public class PasswordProtector
    {
        private readonly byte[] _key = new byte[32];
        private readonly byte[] _iv = new byte[16];

        internal PasswordProtector()
        {
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(_key);
                rng.GetBytes(_iv);
            }
        }

        public string EncryptString(string plain)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform t = aes.CreateEncryptor(_key, _iv))
            {
                byte[] data = Encoding.UTF8.GetBytes(plain ?? "");
                return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string DecryptString(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted)) return "";
            using (Aes aes = Aes.Create())
            using (ICryptoTransform t = aes.CreateDecryptor(_key, _iv))
            {
                byte[] data = Convert.FromBase64String(encrypted);
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
