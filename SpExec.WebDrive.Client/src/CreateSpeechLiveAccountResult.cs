namespace SpExec.WebDrive.Client
{
    /// <summary>
    /// The cloud account that the create-account wizard made.
    /// </summary>
    public class CreateSpeechLiveAccountResult
    {
        public int AccountID { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }
    }
}
