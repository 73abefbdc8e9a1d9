using Zentevik.GALNENIA.SpeechExec.Common.Property;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.FolderList
{
    /// <summary>One setting of a folder (type, display name, path) as a property list edits it.</summary>
    public class FolderNodeProperty : Property
    {
        public FolderNodeProperty(string uniqueID) : base(uniqueID)
        {
        }
    }
}
