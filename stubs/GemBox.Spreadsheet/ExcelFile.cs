// Stands in for GemBox.Spreadsheet.ExcelFile (GemBox.Spreadsheet, not served): a workbook held as a ClosedXML XLWorkbook.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelFile
    {
        private readonly XLWorkbook _workbook = new XLWorkbook();

        public ExcelFile()
        {
            Worksheets = new ExcelWorksheetCollection(_workbook);
        }

        public ExcelWorksheetCollection Worksheets { get; }

        public void SaveXlsx(string fileName)
        {
            _workbook.SaveAs(fileName);
        }
    }
}
