// Stands in for GemBox.Spreadsheet.ExcelWorksheetCollection (GemBox.Spreadsheet, not served): the sheets of a ClosedXML workbook.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelWorksheetCollection
    {
        private readonly XLWorkbook _workbook;

        internal ExcelWorksheetCollection(XLWorkbook workbook)
        {
            _workbook = workbook;
        }

        /// <summary>The sheet at a zero-based position.</summary>
        public ExcelWorksheet this[int index] => new ExcelWorksheet(_workbook.Worksheet(index + 1));

        public ExcelWorksheet Add(string name)
        {
            return new ExcelWorksheet(_workbook.AddWorksheet(name));
        }
    }
}
