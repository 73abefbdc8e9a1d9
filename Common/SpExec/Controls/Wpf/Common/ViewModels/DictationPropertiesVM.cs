using System.Collections.Generic;
using System.Collections.ObjectModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Controls.Wpf.Common.ViewModels
{
    /// <summary>
    /// The dictation properties panel of the recognition and correction windows: the
    /// displayed properties (ID and value) in their order.
    /// </summary>
    public class DictationPropertiesVM : ObservableObject
    {
        public DictationPropertiesVM()
        {
            Properties = new ObservableCollection<KeyValuePair<string, string>>();
        }

        public ObservableCollection<KeyValuePair<string, string>> Properties { get; private set; }

        /// <summary>True when the panel is shown in a window that is not its own.</summary>
        public bool UsedInOuterWindow { get; set; }

        public bool IsCorrectionWindow { get; set; }

        public void AddProperty(KeyValuePair<string, string> property)
        {
            Properties.Add(property);
        }
    }
}
