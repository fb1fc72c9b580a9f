// Stands in for GemBox.Spreadsheet.ExcelRow (GemBox.Spreadsheet, not served): one ClosedXML row.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelRow
    {
        private readonly IXLRow _row;

        internal ExcelRow(IXLRow row)
        {
            _row = row;
        }

        public RowColumnCellCollection Cells => new RowColumnCellCollection(_row);
    }
}
