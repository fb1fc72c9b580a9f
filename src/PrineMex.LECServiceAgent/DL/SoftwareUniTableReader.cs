/*
 * Builds a query over [dbo].[Uni.Software] that returns name, publisher, install location, display
 * name and CsName. It mirrors SoftwareTableReader, which reads [dbo].[ADI.Software].
 */
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    public class SoftwareUniTableReader : TableReader
    {
        public SoftwareUniTableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
            : base(dateTimeService, assetJournalTrackerBlackList)
        {
        }

        protected internal override string GetSqlStatement(TableSchema table)
        {
            // Unlike StandardTableReader, this adds no WHERE clause, so every row in the table is
            // selected.
            return @"SELECT  [Name]
                    ,[Publisher]
                    ,[InstallLocation]
                    ,[DisplayName]
                    ,[CsName]
                FROM " + this.GetTableName(table);
        }

        protected internal override string GetTableName(TableSchema table)
        {
            return "[dbo].[Uni.Software]";
        }
    }
}
