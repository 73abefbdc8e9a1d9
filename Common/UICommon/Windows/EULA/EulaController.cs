using System;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Windows.EULA
{
    /// <summary>
    /// Shows the licence agreement (legal information) window under the given title.
    /// </summary>
    public class EulaController
    {
        private readonly string _title;

        public EulaController(string title)
        {
            _title = title;
        }

        public void ShowEULAWindow(IntPtr owner, bool readOnly)
        {
            throw new NotImplementedException("W19: EULA window (" + _title + ")");
        }
    }
}
