using System;
using System.IO;
using System.Linq;

namespace SpExec.WebDrive.Client
{
    /// <summary>
    /// Path helpers of the WebDrive client: where a web folder lives on this machine and which
    /// subfolder of it a file is in. Web folders are kept locally as
    /// <c>LocalRootFolder\&lt;subscription id&gt;\&lt;web folder id&gt;</c>.
    /// </summary>
    public class WebDriveUtility
    {
        public WebDriveUtility()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SpeechExec", "WebDrive", "Folders"))
        {
        }

        public WebDriveUtility(string localRootFolder)
        {
            LocalRootFolder = Path.GetFullPath(localRootFolder).TrimEnd(Path.DirectorySeparatorChar);
        }

        public string LocalRootFolder { get; private set; }

        /// <summary>
        /// The local folder that the web folder of the subscription is kept in.
        /// </summary>
        public virtual string GetLocalPathForWebfolderId(int subscriptionId, Guid webfolderId)
        {
            return Path.Combine(LocalRootFolder, subscriptionId.ToString(), webfolderId.ToString());
        }

        /// <summary>True for a file or folder inside a local web folder.</summary>
        public virtual bool IsWebDrivePath(string path)
        {
            return !String.IsNullOrEmpty(path) && GetWebfolderId(path) != Guid.Empty;
        }

        public virtual bool IsAnyWebDrivePath(string[] paths)
        {
            return paths != null && paths.Any(IsWebDrivePath);
        }

        /// <summary>
        /// The id of the web folder that the path lies in; Guid.Empty outside the web folders.
        /// </summary>
        public virtual Guid GetWebfolderId(string path)
        {
            var fullPath = Path.GetFullPath(path);
            if (!fullPath.StartsWith(LocalRootFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                return Guid.Empty;
            }
            var parts = fullPath.Substring(LocalRootFolder.Length + 1).Split(Path.DirectorySeparatorChar);
            Guid webfolderId;
            return parts.Length > 1 && Guid.TryParse(parts[1], out webfolderId) ? webfolderId : Guid.Empty;
        }

        /// <summary>The subscription whose web folder the path lies in; -1 outside the web folders.</summary>
        public virtual int GetSubscriptionId(string path)
        {
            int subscriptionId;
            return IsWebDrivePath(path) && int.TryParse(Path.GetFullPath(path).Substring(LocalRootFolder.Length + 1).Split(Path.DirectorySeparatorChar)[0], out subscriptionId) ? subscriptionId : -1;
        }

        /// <summary>
        /// A cloud dictation is listed locally by its information file, the audio file's name
        /// with ".xml" appended ("memo.dss" - "memo.dss.xml").
        /// </summary>
        public virtual string GetXMLFileNameForDictation(string dictationFilePath)
        {
            return IsXmlFile(dictationFilePath) ? dictationFilePath : dictationFilePath + XmlExtension;
        }

        public virtual string GetAudioFileNameForDictation(string dictationFilePath)
        {
            return IsXmlFile(dictationFilePath) ? dictationFilePath.Substring(0, dictationFilePath.Length - XmlExtension.Length) : dictationFilePath;
        }

        private const string XmlExtension = ".xml";

        private static bool IsXmlFile(string path)
        {
            return path.EndsWith(XmlExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The subfolders between the web folder's local folder and the file, joined by
        /// backslashes ("A\B"); empty for a file directly in the web folder.
        /// </summary>
        public virtual string ConstructSubfolderHierarchy(int subscriptionId, Guid webfolderId, string dictationFilePath)
        {
            var webFolderPath = Path.GetFullPath(GetLocalPathForWebfolderId(subscriptionId, webfolderId))
                                    .TrimEnd(Path.DirectorySeparatorChar);
            var fileFolderPath = Path.GetDirectoryName(Path.GetFullPath(dictationFilePath));
            if (!fileFolderPath.StartsWith(webFolderPath, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fileFolderPath.Substring(webFolderPath.Length).Trim(Path.DirectorySeparatorChar)
                                 .Replace(Path.DirectorySeparatorChar, '\\');
        }
    }
}
