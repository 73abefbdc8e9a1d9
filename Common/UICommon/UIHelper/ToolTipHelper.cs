using System.Windows.Forms;
using Infragistics.Win.UltraWinToolTip;
using Zentevik.GALNENIA.SpeechExec.UICommon.ViewModel;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
    public sealed class ToolTipHelper
    {
        public static ToolTipHelper I { get; } = new ToolTipHelper();

        /// <summary>
        /// Shows the control (an error icon) while the view model has the error, with the error
        /// text as its tool tip.
        /// </summary>
        public void BindControlToViewModelError(UltraToolTipManager toolTipManager, Control control, IViewModelErrors viewModel, int errorIndex)
        {
            void Update()
            {
                bool hasError = viewModel.HasError(errorIndex);
                control.Visible = hasError;
                toolTipManager.SetUltraToolTip(control, new UltraToolTipInfo { ToolTipTextFormatted = hasError ? viewModel.GetError(errorIndex) : null });
            }
            viewModel.PropertyChanged += (s, e) => Update();
            Update();
        }
    }
}
