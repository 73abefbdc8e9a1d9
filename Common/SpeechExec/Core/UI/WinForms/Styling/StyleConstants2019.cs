using System.Drawing;

namespace SpeechExec.Core.UI.WinForms.Styling
{
    /// <summary>
    /// The colours of the 2019 window style.
    /// </summary>
    public static class StyleConstants2019
    {
        /// <summary>
        /// FromArgb with three values sets alpha to 255, so every colour here is opaque.
        /// </summary>
        public static readonly Color ForeColor = Color.FromArgb(51, 51, 51);
        public static readonly Color WarningForeColorOnLightBackground = Color.FromArgb(232, 160, 0);
        /// <summary>
        /// Same RGB as SuccessForeColorOnLightBackground, but a separate field: changing one leaves
        /// the other as it is.
        /// </summary>
        public static readonly Color ProgressCompleteGreenColor = Color.FromArgb(46, 160, 67);
        public static readonly Color ErrorForeColorOnLightBackground = Color.FromArgb(200, 40, 40);
        public static readonly Color SuccessForeColorOnLightBackground = Color.FromArgb(46, 160, 67);
        public static readonly Color BorderColor = Color.FromArgb(204, 204, 204);
        public static readonly Color PanelBackground = Color.FromArgb(245, 245, 245);
        public static readonly Color PanelBackground2 = Color.FromArgb(235, 235, 235);
        public static readonly Color FilteringMenuItemBackground = Color.FromArgb(255, 244, 204);
    }
}
