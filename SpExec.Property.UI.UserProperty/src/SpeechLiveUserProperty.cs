/*
 * Holds a user property's name with trailing asterisks and spaces stripped, and raises a change
 * notification when the name is replaced.
 */
using System.ComponentModel;

using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Property.UI.UserProperty
{
    public class SpeechLiveUserProperty : UserProperty
    {
        private string _propertyName;

        public string PropertyName
        {
            get => this._propertyName;
            set
            {
                // The check uses the untrimmed input, so setting "Name*" over a stored "Name"
                // still raises a notification, and a differing null input throws in TrimEnd.
                if (this._propertyName != value)
                {
                    this._propertyName = value.TrimEnd(new char[] { '*', ' ' });
                    this.RaisePropertyChanged(_PropertyNameChangedArgs);
                }
            }
        }

        /// <summary>
        /// Static, so a single event-args instance is built once and reused for every notification
        /// from every instance.
        /// </summary>
        private static readonly PropertyChangedEventArgs _PropertyNameChangedArgs = ObservableObject.CreateArgs<UserProperty>(o => o.PropertyName);
    }
}
