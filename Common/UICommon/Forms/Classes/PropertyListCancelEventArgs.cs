using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.Common.Property;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes
{
    /// <summary>Raised when a property list dialog's OK is pressed; Cancel keeps it open.</summary>
    public class PropertyListCancelEventArgs : CancelEventArgs
    {
        public PropertyListCancelEventArgs(PropertyColl properties)
        {
            Properties = properties;
        }

        /// <summary>The properties with the values entered.</summary>
        public PropertyColl Properties { get; }
    }
}
