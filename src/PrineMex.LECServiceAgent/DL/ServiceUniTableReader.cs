/*
 * Gives the base TableReader a fixed query over [dbo].[Uni.Service], selecting service name,
 * caption, path, service type, start mode, started flag, start account and CsName.
 * ServiceTableReader builds the same query against [dbo].[ADI.Service].
 */
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    public class ServiceUniTableReader : TableReader
    {
        public ServiceUniTableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
            : base(dateTimeService, assetJournalTrackerBlackList)
        {
        }

        protected internal override string GetSqlStatement(TableSchema table)
        {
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
        /// Returns a constant whatever schema is passed, and GetSqlStatement adds no WHERE clause,
        /// so every row of this table is read.
        /// </summary>
        protected internal override string GetTableName(TableSchema table)
        {
            return "[dbo].[Uni.Service]";
        }
    }
}
