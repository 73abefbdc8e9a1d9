// Stand-in for the Infragistics WPF carousel list box (XamCarouselListBox).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Windows.Controls
{
    /// <summary>
    /// A list box whose items are laid out by a <see cref="XamCarouselPanel"/>, one page of
    /// ViewSettings.ItemsPerPage items at a time. ScrollInfo is that panel once it is shown.
    /// </summary>
    public class XamCarouselListBox : ListBox
    {
        static XamCarouselListBox()
        {
            ItemsPanelProperty.OverrideMetadata(typeof(XamCarouselListBox),
                new FrameworkPropertyMetadata(new ItemsPanelTemplate(new FrameworkElementFactory(typeof(XamCarouselPanel)))));
        }

        public XamCarouselListBox()
        {
            Loaded += (sender, e) =>
            {
                if (ViewSettings.ShouldScrollItemsIntoInitialPosition && SelectedIndex >= 0 && ScrollInfo != null)
                {
                    ScrollInfo.SetVerticalOffset(SelectedIndex - ViewSettings.ItemsPerPage / 2);
                }
            };
        }

        public CarouselViewSettings ViewSettings { get; } = new CarouselViewSettings();

        public IScrollInfo ScrollInfo { get; internal set; }
    }
}
