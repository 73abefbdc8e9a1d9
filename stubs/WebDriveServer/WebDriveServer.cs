// Stands in for the cloud (WebDrive) server that the client of 011 talks to. It runs on this
// machine (an HttpListener on the address it is given, e.g. http://localhost:8766/), keeps
// accounts, their folders and the files of each folder, and answers each operation the client
// sends from what it holds. One request per operation: POST <address><Operation>?<arguments>,
// the credentials in the header X-UserAccount as the client's UserAccount packs them (base64 of
// "subscription;account;password;role;device type;device id", code page 1252), file contents as the body.
// Answers are tab-separated text lines (or the file bytes); a refusal is an HTTP error status
// with its reason as the body: 401 unknown account or wrong password, 403 subscription
// suspended, 404 no such folder or file, 409 the file is checked out by another user. The
// broker's POST <address>accounts (a form with email and password) makes a new account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace WebDriveServer
{
    public class Account
    {
        public int SubscriptionId;
        public string Email;
        public string Password;
        public string SubscriptionName;
        public bool IsSuspended;
        // The role and the device the account signed in with last.
        public string Role;
        public string DeviceId;
    }

    public class Folder
    {
        public Guid FolderId;
        public int SubscriptionId;
        public string Name;
        public int FolderType;
        public int FolderTypeForUser;
        public bool IsOwned;
        // key: hierarchy + "\\" + name, case-insensitive
        public readonly Dictionary<string, StoredFile> Files = new Dictionary<string, StoredFile>(StringComparer.OrdinalIgnoreCase);
    }

    public class StoredFile
    {
        public string Hierarchy;
        public string Name;
        public byte[] Content;
        public string CheckedOutBy = "";

        public string Hash => WebDriveServer.HashOf(Content);
    }

    public class WebDriveServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<Account> _accounts = new List<Account>();
        private readonly List<Folder> _folders = new List<Folder>();
        private Thread _thread;

        public WebDriveServer(string address)
        {
            Address = address.EndsWith("/") ? address : address + "/";
            _listener.Prefixes.Add(Address);
        }

        public string Address { get; private set; }

        public static void Main(string[] args)
        {
            // WebDriveServer.exe <address> <email> <password>: one account with an author, a
            // transcriptionist and an archive folder; runs until Enter is pressed.
            using (var server = new WebDriveServer(args[0]))
            {
                int subscriptionId = server.AddAccount(args[1], args[2], "Account of " + args[1]);
                server.AddFolder(subscriptionId, "Dictations", 1, 1, true);
                server.AddFolder(subscriptionId, "Transcription", 0, 2, true);
                server.AddFolder(subscriptionId, "Archive", 5, 3, true);
                server.Start();
                Console.WriteLine("Cloud server stand-in at {0}, subscription {1}; Enter stops it.", server.Address, subscriptionId);
                Console.ReadLine();
            }
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "WebDriveServer" };
            _thread.Start();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        /// <summary>Adds a user to the subscription of that name (a new one when there is none); returns the subscription's id.</summary>
        public int AddAccount(string email, string password, string subscriptionName)
        {
            lock (_accounts)
            {
                Account member = _accounts.FirstOrDefault(a => a.SubscriptionName == subscriptionName);
                int subscriptionId = member != null ? member.SubscriptionId : _accounts.Select(a => a.SubscriptionId).DefaultIfEmpty(0).Max() + 1;
                var account = new Account { SubscriptionId = subscriptionId, Email = email, Password = password, SubscriptionName = subscriptionName };
                _accounts.Add(account);
                return account.SubscriptionId;
            }
        }

        public Account GetAccount(string email)
        {
            lock (_accounts)
            {
                return _accounts.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));
            }
        }

        public Guid AddFolder(int subscriptionId, string name, int folderType, int folderTypeForUser, bool isOwned)
        {
            var folder = new Folder { FolderId = Guid.NewGuid(), SubscriptionId = subscriptionId, Name = name, FolderType = folderType, FolderTypeForUser = folderTypeForUser, IsOwned = isOwned };
            lock (_accounts)
            {
                _folders.Add(folder);
            }
            return folder.FolderId;
        }

        public void PutFile(Guid folderId, string hierarchy, string name, byte[] content)
        {
            lock (_accounts)
            {
                Folder folder = _folders.First(f => f.FolderId == folderId);
                StoredFile file;
                if (!folder.Files.TryGetValue(hierarchy + "\\" + name, out file))
                {
                    file = new StoredFile { Hierarchy = hierarchy, Name = name };
                    folder.Files.Add(hierarchy + "\\" + name, file);
                }
                file.Content = content;
            }
        }

        /// <summary>The file as the server holds it; null when it holds none.</summary>
        public StoredFile GetFile(Guid folderId, string hierarchy, string name)
        {
            lock (_accounts)
            {
                StoredFile file;
                return _folders.First(f => f.FolderId == folderId).Files.TryGetValue(hierarchy + "\\" + name, out file) ? file : null;
            }
        }

        public static string HashOf(byte[] content)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(content)).Replace("-", "");
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                byte[] answer;
                try
                {
                    byte[] body;
                    using (var buffer = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(buffer);
                        body = buffer.ToArray();
                    }
                    lock (_accounts)
                    {
                        answer = Answer(context.Request, body);
                    }
                }
                catch (ServerFault fault)
                {
                    status = fault.Status;
                    answer = Encoding.UTF8.GetBytes(fault.Message);
                }
                context.Response.StatusCode = status;
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        private class ServerFault : Exception
        {
            public ServerFault(int status, string message) : base(message)
            {
                Status = status;
            }

            public int Status { get; private set; }
        }

        private byte[] Answer(HttpListenerRequest request, byte[] body)
        {
            if (request.Url.AbsolutePath.TrimEnd('/').EndsWith("/accounts"))
            {
                return Text(CreateAccount(System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body))).ToString());
            }
            string[] credentials = Encoding.GetEncoding(1252).GetString(Convert.FromBase64String(request.Headers["X-UserAccount"] ?? "")).Split(';');
            Account account = credentials.Length < 6 ? null : GetAccount(credentials[1]);
            // The password may hold ';': it is what lies between the account and the last three fields.
            if (account == null || account.Password != string.Join(";", credentials, 2, credentials.Length - 5))
            {
                throw new ServerFault(401, "The account name or the password is wrong.");
            }
            account.Role = credentials[credentials.Length - 3];
            account.DeviceId = credentials[credentials.Length - 1];
            string operation = request.Url.AbsolutePath.TrimEnd('/');
            operation = operation.Substring(operation.LastIndexOf('/') + 1);
            if (operation == "Login")
            {
                return Text(account.SubscriptionId + "\t" + account.SubscriptionName + "\t" + (account.IsSuspended ? 1 : 0));
            }
            // A suspended subscription still lists its folders; its files are refused.
            if (operation == "Folders")
            {
                return Text(string.Join("\n", _folders.Where(f => f.SubscriptionId == account.SubscriptionId)
                    .Select(f => f.FolderId + "\t" + f.Name + "\t" + f.FolderType + "\t" + f.FolderTypeForUser + "\t" + (f.IsOwned ? 1 : 0))));
            }
            if (account.IsSuspended)
            {
                throw new ServerFault(403, "The subscription " + account.SubscriptionName + " is suspended.");
            }
            Folder folder = _folders.FirstOrDefault(f => f.SubscriptionId == account.SubscriptionId && f.FolderId.ToString() == request.QueryString["folder"]);
            if (folder == null)
            {
                throw new ServerFault(404, "The folder does not exist.");
            }
            if (operation == "Files")
            {
                return Text(string.Join("\n", folder.Files.Values.Select(f => f.Hierarchy + "\t" + f.Name + "\t" + f.Hash + "\t" + f.CheckedOutBy)));
            }
            string hierarchy = request.QueryString["hierarchy"] ?? "";
            string key = hierarchy + "\\" + request.QueryString["name"];
            StoredFile file;
            folder.Files.TryGetValue(key, out file);
            if (operation == "Upload")
            {
                if (file != null && file.CheckedOutBy != "" && file.CheckedOutBy != account.Email)
                {
                    throw new ServerFault(409, "The dictation is checked out by " + file.CheckedOutBy + ".");
                }
                PutFile(folder.FolderId, hierarchy, request.QueryString["name"], body);
                return Text(HashOf(body));
            }
            if (file == null)
            {
                throw new ServerFault(404, "The file " + request.QueryString["name"] + " does not exist.");
            }
            if (file.CheckedOutBy != "" && file.CheckedOutBy != account.Email && operation != "Download")
            {
                throw new ServerFault(409, "The dictation is checked out by " + file.CheckedOutBy + ".");
            }
            switch (operation)
            {
                case "Download":
                    return file.Content;
                case "Delete":
                    folder.Files.Remove(key);
                    return Text("");
                case "Rename":
                    string newName = request.QueryString["newName"];
                    folder.Files.Remove(key);
                    file.Name = newName;
                    folder.Files[hierarchy + "\\" + newName] = file;
                    return Text(file.Hash);
                case "CheckOut":
                    file.CheckedOutBy = account.Email;
                    return Text("");
                case "CheckIn":
                    file.CheckedOutBy = "";
                    return Text("");
            }
            throw new ServerFault(404, "Unknown operation " + operation + ".");
        }

        /// <summary>
        /// The broker's accounts address: a new account (e-mail and password of the form posted)
        /// in a subscription of its own with an author folder; answers the subscription's id.
        /// </summary>
        private int CreateAccount(System.Collections.Specialized.NameValueCollection form)
        {
            if (string.IsNullOrEmpty(form["email"]) || string.IsNullOrEmpty(form["password"]))
            {
                throw new ServerFault(400, "An e-mail address and a password are needed.");
            }
            if (GetAccount(form["email"]) != null)
            {
                throw new ServerFault(409, "There is an account for " + form["email"] + " already.");
            }
            int subscriptionId = AddAccount(form["email"], form["password"], "Account of " + form["email"]);
            AddFolder(subscriptionId, "Dictations", 0, 1, true);
            return subscriptionId;
        }

        private static byte[] Text(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }
    }
}
