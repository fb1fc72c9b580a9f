using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IDL;

namespace PrineMex.LECServiceAgent.DL
{
    /// <summary>
    /// Gives the reader the treatment strategy chooses for a table.
    /// </summary>
    public static class TableReaderFactory
    {
        public static TableReader Create(TableSchema table, ITableTreatmentStrategy tableTreatmentStrategy)
        {
            return (TableReader)tableTreatmentStrategy.GetTableReader(table);
        }
    }
}
