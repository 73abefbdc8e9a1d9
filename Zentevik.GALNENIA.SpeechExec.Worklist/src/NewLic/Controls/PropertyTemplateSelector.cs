/*
 * Picks the editing template for each form field in a WPF list: a field whose Type is String gets
 * StringTemplate, and one whose Type is Enum gets EnumTemplate.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Controls
{
    public class PropertyTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StringTemplate { get; set; }

        public DataTemplate EnumTemplate { get; set; }


        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            Trace.LogEnter(nameof(PropertyTemplateSelector), nameof(SelectTemplate));

            if (item == null)
            {
                return null;
            }

            // The cast throws InvalidCastException if an item of another type is bound here. Type
            // defaults to String, so a UserProperty whose Type was never set gets StringTemplate.
            switch (((UserProperty)item).Type)
            {
                case UserPropertyType.String:
                    return this.StringTemplate;
                case UserPropertyType.Enum:
                    return this.EnumTemplate;
                default:
                    return base.SelectTemplate(item, container);
            }
        }
    }
}
