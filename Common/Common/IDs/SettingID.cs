namespace Zentevik.GALNENIA.SpeechExec.Common.IDs
{
    /// <summary>
    /// The identifier of one setting; the stores keep its value per role under <see cref="ID"/>.
    /// </summary>
    public class SettingID
    {
        public SettingID(string id)
        {
            ID = id;
        }

        public string ID { get; }

        public override string ToString() => ID;
    }
}
