// Stands in for GemBox.Spreadsheet.ExcelWorksheet (GemBox.Spreadsheet, not served): one ClosedXML sheet.
using System;
using System.Data;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelWorksheet
    {
        private readonly IXLWorksheet _sheet;

        internal ExcelWorksheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        public ExcelColumnCollection Columns => new ExcelColumnCollection(_sheet);

        public ExcelRowCollection Rows => new ExcelRowCollection(_sheet);

        /// <summary>
        /// Writes the table from startCell ("A1"), with a row of column names first when
        /// columnHeaders is set. DBNull values leave their cells empty.
        /// </summary>
        public void InsertDataTable(DataTable dataTable, string startCell, bool columnHeaders)
        {
            var start = _sheet.Cell(startCell);
            int row = start.Address.RowNumber;
            int firstColumn = start.Address.ColumnNumber;
            if (columnHeaders)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    _sheet.Cell(row, firstColumn + c).Value = dataTable.Columns[c].ColumnName;
                }
                row++;
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    object value = dataRow[c];
                    if (value != null && value != DBNull.Value)
                    {
                        _sheet.Cell(row, firstColumn + c).Value = XLCellValue.FromObject(value);
                    }
                }
                row++;
            }
        }

        /// <summary>The number of columns up to the last one in use.</summary>
        public int CalculateMaxUsedColumns()
        {
            return _sheet.LastColumnUsed()?.ColumnNumber() ?? 0;
        }
    }
}
