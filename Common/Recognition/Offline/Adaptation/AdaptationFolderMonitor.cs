/*
 * Watches the adaptation folder's meta data files and reports the waiting dictations, or the
 * folder path when it cannot be reached. Start drops any earlier watcher, then reads the folder
 * once. After that, every create, change, delete or rename event reads the folder again and
 * reports only when the list differs. Since the form is the watcher's SynchronizingObject, the
 * handlers run on the form's thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
    /// <summary>
    /// Watches the adaptation folder and reports its waiting dictations whenever they change, or
    /// that the folder cannot be reached. The events come on the thread of the hosting form.
    /// </summary>
    public sealed class AdaptationFolderMonitor
    {
        public delegate void AdaptationFolderContentChangedEventHandler(AdaptationInformation[] adaptInfos);

        private readonly Form _parentForm;
        private FileSystemWatcher _watcher;
        private string _lastContent;

        public AdaptationFolderMonitor(Form parentForm)
        {
            _parentForm = parentForm;
        }

        public event AdaptationFolderContentChangedEventHandler AdaptationFolderContentChanged;

        public event Action<string> AdaptationFolderNotAvailable;

        public bool IsRunning => _watcher != null;

        public void Start()
        {
            Stop();
            if (!AdaptationManager.I.IsAdaptationFolderExists)
            {
                AdaptationFolderNotAvailable?.Invoke(AdaptationManager.I.AdaptationFolderPath);
                return;
            }
            // The filter takes only meta data files, so changes to the audio or text files beside
            // them raise no event.
            _watcher = new FileSystemWatcher(AdaptationManager.I.AdaptationFolderPath, "*" + ExecDictMetaDataHandling.ExecDictMetaData.MetaDataExtension);
            _watcher.SynchronizingObject = _parentForm;
            _watcher.Created += Watcher_Changed;
            _watcher.Changed += Watcher_Changed;
            _watcher.Deleted += Watcher_Changed;
            _watcher.Renamed += Watcher_Changed;
            _watcher.EnableRaisingEvents = true;
            // With onlyWhenChanged false, the first read after a start always reports, even when
            // the list equals the last report.
            CollectDictations(null, false);
        }

        /// <summary>Start begins anew (it stops a running watch first).</summary>
        public void Restart()
        {
            Start();
        }

        public void Stop()
        {
            // Clearing the field before disposing makes IsRunning false at once; Stop on a monitor
            // that never started does nothing.
            FileSystemWatcher watcher = _watcher;
            _watcher = null;
            watcher?.Dispose();
        }

        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            CollectDictations(null, true);
        }

        /// <summary>
        /// Reads the folder and reports its waiting dictations; with
        /// <paramref name="onlyWhenChanged"/> only when they differ from the last report.
        /// </summary>
        public void CollectDictations(RefreshAdaptationDictationsThreadParam param, bool onlyWhenChanged)
        {
            if (!AdaptationManager.I.IsAdaptationFolderExists)
            {
                AdaptationFolderNotAvailable?.Invoke(AdaptationManager.I.AdaptationFolderPath);
                return;
            }
            AdaptationInformation[] infos;
            try
            {
                infos = AdaptationManager.I.GetAdaptationInformation();
            }
            catch (IOException)
            {
                AdaptationFolderNotAvailable?.Invoke(AdaptationManager.I.AdaptationFolderPath);
                return;
            }
            // For example, dictations A with mode 1 and B with mode 3 give "A:1|B:3"; a changed
            // mode, file or order gives a different string. The string is never null, so the first
            // comparison always differs.
            string content = string.Join("|", infos.Select(i => i.FileName + ":" + (int)i.AdaptationMode));
            if (onlyWhenChanged && content == _lastContent)
            {
                return;
            }
            _lastContent = content;
            AdaptationFolderContentChanged?.Invoke(infos);
        }
    }
}
