namespace SpExec.Common.Environment
{
    /// <summary>
    /// The role that the running application is installed for. The parts of the program name the
    /// two main roles in several ways; those names share one value.
    /// </summary>
    public enum Role
    {
        Author = 0,
        Dictate = Author,
        Dictation = Author,
        Transcriptionist = 1,
        Typist = Transcriptionist,
        SecretaryExpress = 2,
        WebDriveDig = 3,
    }

    /// <summary>
    /// The product level of the running application.
    /// </summary>
    public enum ApplicationLevel
    {
        Standard = 0,
        Pro = 1,
        Professional = Pro,
        Enterprise = 2,
        Premium = 3,
        Individual = 4,
        Lite = 5,
        Client = 6,
        SpeechLive = 7,
        InterchangeMiddleware = 8,
    }

    /// <summary>
    /// The application's product id.
    /// </summary>
    public enum AppId
    {
        SEProW = 0,
        RSO = 1,
    }

    /// <summary>
    /// Level, role and id of the running application; the start sets them.
    /// </summary>
    public class ApplicationInfo
    {
        public static ApplicationInfo I { get; } = new ApplicationInfo();

        public ApplicationLevel Level { get; set; } = ApplicationLevel.Pro;

        public Role Role { get; set; } = Role.Author;

        public AppId Id { get; set; } = AppId.SEProW;

        public bool IsStandard => Level == ApplicationLevel.Standard;
    }
}
