using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Lec;
using PrineMex.Utilities.Data;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// SQL Server work of the cloud sync: the change tracking triggers, the asset journal, the
    /// database copy used for the initial push and the size limit.
    /// </summary>
    public interface IDatabaseSqlServerManager
    {
        void CreateChangeTrackingTriggers(string connectionString);

        void DropChangeTrackingTriggers(IDbConnection connection);

        void EnableChangeTrackingTriggers(IDbConnection connection, bool enable);

        void ClearAssetJournal(IDbConnection connection);

        int GetDbRowCount(IDbConnection connection);

        void RemoveOldAssetJournalRows(string connectionString, int numberOfRows);

        string MakeBackup(string connectionString, bool withAssetJournalTracker);

        IEnumerable<List<RowData>> BackupAsSizedList(IDbConnection connection, string query);

        void DropDatabase(string connectionString, string databaseName);

        bool TableLimitReached(string tables);

        IList<LecObject> GetViewDefinitionForUserDefinedReports(List<string> versions);
    }
}
