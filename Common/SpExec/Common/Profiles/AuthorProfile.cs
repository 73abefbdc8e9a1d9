using System;

namespace SpExec.Common.Profiles
{
    /// <summary>
    /// An author the user dictates as: the name and the file name prefix of new dictations.
    /// </summary>
    [Serializable]
    public class AuthorProfile
    {
        public AuthorProfile()
        {
        }

        public AuthorProfile(string authorName)
        {
            AuthorName = authorName;
        }

        public string AuthorName { get; set; }

        public string FileNamePrefix { get; set; }
    }
}
