/*
 * Reads every table schema from the SQL Server connection and keeps the tables that
 * IsEnterpriseTable accepts. It then streams their rows as size-limited batches through the
 * base-class pipeline.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.DL;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.UI.Properties;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL
{
	public partial class DatabaseSqlServerManager : BaseDatabaseManager, IDatabaseSqlServerManager
	{
		public IEnumerable<List<RowData>> FetchEnterpriseTablesAsRowDataList(
			Connection connection,
			IDbConnection dbConnection,
			string numOfTablesAsString,
			bool logPerformance)
		{
			// This method is an iterator, so this log line appears only once the caller starts
			// enumerating.
			LogService.LogText(LsResources.LECFetchingData, LogLevel.Info);

			IEnumerable<TableSchema> tableSchemas = _databaseRepository.GetTableSchema(dbConnection);
			// ToList runs the schema filter here, so the schema query is finished before the done
			// message is logged. Rows are read later, as the caller enumerates the batches.
			List<TableSchema> readTables = tableSchemas.Where(IsEnterpriseTable).ToList();

			LogService.LogText(LsResources.LECFetchingDataDone, LogLevel.Info);

			foreach (List<RowData> listOfRowData in TableSchemesAsRowDataList(
								connection, dbConnection, numOfTablesAsString, readTables, logPerformance))
			{
				yield return listOfRowData;
			}
		}
	}
}
