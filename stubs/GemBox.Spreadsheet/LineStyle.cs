// Stands in for GemBox.Spreadsheet.LineStyle (GemBox.Spreadsheet, not served): the line style of a border.
namespace GemBox.Spreadsheet
{
    public enum LineStyle
    {
        Medium
    }
}
