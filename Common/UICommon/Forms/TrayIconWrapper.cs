using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>Lets the owner fill the tray icon's context menu when it is opened.</summary>
    public delegate void TrayIconRequestMenuItems(ref MenuItem[] items);

    /// <summary>
    /// The program's icon in the taskbar's notification area: its context menu is built anew
    /// each time from what RequestMenuItems hands back; a double click raises IconDoubleClick.
    /// </summary>
    public class TrayIconWrapper : IDisposable
    {
        private readonly NotifyIcon _notifyIcon = new NotifyIcon();

        public event TrayIconRequestMenuItems RequestMenuItems;
        public event MouseEventHandler IconRightMouseUp;
        public event EventHandler IconDoubleClick;

        public TrayIconWrapper()
        {
            _notifyIcon.ContextMenu = new ContextMenu();
            _notifyIcon.ContextMenu.Popup += (s, e) => FillMenu();
            _notifyIcon.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) IconRightMouseUp?.Invoke(this, e); };
            _notifyIcon.DoubleClick += (s, e) => IconDoubleClick?.Invoke(this, e);
        }

        public System.Drawing.Icon Icon
        {
            get { return _notifyIcon.Icon; }
            set { _notifyIcon.Icon = value; }
        }

        public string Text
        {
            get { return _notifyIcon.Text; }
            set { _notifyIcon.Text = value == null || value.Length < 64 ? value : value.Substring(0, 63); }
        }

        public bool Visible
        {
            get { return _notifyIcon.Visible; }
            set { _notifyIcon.Visible = value; }
        }

        /// <summary>The menu items the owner hands back for the context menu.</summary>
        public MenuItem[] GetMenuItems()
        {
            MenuItem[] items = new MenuItem[0];
            RequestMenuItems?.Invoke(ref items);
            return items ?? new MenuItem[0];
        }

        private void FillMenu()
        {
            _notifyIcon.ContextMenu.MenuItems.Clear();
            _notifyIcon.ContextMenu.MenuItems.AddRange(GetMenuItems());
        }

        public void Dispose()
        {
            _notifyIcon.Visible = false;
            _notifyIcon.Dispose();
        }
    }
}
