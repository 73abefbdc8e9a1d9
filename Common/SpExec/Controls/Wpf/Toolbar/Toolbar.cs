using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace SpExec.Controls.Wpf.Toolbar
{
    /// <summary>
    /// The main window's WPF toolbar: a row of buttons, one per item of its data context's
    /// Items (each with Text, Command, IsEnabled, IsChecked and IsVisible); the texts show while
    /// the data context's IsToolbarButtonTextVisible is set.
    /// </summary>
    public class Toolbar : UserControl
    {
        public Toolbar()
        {
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(ToggleButton));
            button.SetBinding(ContentControl.ContentProperty, new Binding("Text"));
            button.SetBinding(ButtonBase.CommandProperty, new Binding("Command"));
            button.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled"));
            button.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.OneWay });
            button.SetBinding(UIElement.VisibilityProperty, new Binding("IsVisible") { Converter = new BooleanToVisibilityConverter() });
            button.SetValue(FrameworkElement.MarginProperty, new Thickness(2));

            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(WrapPanel));
            ItemsControl items = new ItemsControl
            {
                ItemTemplate = new DataTemplate { VisualTree = button },
                ItemsPanel = new ItemsPanelTemplate(panel)
            };
            items.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Items"));
            Content = items;
        }
    }
}
