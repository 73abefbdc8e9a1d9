using System;

namespace SpExec.Common.Profiles
{
    /// <summary>
    /// An author the user dictates as: the name, the file name prefix of new dictations and
    /// the folder his dictations go to.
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

        /// <summary>The folder the author's finished and downloaded dictations go to ("" for the usual one).</summary>
        public string DestinationFolder { get; set; }
    }
}
