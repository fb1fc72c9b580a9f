using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    /// <summary>
    /// Reads service rows from a fixed ADI table. The schema argument is ignored, so the table and
    /// columns never vary with the schema passed in.
    /// </summary>
    public class ServiceTableReader : TableReader
    {
        public ServiceTableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
            : base(dateTimeService, assetJournalTrackerBlackList)
        {
        }

        /// <summary>
        /// Returns the SQL statement based on the specific table schema
        /// </summary>
        protected internal override string GetSqlStatement(TableSchema table)
        {
            // Only these eight columns are read. Adding a column here changes what each row
            // carries.
            return @"SELECT [Name]
                    ,[Caption]
                    ,[PathName]
                    ,[ServiceType]
                    ,[StartMode]
                    ,[Started]
                    ,[StartName]
                    ,[CsName]
                FROM " + this.GetTableName(table);
        }

        /// <summary>
        /// Returns the table name based on the specific table schema
        /// </summary>
        protected internal override string GetTableName(TableSchema table)
        {
            // This name is also the FROM target in GetSqlStatement.
            return "[dbo].[ADI.Service]";
        }
    }
}
