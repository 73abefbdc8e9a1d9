/*
 * Talks to the cloud server over HTTP. Every operation is a POST to the base address plus an
 * operation name and query, with the credentials in an X-UserAccount header, and the reply body
 * comes back as bytes. Listings (log-in, folders, files) are UTF-8 text with one record per line
 * and tab-separated fields, parsed here into LoginResult, WebDriveFolder and WebDriveFile. File
 * operations name a file by folder id, hierarchy and name in the query. An HTTP error status
 * becomes a FaultException carrying a GenericFaultDetail that holds a
 * WebDriveServerRefusedException with the status and the server's text.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using SpExec.WebDrive.Client.ErrorHandling;

namespace SpExec.WebDrive.Client.WebDriveServer
{
    /// <summary>A file of a cloud folder as the server lists it.</summary>
    public class WebDriveFile
    {
        public string Hierarchy { get; set; }

        public string Name { get; set; }

        public string Hash { get; set; }

        /// <summary>The account that has the file checked out; empty when none has.</summary>
        public string CheckedOutBy { get; set; }
    }

    /// <summary>The account a log-in signed in to.</summary>
    public class LoginResult
    {
        public int SubscriptionId { get; set; }

        public string SubscriptionName { get; set; }

        public bool IsSuspended { get; set; }
    }

    /// <summary>
    /// The client of the cloud server's service: one call per operation, sent to the server at
    /// the address it is given with the account's credentials (as the activation's UserAccount
    /// packs them). A refusal of the server comes back as a FaultException carrying a GenericFaultDetail.
    /// </summary>
    public class WebDriveServiceClient
    {
        private readonly string _address;
        private readonly string _credentials;

        public WebDriveServiceClient(string address, string credentials)
        {
            // The slash is needed because operation names are appended directly: a base ending in
            // "/api" would otherwise give "/apiLogin" instead of "/api/Login".
            _address = address.EndsWith("/") ? address : address + "/";
            _credentials = credentials;
        }

        public LoginResult Login()
        {
            // The reply is "id\tname\tflag", and only a flag of "1" means suspended. Fewer than
            // three fields throws IndexOutOfRangeException, and a non-numeric id throws
            // FormatException.
            string[] fields = CallText("Login", null).Split('\t');
            return new LoginResult { SubscriptionId = int.Parse(fields[0]), SubscriptionName = fields[1], IsSuspended = fields[2] == "1" };
        }

        public WebDriveFolder[] GetFolders()
        {
            // Each line has five fields: the Guid, the name, the FolderType number, the type for
            // the current user, and "1" when the user owns the folder. The cast does not check
            // that the FolderType number is defined.
            return Lines(CallText("Folders", null)).Select(l => l.Split('\t')).Select(f => new WebDriveFolder
            {
                FolderId = Guid.Parse(f[0]),
                FolderName = f[1],
                FolderType = (FolderType)int.Parse(f[2]),
                FolderTypeForCurrentUser = int.Parse(f[3]),
                IsOwnedByCurrentUser = f[4] == "1",
            }).ToArray();
        }

        public WebDriveFile[] GetFiles(Guid folderId)
        {
            // Each line has four fields: hierarchy, name, hash and the account that has the file
            // checked out. RefreshFolder compares this hash with the cached one to decide what to
            // fetch.
            return Lines(CallText("Files?folder=" + folderId, null)).Select(l => l.Split('\t'))
                .Select(f => new WebDriveFile { Hierarchy = f[0], Name = f[1], Hash = f[2], CheckedOutBy = f[3] }).ToArray();
        }

        public byte[] Download(Guid folderId, string hierarchy, string name)
        {
            return Call(FileOperation("Download", folderId, hierarchy, name), null);
        }

        /// <summary>Stores the file on the server; returns the hash the server holds it with.</summary>
        public string Upload(Guid folderId, string hierarchy, string name, byte[] content)
        {
            // The reply body is decoded as UTF-8 and returned as the hash.
            return Encoding.UTF8.GetString(Call(FileOperation("Upload", folderId, hierarchy, name), content));
        }

        public void Delete(Guid folderId, string hierarchy, string name)
        {
            Call(FileOperation("Delete", folderId, hierarchy, name), null);
        }

        public void Rename(Guid folderId, string hierarchy, string name, string newName)
        {
            // The new name is escaped and appended after the query that FileOperation builds.
            Call(FileOperation("Rename", folderId, hierarchy, name) + "&newName=" + Uri.EscapeDataString(newName), null);
        }

        public void CheckOut(Guid folderId, string hierarchy, string name)
        {
            Call(FileOperation("CheckOut", folderId, hierarchy, name), null);
        }

        public void CheckIn(Guid folderId, string hierarchy, string name)
        {
            Call(FileOperation("CheckIn", folderId, hierarchy, name), null);
        }

        /// <summary>The hash the server gives file contents (hex of their MD5).</summary>
        public static string HashOf(byte[] content)
        {
            using (var md5 = MD5.Create())
            {
                // BitConverter gives uppercase pairs joined by dashes, so removing them leaves 32
                // hex characters. For example, bytes 0x0A and 0xFF give "0A-FF", which becomes
                // "0AFF".
                return BitConverter.ToString(md5.ComputeHash(content)).Replace("-", "");
            }
        }

        private static string FileOperation(string operation, Guid folderId, string hierarchy, string name)
        {
            // A null hierarchy is sent as empty. The Guid is written in its default hyphenated
            // form.
            return operation + "?folder=" + folderId + "&hierarchy=" + Uri.EscapeDataString(hierarchy ?? "") + "&name=" + Uri.EscapeDataString(name);
        }

        private static string[] Lines(string text)
        {
            // Because empty entries are dropped, an empty reply yields no records and a trailing
            // newline adds none.
            return text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private string CallText(string operation, byte[] body)
        {
            return Encoding.UTF8.GetString(Call(operation, body));
        }

        private byte[] Call(string operation, byte[] body)
        {
            var request = (HttpWebRequest)WebRequest.Create(_address + operation);
            request.Method = "POST";
            request.Headers["X-UserAccount"] = _credentials;
            // A body is always written, empty for reads, and ContentLength must be set before the
            // request stream is opened.
            body = body ?? new byte[0];
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return ReadAll(response);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                // Only failures that carry an HTTP response become faults. Failures with no
                // response, such as a timeout, propagate as WebException. The server's text is
                // used both as the fault reason and as the exception message.
                using (var response = (HttpWebResponse)ex.Response)
                {
                    string reason = Encoding.UTF8.GetString(ReadAll(response));
                    throw new FaultException<GenericFaultDetail>(new GenericFaultDetail { Exception = new WebDriveServerRefusedException((int)response.StatusCode, reason) }, reason);
                }
            }
        }

        private static byte[] ReadAll(HttpWebResponse response)
        {
            using (var buffer = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }

    /// <summary>
    /// What the server refused: 401 credentials, 403 subscription suspended, 404 not found,
    /// 409 checked out by another user.
    /// </summary>
    public class WebDriveServerRefusedException : Exception
    {
        public WebDriveServerRefusedException(int status, string message)
            : base(message)
        {
            Status = status;
        }

        /// <summary>
        /// The HTTP status code of the refused call.
        /// </summary>
        public int Status { get; private set; }
    }
}
