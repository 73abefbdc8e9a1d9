using System;
using System.IO;

namespace SpExec.WebDrive.Client
{
    /// <summary>
    /// Path helpers of the WebDrive client: where a web folder lives on this machine and which
    /// subfolder of it a file is in.
    /// </summary>
    public class WebDriveUtility
    {
        /// <summary>
        /// The local folder that the web folder of the subscription is kept in.
        /// </summary>
        public virtual string GetLocalPathForWebfolderId(int subscriptionId, Guid webfolderId)
        {
            // TODO: read from the WebDrive folder settings once they are joined (W17).
            throw new NotImplementedException("The WebDrive folder settings are not joined yet.");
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
