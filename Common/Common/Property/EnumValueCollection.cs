using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
    /// <summary>The choices of an enum-like list, used as the data source of list and combo controls.</summary>
    public class EnumValueCollection : List<EnumValue>
    {
        /// <summary>The index of the entry with the given id, -1 when there is none.</summary>
        public int GetIndexToValue(ExecId value)
        {
            return FindIndex(v => Equals(v.Value, value));
        }
    }
}
