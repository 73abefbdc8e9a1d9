// Stand-in for the Infragistics WinForms appearance types (Infragistics.Win.Appearance and the
// shared enums and value lists the controls use): plain holders that the stand-in controls
// read when they paint.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum GradientStyle { Default, None, Vertical, Horizontal }
    public enum GradientAlignment { Default, Element, Client, Container, Form }
    public enum HAlign { Default, Left, Center, Right }
    public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }
    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Rounded1, Rounded4, Raised, Inset }
    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HeaderStyle { Default, Standard, WindowsXPCommand, XPThemed }
    public enum DropDownStyle { Default, DropDown, DropDownList }
    public enum ToolTipDisplayStyle { Default, Standard, BalloonTip, Office2007, RichText }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum TextPlacement { Default, BelowText, RightOfImage, LeftOfImage }
    public enum ValueListDisplayStyle { Default, DisplayText, Picture, DisplayTextAndPicture }
    public enum AutoCompleteMode { Default, None, Append, Suggest, SuggestAppend }

    public struct DefaultableInteger
    {
        public DefaultableInteger(int value) { Value = value; }
        public int Value { get; }
    }

    public class FontData
    {
        public DefaultableBoolean Underline { get; set; }
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public float SizeInPoints { get; set; }

        /// <summary>
        /// SizeInPoints is not applied here, and False never removes a style that the base font
        /// already has, whereas the library's font data sets the size and turns off a style set to
        /// False.
        /// </summary>
        internal Font Apply(Font font)
        {
            FontStyle style = font.Style;
            if (Underline == DefaultableBoolean.True) style |= FontStyle.Underline;
            if (Bold == DefaultableBoolean.True) style |= FontStyle.Bold;
            if (Italic == DefaultableBoolean.True) style |= FontStyle.Italic;
            return style == font.Style ? font : new Font(font, style);
        }
    }

    public abstract class AppearanceBase
    {
        private Color _backColor = Color.Empty, _backColor2 = Color.Empty, _foreColor = Color.Empty;
        /// <summary>Raised when a colour changes, so the control showing it repaints.</summary>
        internal event EventHandler ColorChanged;
        public Color BackColor { get => _backColor; set { _backColor = value; ColorChanged?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor2 { get => _backColor2; set { _backColor2 = value; ColorChanged?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColor { get => _foreColor; set { _foreColor = value; ColorChanged?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColorDisabled { get; set; } = Color.Empty;
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public string TextHAlignAsString { get => TextHAlign.ToString(); set => TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); }
        public string TextVAlignAsString { get => TextVAlign.ToString(); set => TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value); }
        public Color BorderColor { get; set; } = Color.Empty;
        public VAlign TextVAlign { get; set; }
        public Image ImageBackground { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public Alpha BorderAlpha { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public Image Image { get; set; }
        public Cursor Cursor { get; set; }
        public HAlign TextHAlign { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public FontData FontData { get; } = new FontData();
    }

    public class Appearance : AppearanceBase
    {
        public Appearance() { }
        public Appearance(string key) { Key = key; }
        public string Key { get; }
        /// <summary>Designer marker of which values come from the resources; not used here.</summary>
        public string ForceApplyResources { get; set; }
    }

    public class AppearancesCollection
    {
        private readonly Dictionary<string, Appearance> _items = new Dictionary<string, Appearance>();

        public Appearance Add(string key)
        {
            var appearance = new Appearance(key);
            _items[key] = appearance;
            return appearance;
        }

        public Appearance this[string key] => _items.TryGetValue(key, out Appearance a) ? a : null;
    }

    public class ValueListItem
    {
        public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
        public ValueListItem(object dataValue, string displayText, object listObject) : this(dataValue, displayText) { ListObject = listObject; }
        public object DataValue { get; }
        public string DisplayText { get; }
        /// <summary>The bound list's object the item shows, if it comes from a data source.</summary>
        public object ListObject { get; }
        public override string ToString() => DisplayText;
    }

    public class ValueListItemsCollection : List<ValueListItem>
    {
        public ValueListItem Add(object dataValue, string displayText)
        {
            var item = new ValueListItem(dataValue, displayText);
            Add(item);
            return item;
        }
    }

    public class ValueList
    {
        public ValueList() { }
        public ValueList(string key) { Key = key; }
        public string Key { get; }
        public ValueListDisplayStyle DisplayStyle { get; set; }
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();

        /// <summary>The display text of the item whose value equals <paramref name="value"/>
        /// (compared as numbers for enums and integers), or null.</summary>
        public string GetText(object value)
        {
            foreach (ValueListItem item in ValueListItems)
            {
                if (Equals(item.DataValue, value) || (IsNumber(item.DataValue) && IsNumber(value) && Convert.ToInt64(item.DataValue) == Convert.ToInt64(value)))
                {
                    return item.DisplayText;
                }
            }
            return null;
        }

        private static bool IsNumber(object o) => o is Enum || o is int || o is long || o is short || o is byte;
    }

    public class ValueListsCollection
    {
        private readonly Dictionary<string, ValueList> _lists = new Dictionary<string, ValueList>();

        public ValueList Add(string key)
        {
            var list = new ValueList(key);
            _lists[key] = list;
            return list;
        }

        public ValueList this[string key] => _lists.TryGetValue(key, out ValueList l) ? l : null;
    }

    /// <summary>The Office 2007 colour scheme the project styles explorer items with.</summary>
    public sealed class Office2007ColorTable
    {
        /// <summary>
        /// These colours are fixed here, whereas the library's table follows the chosen Office 2007
        /// colour scheme.
        /// </summary>
        public static readonly Office2007ColorTable Colors = new Office2007ColorTable();
        public Color ButtonForeColor => SystemColors.ControlText;
        public Color ButtonHighlightGradientLight => Color.FromArgb(255, 245, 204);
        public Color ButtonHighlightGradientDark => Color.FromArgb(255, 219, 117);
        public Color ButtonHighlightBorderGradientDark => Color.FromArgb(194, 169, 118);
    }
}
