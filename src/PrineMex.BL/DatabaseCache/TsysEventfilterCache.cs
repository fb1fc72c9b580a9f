/*
 * Caches the rows of tsysEventFilter, each linking a filter to an alert through AlertID and
 * holding a compare field, an operator and a compare value.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysEventfilterCache : SimpleDataCache<int, TsysEventfilterCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT id, alertId, [compare], operator, compareValue FROM tsysEventFilter");
        }

        protected override TsysEventfilterCachedRow CreateData(DataRow data)
        {
            // The query returns alertId but the code reads alertID; DataTable column lookup by
            // name ignores case when the name is unique, so both refer to the same column.
            return new TsysEventfilterCachedRow(
                    data["id"].FixDbNullInt(),
                    data["alertID"].FixDbNullInt(),
                    data["compare"].FixDbNullInt(),
                    data["operator"].FixDbNullInt(),
                    data["compareValue"].FixDbNull<string>()
                );
        }
    }

    public class TsysEventfilterCachedRow : ICachedData<int>
    {
        public int ID { get; private set; }
        public int AlertID { get; private set; }
        public int Compare { get; private set; }
        public int Operator { get; private set; }
        public string CompareValue { get; private set; }

        /// <summary>
        /// The parameter is called oper because operator is a C# keyword; Compare and Operator are
        /// kept as the raw numbers from the database.
        /// </summary>
        public TsysEventfilterCachedRow(int id, int alertID, int compare, int oper ,string compareValue)
        {
            ID = id;
            AlertID = alertID;
            Compare = compare;
            Operator = oper;
            CompareValue = compareValue;
        }
    }
}
