// Stand-in for Infragistics.Win.UltraWinDock (UltraDockManager, DockableControlPane): the manager
// keeps a pane per docked control by key; closing a pane hides its control, opening shows it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public class DockableControlPane
    {
        private bool _closed;

        public DockableControlPane(string key, string text, Control control)
        {
            Key = key;
            Text = text;
            Control = control;
        }

        public string Key { get; }
        public string Text { get; set; }
        public Control Control { get; }
        internal UltraDockManager Manager { get; set; }

        public bool Closed
        {
            get => _closed;
            set
            {
                if (_closed == value) return;
                _closed = value;
                // Closing only hides the control and opening only shows it again; nothing is
                // docked, floated or laid out here, as the library's manager does.
                if (Control != null) Control.Visible = !value;
                Manager?.OnPaneClosedChanged(this);
            }
        }

        public void Show() => Closed = false;
        public void Close() => Closed = true;
    }

    public class DockableControlPanesCollection : List<DockableControlPane>
    {
        /// <summary>The pane of the given key, or null.</summary>
        public DockableControlPane this[string key] => Find(p => p.Key == key);
        public bool Exists(string key) => this[key] != null;
    }

    public class PaneEventArgs : EventArgs
    {
        public PaneEventArgs(DockableControlPane pane) { Pane = pane; }
        public DockableControlPane Pane { get; }
    }

    public delegate void PaneEventHandler(object sender, PaneEventArgs e);

    public class UltraDockManager : Component, ISupportInitialize
    {
        public UltraDockManager() { }
        public UltraDockManager(IContainer container) { container?.Add(this); }

        public event PaneEventHandler AfterPaneClosedChanged;

        public DockableControlPanesCollection ControlPanes { get; } = new DockableControlPanesCollection();
        public Control HostControl { get; set; }

        /// <summary>Adds a pane for the control under the given key.</summary>
        public DockableControlPane AddPane(string key, string text, Control control)
        {
            var pane = new DockableControlPane(key, text, control) { Manager = this };
            ControlPanes.Add(pane);
            return pane;
        }

        internal void OnPaneClosedChanged(DockableControlPane pane) => AfterPaneClosedChanged?.Invoke(this, new PaneEventArgs(pane));

        public void BeginInit() { }
        public void EndInit() { }
    }
}
