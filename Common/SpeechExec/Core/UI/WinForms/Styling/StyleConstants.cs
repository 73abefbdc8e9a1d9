using System.Drawing;

namespace SpeechExec.Core.UI.WinForms.Styling
{
    /// <summary>The colours of the program's window style.</summary>
    public static class StyleConstants
    {
        public static readonly Color DefaultWindowBackgroundColor = Color.White;
        public static readonly Color DefaultForeColor = Color.FromArgb(42, 90, 125);

        /// <summary>The name of the style library the controls name (the stand-ins draw plainly).</summary>
        public const string NEWSTYLESET = "NEWSTYLESET";
    }
}
