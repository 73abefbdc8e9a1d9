using Infragistics.Win;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
    /// <summary>
    /// Keeps a control from drawing its focus rectangle; other drawing stays as it is.
    /// </summary>
    public class InfragisticsControlNoFocusRectDrawFilter : IUIElementDrawFilter
    {
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams) => DrawPhase.None;

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams) => false;
    }
}
