/*
 * Contract that chooses the reader used to turn one table into rows.
 */
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;

namespace PrineMex.LECServiceAgent.Interfaces.IDL
{
	public interface ITableTreatmentStrategy
	{
		ITableSchemaToListOfRowData GetTableReader(TableSchema table);
	}
}
