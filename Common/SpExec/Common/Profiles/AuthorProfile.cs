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

        /// <summary>The digits of the counter in new dictations' names (padded with zeros).</summary>
        public int FileCounterWidth { get; set; }

        /// <summary>The folder the author's finished dictations go to ("": the finish folder).</summary>
        public string DestinationFolder { get; set; }

        /// <summary>The password the author's dictations are encrypted with.</summary>
        public string Password { get; set; }
    }
}
