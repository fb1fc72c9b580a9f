using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    /// <summary>
    /// Reader for a table that is not pulled. Both overrides return null whatever schema is passed.
    /// </summary>
    public class SkippedTableReader : TableReader
    {
        public SkippedTableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
            : base(dateTimeService, assetJournalTrackerBlackList)
        {
        }

        /// <summary>
        /// Returns the SQL statement based on the specific table schema
        /// </summary>
        protected internal override string GetSqlStatement(TableSchema table)
        {
            // There is no statement, so this reader gives no query text.
            return null;
        }

        /// <summary>
        /// Returns the table name based on the specific table schema
        /// </summary>
        protected internal override string GetTableName(TableSchema table)
        {
            // There is also no table name to report.
            return null;
        }
    }
}
