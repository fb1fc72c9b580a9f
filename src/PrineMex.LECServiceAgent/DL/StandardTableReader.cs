using System;
using System.Linq;
using PrineMex.Domain.Lec;
using PrineMex.DL.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    public class StandardTableReader : TableReader
    {
        public StandardTableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
            : base(dateTimeService, assetJournalTrackerBlackList)
        {
        }

        /// <summary>
        /// Returns the SQL statement based on the specific table schema
        /// </summary>
        protected internal override string GetSqlStatement(TableSchema table)
        {
            // Only the first foreign key that points at mainTable is used.
            var firstForeignKeySchema = table.ForeignKeys.FirstOrDefault(x => x.AssociatedTableName == mainTable);
            string whereClause = String.Empty;
            // With no such key, whereClause stays empty and the whole table is selected.
            if (firstForeignKeySchema != null)
            {
                // First() throws if the matched key has no columns. Only rows that belong to an
                // asset, with the key column set, are read.
                whereClause = " WHERE " + firstForeignKeySchema.Columns.First().ColumnName + " IS NOT NULL";
            }

            var selectList = SelectListGenerator.GetSelectList(table);

            // Unlike the fixed readers, the table name and columns come from the schema itself.
            return @"SELECT " + selectList + @" FROM " + table.TableName + whereClause;
        }

        /// <summary>
        /// Returns the table name based on the specific table schema
        /// </summary>
        protected internal override string GetTableName(TableSchema table)
        {
            // This returns the same name used in the FROM of GetSqlStatement.
            return table.TableName;
        }
    }
}
