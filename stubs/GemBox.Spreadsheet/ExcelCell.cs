// Stands in for GemBox.Spreadsheet.ExcelCell (GemBox.Spreadsheet, not served): one ClosedXML cell.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelCell
    {
        private readonly IXLCell _cell;

        internal ExcelCell(IXLCell cell)
        {
            _cell = cell;
        }

        public CellStyle Style => new CellStyle(_cell.Style);
    }
}
