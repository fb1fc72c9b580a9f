/*
 * Runs the SQL statement that a subclass builds for one table and turns each result row into
 * RowData lazily.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Lec;
using PrineMex.IBL;
using PrineMex.IDL.Lec;
using PrineMex.Utilities.Data;

namespace PrineMex.LECServiceAgent.DL
{
	public abstract partial class TableReader : ITableSchemaToListOfRowData
	{
		public virtual IEnumerable<RowData> Read(Connection connection, IDbConnection dbConnection, TableSchema tableSchema)
		{
			string sql = GetSqlStatement(tableSchema);

			// A null statement means the table is skipped and yields no rows.
			if (sql == null)
			{
				yield break;
			}

			using (IDbCommand command = dbConnection.CreateCommand())
			{
				command.CommandText = sql;

				using (IDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
				{
					// Blacklisted columns are looked up by the raw TableName, while the rows are
					// labelled with the name from GetTableName.
					foreach (RowData rowData in RowData.ConvertDataReaderToListOfRowData(connection, reader,
										GetTableName(tableSchema), _databaseRepository.GetBlackListedColumns(tableSchema.TableName), true))
					{
						yield return rowData;
					}
				}
			}
		}
	}
}
