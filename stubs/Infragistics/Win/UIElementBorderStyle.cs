// Stand-in for Infragistics.Win.UIElementBorderStyle: the border kinds of the Infragistics controls.
namespace Infragistics.Win
{
    public enum UIElementBorderStyle { Default, None, Solid }
}
