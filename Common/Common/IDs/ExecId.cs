namespace Zentevik.GALNENIA.SpeechExec.Common.IDs
{
    /// <summary>
    /// A numeric id of a list entry (e.g. an enum member offered in a combo box); two ids are equal
    /// when their numbers are.
    /// </summary>
    public class ExecId
    {
        public ExecId(int id)
        {
            Id = id;
        }

        public int Id { get; }

        public override bool Equals(object obj) => obj is ExecId other && other.Id == Id;

        public override int GetHashCode() => Id;

        public override string ToString() => Id.ToString();
    }
}
