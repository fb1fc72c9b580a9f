/*
 * Builds the column list for a SELECT over one table. It returns * unless the table has text,
 * image or ntext columns; then every column is named and those large columns are cast.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Lec;

namespace PrineMex.DL.Lec
{
    public class SelectListGenerator
    {
        public SelectListGenerator()
        {

        }

        public static string GetSelectList(TableSchema table)
        {
            var largeTypeColumns = table.Columns.Where(col => col.ColumnType == "text" || col.ColumnType == "image" || col.ColumnType == "ntext")
                .Select(col => col.ColumnName).ToList();
            string selectList = "*";
            if (largeTypeColumns.Count > 0)
            {
                selectList = CreateNewSelectList(table, largeTypeColumns);
            }

            return selectList;
        }

        private static string CreateNewSelectList(TableSchema table, List<string> largeTypeColumns)
        {
            // Large columns become CAST(NULL as type) when nullable, or a cast of
            // [DummyTable].[column] otherwise, so the query using this list must alias the table
            // as DummyTable.
            var selectListColumns = table.Columns.Select(c => largeTypeColumns.Contains(c.ColumnName)
            ? (c.IsNullable ? "CAST(NULL as " + c.ColumnType + ") as [" + c.ColumnName + "]" : "cast([DummyTable].[" + c.ColumnName + "] as " + c.ColumnType + ") as [" + c.ColumnName + "]")
                : "[" + c.ColumnName + "]").ToList();
            return string.Join(", ", selectListColumns);
        }
    }
}
