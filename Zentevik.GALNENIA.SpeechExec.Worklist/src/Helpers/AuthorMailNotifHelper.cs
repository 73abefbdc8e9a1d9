using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The author's side of the transcriptionist's notification mail (sendTranMailNotifIfConfigured):
    /// the mail's files come into the receiving folder (the inbox), the dictation's properties
    /// file without its audio, and documents named after the dictation. Each notification tells
    /// the author (when notifications are on), and the dictation in the sent items is moved to
    /// the archive, deleted or left as the settings say.
    /// </summary>
    internal static class AuthorMailNotifHelper
    {
        internal static void receiveNotifications(Action<AuthorMailNotifParam> notify)
        {
            Trace.LogEnter("AuthorMailNotifHelper", "receiveNotifications");
            string receivingPath = UserSettController.QuickAccess.USER_INBOX_PATH;
            if (receivingPath == "" || !Directory.Exists(receivingPath))
            {
                return;
            }
            foreach (string xmlFile in Directory.GetFiles(receivingPath, "*" + DictationProperty.XML_EXTENSION))
            {
                string dictFileSpec = xmlFile.Substring(0, xmlFile.Length - DictationProperty.XML_EXTENSION.Length);
                if (File.Exists(dictFileSpec))
                {
                    continue;
                }
                string dictName = Path.GetFileName(dictFileSpec);
                AuthorMailNotifParam param = new AuthorMailNotifParam
                {
                    DictationName = dictName,
                    DictationState = new DictationProperty(dictFileSpec, DictContWrapper.Configuration).State,
                    ReceivingPath = receivingPath,
                    Attachments = Directory.GetFiles(receivingPath, Path.GetFileNameWithoutExtension(dictName) + ".*").Where(f => f != xmlFile).ToArray()
                };
                param.SaveAttachmentsEnabled = param.Attachments.Length > 0;
                File.Delete(xmlFile);

                string sentItem = Path.Combine(UserSettController.QuickAccess.GetLocalFolderPathForType(FolderType.SENT_FOLDER), dictName);
                if (File.Exists(sentItem) && UserSettController.QuickAccess.Dict_AuthorNotifReceivedDeleteFromSentItems)
                {
                    DictContWrapper.deleteDictation(sentItem);
                }
                else if (File.Exists(sentItem) && UserSettController.QuickAccess.Dict_AuthorNotifReceivedMoveToArchiveFromSentItems)
                {
                    DictContWrapper.moveDictation(sentItem, Path.Combine(ArchiveHelper.createTodaysArchiveFolder(false), dictName));
                }
                if (UserSettController.QuickAccess.Notif_NotificationEnabled)
                {
                    notify(param);
                }
            }
        }
    }
}
