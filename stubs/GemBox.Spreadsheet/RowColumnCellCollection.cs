// Stands in for GemBox.Spreadsheet.RowColumnCellCollection (GemBox.Spreadsheet, not served): the cells of a ClosedXML row.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class RowColumnCellCollection
    {
        private readonly IXLRow _row;

        internal RowColumnCellCollection(IXLRow row)
        {
            _row = row;
        }

        /// <summary>The cell at a zero-based position in the row.</summary>
        public ExcelCell this[int index] => new ExcelCell(_row.Cell(index + 1));
    }
}
