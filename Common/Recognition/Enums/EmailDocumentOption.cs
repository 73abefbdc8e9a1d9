namespace Zentevik.GALNENIA.SpeechExec.Recognition.Enums
{
    /// <summary>How a recognized document is sent by e-mail; None asks each time.</summary>
    public enum EmailDocumentOption
    {
        None = 0,
        TextOnMail = 1,
        AttachmentOnMail = 2,
    }
}
