using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The values a user added to a property's list of choices (for example own worktypes),
    /// kept per property identifier for this session.
    /// </summary>
    internal class UserCustomStringsController
    {
        private static UserCustomStringsController m_instance;

        internal static UserCustomStringsController I
        {
            get { return m_instance ?? (m_instance = new UserCustomStringsController()); }
        }

        internal bool Enabled
        {
            get { return true; }
        }

        internal CustomStringPropertyList CustomStringProperties { get; } = new CustomStringPropertyList();

        internal string[] GetCustomStringsByPropertyID(string propertyID)
        {
            return CustomStringProperties.Where(p => p.PropertyID == propertyID).Select(p => p.Value).ToArray();
        }

        internal class CustomStringProperty
        {
            internal string PropertyID;
            internal string Value;
        }

        internal class CustomStringPropertyList : List<CustomStringProperty>
        {
            /// <summary>The entry for the value of the property, or null.</summary>
            internal CustomStringProperty this[string propertyID, string value]
            {
                get { return this.FirstOrDefault(p => p.PropertyID == propertyID && p.Value == value); }
            }

            internal void Add(string propertyID, string value)
            {
                Add(new CustomStringProperty { PropertyID = propertyID, Value = value });
            }
        }
    }
}
