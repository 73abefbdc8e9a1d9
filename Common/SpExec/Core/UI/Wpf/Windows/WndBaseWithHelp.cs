namespace SpExec.Core.UI.Wpf.Windows
{
    /// <summary>
    /// A window with a help topic: HelpId names the topic that help opens for it.
    /// </summary>
    public class WndBaseWithHelp : WndBase
    {
        public int HelpId { get; set; }
    }
}
