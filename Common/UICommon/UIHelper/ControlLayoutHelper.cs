using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
    public static class ControlLayoutHelper
    {
        /// <summary>
        /// Widens the buttons to their texts and, from the right, lines them up again with the
        /// gaps they had (rightmost first, as the array is ordered right to left).
        /// </summary>
        public static void AutoRepositionAndResizeButtons(bool resize, bool reposition, params Control[] buttons)
        {
            int right = int.MinValue, gap = 6;
            foreach (Control button in buttons)
            {
                if (!button.Visible)
                {
                    continue;
                }
                int oldRight = button.Right;
                if (resize)
                {
                    button.Width = Math.Max(button.Width, TextRenderer.MeasureText(button.Text, button.Font).Width + 20);
                }
                if (reposition)
                {
                    button.Left = (right == int.MinValue ? oldRight : right - gap) - button.Width;
                    right = button.Left;
                }
            }
        }
    }
}
