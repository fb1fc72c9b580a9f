using PrineMex.BL.Helper;
using PrineMex.IDL.Lec;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.DL;
using PrineMex.Utilities.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// This is the base for a specific table send updates job.
    /// </summary>
    public abstract class SendTableUpdatesBaseJob : LecJob
    {
        #region Constructors

        /// <summary>
        /// Defines the base constructor with the job interval.
        /// </summary>
        /// <param name="interval">The interval.</param>
        protected SendTableUpdatesBaseJob(TimeSpan interval) : base(interval)
        {
        }


        #endregion

        #region Protected methods

        /// <summary>
        /// Get the SQL for a table.
        /// </summary>
        /// <param name="databaseSqlRepository">The database SQL repository.</param>
        /// <param name="db">The database.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>A SQL string.</returns>
        protected string GetSql(IDatabaseSqlRepository databaseSqlRepository, IDB db, string tableName)
        {
            // First throws if no schema matches tableName.
            var tableSchema = TableSchemas(databaseSqlRepository, db).First(ts => ts.TableName == tableName);
            return TriggerCreationFactory.Create(tableSchema).GetSendUpdatesTableStatement(tableSchema);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This cache is static, so it is shared by every job and loaded only once for the life of
        /// the process; schema changes after that are not picked up.
        /// </summary>
        private static List<TableSchema> _allTablesSchema;

        /// <summary>
        /// Get all the table schema.
        /// </summary>
        /// <param name="databaseSqlRepository">The database SQL repository.</param>
        /// <param name="db">The database.</param>
        /// <returns>The table schemas.</returns>
        private static IEnumerable<TableSchema> TableSchemas(IDatabaseSqlRepository databaseSqlRepository, IDB db)
        {
            // Without a lock, two threads that start together can both load the schema; the last
            // assignment wins.
            if (_allTablesSchema != null)
            {
                return _allTablesSchema;
            }

            using (var conn = db.NewDbConnection())
            {
                conn.Open();
                _allTablesSchema = databaseSqlRepository.GetTableSchema(conn);
            }

            return _allTablesSchema;
        }

        #endregion
    }
}
