// Stands in for GemBox.Spreadsheet.CellStyle (GemBox.Spreadsheet, not served): the ClosedXML style of a cell.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class CellStyle
    {
        private readonly IXLStyle _style;

        internal CellStyle(IXLStyle style)
        {
            _style = style;
        }

        public CellBorders Borders => new CellBorders(_style.Border);
    }
}
