// Stands in for GemBox.Spreadsheet.ExcelRowCollection (GemBox.Spreadsheet, not served): the rows of a ClosedXML sheet.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelRowCollection
    {
        private readonly IXLWorksheet _sheet;

        internal ExcelRowCollection(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>The row at a zero-based position.</summary>
        public ExcelRow this[int index] => new ExcelRow(_sheet.Row(index + 1));
    }
}
