using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The kinds of custom ticket field (htblcustomfields.type), in the page script's order.
    /// </summary>
    public enum CustomFieldType
    {
        Textbox = 0,
        Textarea = 1,
        Date = 2,
        Checkbox = 3,
        Combobox = 4,
        Radiobuttons = 5,
        Hyperlink = 6,
        Currency = 7,
        Numeric = 8,
        Time = 9,
        [Description("Color combobox")]
        ColorCombobox = 10,
        [Description("Date and time")]
        DateTime = 11,
        [Description("Multi select")]
        MultiSelect = 12
    }
}
