/*
 * Reads hotfix rows (HotFixID, CsName, Description) from the fixed table
 * [dbo].[Uni.QuickFixEngineering]. It matches QuickFixEngineeringTableReader except for the table
 * name.
 */
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    public class QuickFixEngineeringUniTableReader : TableReader
    {
        public QuickFixEngineeringUniTableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
            : base(dateTimeService, assetJournalTrackerBlackList)
        {
        }

        /// <summary>
        /// The table argument is ignored here. The FROM clause comes from GetTableName, so changing
        /// that override alone retargets the query.
        /// </summary>
        protected internal override string GetSqlStatement(TableSchema table)
        {
            return @"SELECT [HotFixID]
                    ,[CsName]
                    ,[Description]
                FROM " + this.GetTableName(table);
        }

        protected internal override string GetTableName(TableSchema table)
        {
            return "[dbo].[Uni.QuickFixEngineering]";
        }
    }
}
