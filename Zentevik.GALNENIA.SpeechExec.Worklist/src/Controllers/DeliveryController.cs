using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The Worklist's side of dictation delivery (e-mail, FTP, the quick send with the default
    /// mail program): it sends dictations to the mail account and the FTP server of the active
    /// profiles (ManDel_ActiveMailProfileID "smtp://host:port/recipient", WL_FTPActiveProfileID
    /// "ftp://[user:password@]host:port/folder/"), tries each delivery DELIVERY_ATTEMPTS times,
    /// keeps what could not be sent in the outbox folder; send/receive now sends the outbox again
    /// in the background, moving what went out to the sent items folder, and receives what waits
    /// on the FTP server (typists) and the notifications come into an author's inbox.
    /// </summary>
    internal class DeliveryController
    {
        private const int DELIVERY_ATTEMPTS = 3;
        private const string EMAIL = "EMAIL";
        private const string FTP = "FTP";
        /// <summary>Beside a dictation in the outbox: its way of delivery and the mail contents.</summary>
        private const string OUTBOX_ITEM_EXTENSION = ".delivery";

        private static DeliveryController m_instance;

        internal static DeliveryController I
        {
            get { return m_instance ?? (m_instance = new DeliveryController()); }
        }

        /// <summary>
        /// The background delivery of the outbox runs (from start until its pass ends or
        /// requestStop is honoured).
        /// </summary>
        internal bool IsDeliveryRunning { get; private set; }

        private volatile bool m_stopRequested;

        internal void start()
        {
            Trace.LogEnter("DeliveryController", "start");
            if (IsDeliveryRunning)
                return;
            IsDeliveryRunning = true;
            m_stopRequested = false;
            new Thread(() =>
            {
                try
                {
                    sendOutbox();
                    receiveFromFTP();
                    if (RoleInfo.IsAuthor)
                        Helpers.AuthorMailNotifHelper.receiveNotifications(p => FormManager.I.WLMain.doAuthorMailNotifInWLThread(p));
                }
                catch (Exception e) { Trace.LogError(e); }
                finally { IsDeliveryRunning = false; }
            }) { IsBackground = true, Name = "Delivery" }.Start();
        }

        internal void requestStop()
        {
            Trace.LogEnter("DeliveryController", "requestStop");
            m_stopRequested = true;
        }

        #region Delivery

        /// <summary>The delivery runs in this program, so it is always there.</summary>
        internal static bool IsDeliverySubsystemAvailable { get { return true; } }

        /// <summary>Sending is possible when a mail account or an FTP server is set up.</summary>
        internal static bool IsDeliveryTransferPossible { get { return IsAnyEmailAvailable || IsFTPAvailable; } }

        internal static bool IsAnyEmailAvailable { get { return profileUri(UserSettController.QuickAccess.ManDel_ActiveMailProfileID, "smtp") != null; } }

        private static bool IsFTPAvailable { get { return profileUri(UserSettController.QuickAccess.WL_FTPActiveProfileID, "ftp") != null; } }

        internal static bool IsDictFinishDelEmailAvailable { get { return UserSettController.QuickAccess.Dict_SendByMailWhenDictFinished && IsAnyEmailAvailable; } }

        internal static bool IsDictFinishDelFTPAvailable { get { return UserSettController.QuickAccess.Dict_SendByFTPWhenDictFinished && IsFTPAvailable; } }

        internal bool dictFinishEMailDeliverDictationIfConfigured(string dictFileSpec)
        {
            Trace.LogEnter("DeliveryController", "dictFinishEMailDeliverDictationIfConfigured", "{0}", dictFileSpec);
            return IsDictFinishDelEmailAvailable && deliver(dictFileSpec, EMAIL, UserSettController.QuickAccess.Dict_MailContentsXMLWhenDictFinished);
        }

        internal bool dictFinishFTPDeliverDictationIfConfigured(string dictFileSpec)
        {
            Trace.LogEnter("DeliveryController", "dictFinishFTPDeliverDictationIfConfigured", "{0}", dictFileSpec);
            return IsDictFinishDelFTPAvailable && deliver(dictFileSpec, FTP, "");
        }

        internal bool manualEMailDeliverDictationIfConfigured(string dictFileSpec)
        {
            Trace.LogEnter("DeliveryController", "manualEMailDeliverDictationIfConfigured", "{0}", dictFileSpec);
            return UserSettController.QuickAccess.ManDel_EMailEnabled && IsAnyEmailAvailable &&
                   deliver(dictFileSpec, EMAIL, UserSettController.QuickAccess.ManDel_MailContentsXML);
        }

        internal bool manualFTPDeliverDictationIfConfigured(string dictFileSpec)
        {
            Trace.LogEnter("DeliveryController", "manualFTPDeliverDictationIfConfigured", "{0}", dictFileSpec);
            return UserSettController.QuickAccess.ManDel_FTPEnabled && IsFTPAvailable && deliver(dictFileSpec, FTP, "");
        }

        /// <summary>Sends a dictation just downloaded from a recorder by e-mail and FTP, as set up; true when one went out.</summary>
        internal bool dpmDownloadDeliverDictationIfConfigured(string dictFileSpec)
        {
            Trace.LogEnter("DeliveryController", "dpmDownloadDeliverDictationIfConfigured", "{0}", dictFileSpec);
            bool delivered = UserSettController.QuickAccess.DPM_SendByMailAfterDownload && IsAnyEmailAvailable &&
                             deliver(dictFileSpec, EMAIL, UserSettController.QuickAccess.DPM_MailContentsXMLAfterDownload);
            return (UserSettController.QuickAccess.DPM_SendByFTPAfterDownload && IsFTPAvailable && deliver(dictFileSpec, FTP, "")) | delivered;
        }

        /// <summary>
        /// Tells the addresses to reply to that the dictation's transcription is there: a mail with
        /// its properties file (and the files the user picks, when asked), through the mail account
        /// or else the default mail program.
        /// </summary>
        internal void manualEMailTranscriptionistNotificationsIfConfigured(string xmlFileSpec, string replyToAddresses, bool askAttachments)
        {
            Trace.LogEnter("DeliveryController", "manualEMailTranscriptionistNotificationsIfConfigured", "{0}, {1}, {2}", xmlFileSpec, replyToAddresses, askAttachments);
            if (string.IsNullOrEmpty(replyToAddresses))
                return;
            var files = new List<string> { xmlFileSpec };
            if (askAttachments)
            {
                using (var dlg = new OpenFileDialog { Multiselect = true })
                {
                    if (dlg.ShowDialog(FormManager.I?.TopMostForm) == DialogResult.OK)
                        files.AddRange(dlg.FileNames);
                }
            }
            using (MailMessage mail = createMail(files, "<MailContents><To>" + System.Security.SecurityElement.Escape(replyToAddresses) + "</To></MailContents>", Path.GetFileNameWithoutExtension(xmlFileSpec)))
            {
                if (IsAnyEmailAvailable)
                    trySend(() => sendMail(mail));
                else
                    openWithDefaultProgram(mail);
            }
        }

        /// <summary>
        /// Hands one mail with the dictations attached to the default mail program.
        /// </summary>
        internal bool quickSendDictationsWithDefaultProgram(string[] dictFileSpecs, string mailContentsXml)
        {
            Trace.LogEnter("DeliveryController", "quickSendDictationsWithDefaultProgram", "{0}", dictFileSpecs.Length);
            var files = new List<string>();
            foreach (string dictFileSpec in dictFileSpecs)
                files.AddRange(dictationFiles(dictFileSpec));
            using (MailMessage mail = createMail(files, mailContentsXml, string.Join(", ", dictFileSpecs.Select(Path.GetFileName))))
                return openWithDefaultProgram(mail);
        }

        internal void QuickSendDictationContentWithDefaultProgram(string text)
        {
            Trace.LogEnter("DeliveryController", "QuickSendDictationContentWithDefaultProgram");
            using (MailMessage mail = createMail(new string[0], "", ""))
            {
                mail.Body = text;
                openWithDefaultProgram(mail);
            }
        }

        internal void QuickSendDictationDocumentWithDefaultProgram(string documentFileSpec)
        {
            Trace.LogEnter("DeliveryController", "QuickSendDictationDocumentWithDefaultProgram", "{0}", documentFileSpec);
            using (MailMessage mail = createMail(new[] { documentFileSpec }, "", Path.GetFileName(documentFileSpec)))
                openWithDefaultProgram(mail);
        }

        /// <summary>Shows how the dictation was delivered (its Delivery property).</summary>
        internal void showDictationDeliveryPropDialog(string dictFileSpec, string delivery)
        {
            Trace.LogEnter("DeliveryController", "showDictationDeliveryPropDialog", "{0}", dictFileSpec);
            MessageBox.Show(FormManager.I?.TopMostForm, Path.GetFileName(dictFileSpec) + Environment.NewLine + Environment.NewLine + delivery,
                WLStrings.MESSAGE_TITLE_DELIVERY_GENERIC, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The system check of the ways of delivery: for the mail account and the FTP server set
        /// up, whether their server answers. The mail item bears the mail plugin's name, which the
        /// system check leaves out for typists.
        /// </summary>
        internal void TestPlugins(ArrayList results)
        {
            Trace.LogEnter("DeliveryController", "TestPlugins");
            foreach (var profile in new[] { new[] { WLStrings.DELIVERY_SIMPLE_MAPI, UserSettController.QuickAccess.ManDel_ActiveMailProfileID, "smtp" },
                                            new[] { "FTP", UserSettController.QuickAccess.WL_FTPActiveProfileID, "ftp" } })
            {
                Uri uri = profileUri(profile[1], profile[2]);
                string result;
                if (uri == null)
                    result = "-";
                else
                {
                    try
                    {
                        using (var client = new TcpClient())
                            client.Connect(uri.Host, uri.Port);
                        result = "OK (" + uri.Host + ":" + uri.Port + ")";
                    }
                    catch (Exception e)
                    {
                        result = e.Message + " (" + uri.Host + ":" + uri.Port + ")";
                    }
                }
                results.Add(new LogItem { ItemName = profile[0], Description = result });
            }
        }

        #endregion

        #region Sending

        /// <summary>
        /// Sends the dictation; what cannot be sent after DELIVERY_ATTEMPTS tries waits in the
        /// outbox for the next send now. True when it went out.
        /// </summary>
        private bool deliver(string dictFileSpec, string way, string mailContentsXml)
        {
            if (sendOnce(dictFileSpec, way, mailContentsXml))
                return true;
            string outbox = UserSettController.QuickAccess.USER_OUTBOX_PATH;
            if (outbox != "" && !dictFileSpec.StartsWith(outbox, StringComparison.OrdinalIgnoreCase))
            {
                Directory.CreateDirectory(outbox);
                string queued = Path.Combine(outbox, Path.GetFileName(dictFileSpec));
                DictContWrapper.copyDictationWithNewName(dictFileSpec, queued, enDictationRefreshMode.REFRESH_ONE_BY_ONE);
                File.WriteAllText(queued + OUTBOX_ITEM_EXTENSION, way + Environment.NewLine + mailContentsXml);
            }
            return false;
        }

        private bool sendOnce(string dictFileSpec, string way, string mailContentsXml)
        {
            if (way == FTP)
                return trySend(() => uploadToFTP(dictFileSpec));
            using (MailMessage mail = createMail(dictationFiles(dictFileSpec), mailContentsXml, Path.GetFileName(dictFileSpec)))
                return trySend(() => sendMail(mail));
        }

        /// <summary>Sends the outbox: what goes out moves to the sent items folder.</summary>
        private void sendOutbox()
        {
            Trace.LogEnter("DeliveryController", "sendOutbox");
            string outbox = UserSettController.QuickAccess.USER_OUTBOX_PATH;
            if (outbox == "" || !Directory.Exists(outbox))
                return;
            foreach (string item in Directory.GetFiles(outbox, "*" + OUTBOX_ITEM_EXTENSION))
            {
                if (m_stopRequested)
                    return;
                string dictFileSpec = item.Substring(0, item.Length - OUTBOX_ITEM_EXTENSION.Length);
                string[] lines = File.ReadAllText(item).Split(new[] { Environment.NewLine }, 2, StringSplitOptions.None);
                if (!File.Exists(dictFileSpec) || !sendOnce(dictFileSpec, lines[0], lines.Length > 1 ? lines[1] : ""))
                    continue;
                File.Delete(item);
                string sent = UserSettController.QuickAccess.USER_SENT_FOLDER_PATH;
                if (sent == "")
                {
                    DictContWrapper.deleteDictation(dictFileSpec);
                    continue;
                }
                Directory.CreateDirectory(sent);
                string sentFileSpec = Path.Combine(sent, Path.GetFileName(dictFileSpec));
                if (File.Exists(sentFileSpec))
                    DictContWrapper.deleteDictation(sentFileSpec);
                DictContWrapper.moveDictation(dictFileSpec, sentFileSpec);
            }
        }

        /// <summary>
        /// Typists receive: the files waiting in the FTP server's folder are fetched into the inbox
        /// (else the pending folder) and removed there; each dictation among them is marked as
        /// delivered, its Delivery property telling from where and when.
        /// </summary>
        private void receiveFromFTP()
        {
            Trace.LogEnter("DeliveryController", "receiveFromFTP");
            Uri uri = profileUri(UserSettController.QuickAccess.WL_FTPActiveProfileID, "ftp");
            if (uri == null || !RoleInfo.IsTranscriptionist)
                return;
            string inbox = UserSettController.QuickAccess.USER_INBOX_PATH;
            if (inbox == "")
                inbox = UserSettController.QuickAccess.GetLocalFolderPathForType(FolderType.TRAN_PENDING_FOLDER);
            Directory.CreateDirectory(inbox);
            string[] names;
            using (WebResponse response = ftpRequest(uri, WebRequestMethods.Ftp.ListDirectory).GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                names = reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string name in names)
            {
                if (m_stopRequested)
                    return;
                Uri file = new Uri(uri, Uri.EscapeDataString(name));
                using (WebResponse response = ftpRequest(file, WebRequestMethods.Ftp.DownloadFile).GetResponse())
                using (FileStream target = File.Create(Path.Combine(inbox, name)))
                    response.GetResponseStream().CopyTo(target);
                using (ftpRequest(file, WebRequestMethods.Ftp.DeleteFile).GetResponse()) { }
            }
            foreach (string name in names.Where(n => names.Contains(n + DictationProperty.XML_EXTENSION)))
            {
                IDictationProperty props = DictContWrapper.getDictationPropertyObject(Path.Combine(inbox, name));
                props.DictationType = DictationType.Delivery_Remote;
                props.SetCustomProperty("Delivery", "FTP " + uri.Host + ":" + uri.Port + uri.AbsolutePath + ", " + DateTime.Now);
                props.SaveDictationProperties();
            }
        }

        /// <summary>Runs the sending up to DELIVERY_ATTEMPTS times; true when one succeeded.</summary>
        private static bool trySend(Action send)
        {
            for (int attempt = 1; attempt <= DELIVERY_ATTEMPTS; attempt++)
            {
                try
                {
                    send();
                    return true;
                }
                catch (Exception e)
                {
                    Trace.Log(string.Format("Delivery attempt {0} failed: {1}", attempt, e.Message));
                }
            }
            return false;
        }

        private static void sendMail(MailMessage mail)
        {
            Uri uri = profileUri(UserSettController.QuickAccess.ManDel_ActiveMailProfileID, "smtp");
            if (mail.To.Count == 0)
                mail.To.Add(Uri.UnescapeDataString(uri.AbsolutePath.Trim('/')));
            using (var client = new SmtpClient(uri.Host, uri.Port))
                client.Send(mail);
        }

        private static void uploadToFTP(string dictFileSpec)
        {
            Uri uri = profileUri(UserSettController.QuickAccess.WL_FTPActiveProfileID, "ftp");
            foreach (string file in dictationFiles(dictFileSpec))
            {
                FtpWebRequest request = ftpRequest(new Uri(uri, Uri.EscapeDataString(Path.GetFileName(file))), WebRequestMethods.Ftp.UploadFile);
                using (Stream target = request.GetRequestStream())
                using (FileStream source = File.OpenRead(file))
                    source.CopyTo(target);
                using (request.GetResponse()) { }
            }
        }

        /// <summary>A passive FTP request, with the profile's user and password when it names them.</summary>
        private static FtpWebRequest ftpRequest(Uri uri, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.UsePassive = true;
            if (uri.UserInfo != "")
            {
                string[] user = uri.UserInfo.Split(new[] { ':' }, 2);
                request.Credentials = new NetworkCredential(Uri.UnescapeDataString(user[0]), user.Length > 1 ? Uri.UnescapeDataString(user[1]) : "");
            }
            return request;
        }

        /// <summary>The mail: recipients, subject and body from the mail contents (To, Cc, Subject, Body), the files attached.</summary>
        private static MailMessage createMail(IEnumerable<string> attachments, string mailContentsXml, string defaultSubject)
        {
            var mail = new MailMessage { From = new MailAddress(Environment.UserName + "@localhost"), Subject = defaultSubject, Body = "" };
            if (!string.IsNullOrEmpty(mailContentsXml))
            {
                XElement contents = XElement.Parse(mailContentsXml);
                foreach (XElement e in contents.Elements())
                {
                    switch (e.Name.LocalName)
                    {
                        case "To": foreach (string a in addresses(e.Value)) mail.To.Add(a); break;
                        case "Cc": foreach (string a in addresses(e.Value)) mail.CC.Add(a); break;
                        case "Subject": mail.Subject = e.Value; break;
                        case "Body": mail.Body = e.Value; break;
                    }
                }
            }
            foreach (string file in attachments)
                mail.Attachments.Add(new Attachment(file));
            return mail;
        }

        private static IEnumerable<string> addresses(string list)
        {
            return list.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a != "");
        }

        /// <summary>Writes the mail as an .eml file and opens it with the default mail program.</summary>
        private static bool openWithDefaultProgram(MailMessage mail)
        {
            try
            {
                string folder = DirectoryHelper.createTempDeliverySubDir(RoleInfo.IsAuthor ? enWorklistUserRoleEnum.Author : enWorklistUserRoleEnum.Typist);
                mail.Headers.Add("X-Unsent", "1");
                using (var client = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = folder })
                    client.Send(mail);
                Process.Start(new ProcessStartInfo(Directory.GetFiles(folder, "*.eml")[0]) { UseShellExecute = true });
                return true;
            }
            catch (Exception e)
            {
                Trace.LogError(e);
                return false;
            }
        }

        private static string[] dictationFiles(string dictFileSpec)
        {
            string[] files = null;
            DictContWrapper.DictFileMan.GetDictationFiles(ref files, dictFileSpec);
            return files;
        }

        /// <summary>The profile as an address of the scheme, null when none or another is set.</summary>
        private static Uri profileUri(string profile, string scheme)
        {
            Uri uri;
            return Uri.TryCreate(profile ?? "", UriKind.Absolute, out uri) && uri.Scheme == scheme ? uri : null;
        }

        #endregion
    }
}
