// Stand-in for Infragistics.Win.Misc.UltraButton: a push button.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraButton : Button
    {
    }
}
