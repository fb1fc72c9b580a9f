/*
 * Caches the event ignore entries, each pairing an event source name with an event code, read in
 * full from tsysEventIgnore.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysEventIgnoreCache : SimpleDataCache<int, TsysEventIgnoreCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT id, sourceName, eventCode FROM tsysEventIgnore");
        }

        protected override TsysEventIgnoreCachedRow CreateData(DataRow data)
        {
            // The constructor takes the source name before the event code, unlike the query's
            // column order; values are matched by column name, not by position.
            return new TsysEventIgnoreCachedRow(
                    data["id"].FixDbNullInt(),
                    data["sourceName"].FixDbNull<string>(),
                    data["eventCode"].FixDbNullInt()
                );
        }
    }

    public class TsysEventIgnoreCachedRow : ICachedData<int>
    {
        public int ID { get; private set; }
        public int EventCode { get; private set; }
        public string SourceName { get; private set; }

        public TsysEventIgnoreCachedRow(int id, string sourceName, int eventCode)
        {
            ID = id;
            EventCode = eventCode;
            SourceName = sourceName;
        }
    }
}
