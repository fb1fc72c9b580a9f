using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.Utilities.Sql;

namespace PrineMex.IDL.Lec
{
    /// <summary>
    /// Adds size and edition queries on top of IDatabaseRepository.
    /// </summary>
    public interface IDatabaseSqlRepository : IDatabaseRepository
    {
        /// <summary>
        /// The size is taken for the database named in the connection string.
        /// </summary>
        DatabaseInfo GetDbSize(string connectionString);

        /// <summary>
        /// The result depends on the given engine edition.
        /// </summary>
        DatabaseInfo GetDbTotalSizeAndUnusedSpace(SqlServerEngines engineEdition);

        DbSizeInfo GetDbSizeInfo();

        /// <summary>
        /// Returns both the size in megabytes and the row count of one table.
        /// </summary>
        TableSize GetTableSizeInMbAndRowCount(string tableName);

        string GetDatabaseEdition();

        /// <summary>
        /// Checks if database is cloud with 'unlimited' or 'limited' edition.
        /// </summary>
        /// <returns>true if cloud and edition is 'unlimited'. false if database instance is not cloud or has 'limited' edition.</returns>
        bool IsDatabaseUnlimited();
    }
}
