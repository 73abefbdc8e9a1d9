using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Updater
{
    /// <summary>
    /// Asks the main window whether an available update is to be downloaded: it shows
    /// <see cref="QueryForm"/> and hands back the user's answer in <see cref="QueryFormResult"/>.
    /// </summary>
    public class QueryDownloadUpdateEventArgs : EventArgs
    {
        public QueryDownloadUpdateEventArgs(FrmBase queryForm)
        {
            QueryForm = queryForm;
        }

        public FrmBase QueryForm { get; }

        public DialogResult QueryFormResult { get; set; }
    }
}
