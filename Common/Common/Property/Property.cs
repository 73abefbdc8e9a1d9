using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
    /// <summary>
    /// One value that a property list shows and lets the user edit: its identifier, caption,
    /// type and text, whether it may be edited and whether it must be filled.
    /// </summary>
    public class Property
    {
        public Property(string uniqueID) : this(uniqueID, uniqueID, enBasicTypes.String)
        {
        }

        public Property(string uniqueID, string displayName, enBasicTypes type)
        {
            UniqueID = uniqueID;
            DisplayName = displayName;
            Type = type;
        }

        public string UniqueID { get; }

        public string DisplayName { get; set; }

        public enBasicTypes Type { get; set; }

        public string Value { get; set; } = "";

        public bool Editable { get; set; } = true;

        public bool Required { get; set; }

        public Property Clone()
        {
            return (Property)MemberwiseClone();
        }
    }
}
