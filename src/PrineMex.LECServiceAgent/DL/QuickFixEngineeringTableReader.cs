using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    /// <summary>
    /// Reads hotfix rows from a fixed ADI table. Both overrides ignore the schema argument, so
    /// every call yields the same query.
    /// </summary>
    public class QuickFixEngineeringTableReader : TableReader
    {
        public QuickFixEngineeringTableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
            : base(dateTimeService, assetJournalTrackerBlackList)
        {
        }

        /// <summary>
        /// Returns the SQL statement based on the specific table schema
        /// </summary>
        protected internal override string GetSqlStatement(TableSchema table)
        {
            // The FROM target comes from GetTableName, so an override of the name also changes the
            // query.
            return @"SELECT [HotFixID]
                    ,[CsName]
                    ,[Description]
                FROM " + this.GetTableName(table);
        }

        /// <summary>
        /// Returns the table name based on the specific table schema
        /// </summary>
        protected internal override string GetTableName(TableSchema table)
        {
            return "[dbo].[ADI.QuickFixEngineering]";
        }
    }
}
