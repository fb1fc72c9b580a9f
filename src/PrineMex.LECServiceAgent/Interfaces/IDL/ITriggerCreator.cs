/*
 * Contract for generating trigger SQL for a table: insert, update and delete triggers, plus the
 * entity-id and send-updates statements. AddDataDependency returns the creator, so calls can be
 * chained.
 */
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.Interfaces.IDL
{
	public interface ITriggerCreator
	{
		bool CanUseTriggerTables(TableSchema table);

		string GetSqlForEntityIdField(TableSchema table);

		string GetInsertTrigger(TableSchema t, bool canUseTriggerTables, string pkSelect, string encryption);

		string GetUpdateTrigger(TableSchema t, bool canUseTriggerTables, string pkSelect, string encryption);

		string GetDeleteTrigger(TableSchema t, bool canUseTriggerTables, string pkSelect, string encryption);

		string GetSendUpdatesTableStatement(TableSchema table);

		ITriggerCreator AddDataDependency(string columnName, string foreignKeyTable, string foreignKeyColumn = null);
	}
}
