// Stands in for GemBox.Spreadsheet.ExcelColumnCollection (GemBox.Spreadsheet, not served): the columns of a ClosedXML sheet.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelColumnCollection
    {
        private readonly IXLWorksheet _sheet;

        internal ExcelColumnCollection(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>The column at a zero-based position.</summary>
        public ExcelColumn this[int index] => new ExcelColumn(_sheet.Column(index + 1));
    }
}
