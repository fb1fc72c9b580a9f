using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    /// <summary>
    /// Reads installed-software rows from a fixed ADI table. The schema argument is ignored by both
    /// overrides.
    /// </summary>
    public class SoftwareTableReader : TableReader
    {
        public SoftwareTableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
            : base(dateTimeService, assetJournalTrackerBlackList)
        {
        }

        /// <summary>
        /// Returns the SQL statement based on the specific table schema
        /// </summary>
        protected internal override string GetSqlStatement(TableSchema table)
        {
            // Only these five columns are selected. The FROM target comes from GetTableName.
            return @"SELECT  [Name]
                    ,[Publisher]
                    ,[InstallLocation]
                    ,[DisplayName]
                    ,[CsName]
                FROM " + this.GetTableName(table);
        }

        /// <summary>
        /// Returns the table name based on the specific table schema
        /// </summary>
        protected internal override string GetTableName(TableSchema table)
        {
            // This fixed name is used whatever schema is passed in.
            return "[dbo].[ADI.Software]";
        }
    }
}
