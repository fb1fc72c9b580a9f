// Stands in for GemBox.Spreadsheet.ExcelColumn (GemBox.Spreadsheet, not served): one ClosedXML column.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelColumn
    {
        private readonly IXLColumn _column;

        internal ExcelColumn(IXLColumn column)
        {
            _column = column;
        }

        /// <summary>Sets the width to fit the column's contents.</summary>
        public void AutoFit()
        {
            _column.AdjustToContents();
        }
    }
}
