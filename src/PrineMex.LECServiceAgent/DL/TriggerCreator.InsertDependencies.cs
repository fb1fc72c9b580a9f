/*
 * Builds one T-SQL INSERT statement for each registered dependency; each statement copies the
 * matching rows from @T into @UpdatedTables.
 */
using System.Collections.Generic;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using PrineMex.LECServiceAgent.Properties;
using PrineMex.Utilities.ELinq;

namespace PrineMex.LECServiceAgent.DL
{
	public partial class TriggerCreator : ITriggerCreator
	{
		private IEnumerable<string> GetInsertDependencies()
		{
			if (Dependencies.IsNullOrEmpty())
			{
				yield break;
			}

			foreach (Dependency dependency in Dependencies)
			{
				// For example, ColumnName Order, ForeignKeyTable Customer and ForeignKeyColumnName
				// CustId give SELECT 'Order','CustId','Customer',[CustId],[Customer_pk],[Order]
				// FROM @T. That is joined to LsCore_RowVersion on Customer and [Customer_pk], with
				// PartitionKeyJoins appended, so only rows that have a row version entry are
				// copied.
				yield return
						"INSERT INTO @UpdatedTables(ApplicationTable, ApplicationColumn, TableName, ForeignKey, PrimaryKey, PartitionKey) SELECT " +
						"'" + dependency.ColumnName + "'," +
						"'" + dependency.ForeignKeyColumnName + "'," +
						"'" + dependency.ForeignKeyTable + "'," +
						"[" + dependency.ForeignKeyColumnName + "]," +
						"[" + dependency.ForeignKeyTable + "_pk]," +
						"[" + dependency.ColumnName + "]" +
						"FROM @T JOIN $SCHEMA$.LsCore_RowVersion v ON v.TableName = '" + dependency.ForeignKeyTable +
						"' AND v.PK1Value = [" + dependency.ForeignKeyTable + "_pk] " + PartitionKeyJoins;
			}
		}
	}
}
