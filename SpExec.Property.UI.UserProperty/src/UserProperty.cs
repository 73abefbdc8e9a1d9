using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Property.UI.UserProperty
{
    /// <summary>
    /// Base of the user properties that the property UI shows: a named, observable value.
    /// </summary>
    public class UserProperty : ObservableObject
    {
        public string PropertyName { get; set; }
    }
}
