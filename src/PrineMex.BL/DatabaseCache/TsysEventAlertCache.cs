/*
 * Caches event alert definitions, holding each alert's id, name and recipient text as loaded from
 * tsysEventAlerts.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysEventAlertsCache : SimpleDataCache<int, TsysEventAlertsCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            // Every row in the table is loaded; there is no includeServer filter as in the
            // server-scoped caches.
            return DB.Instance.ExecuteDataset(conn, "SELECT id, alertName, recipients FROM tsysEventAlerts");
        }

        protected override TsysEventAlertsCachedRow CreateData(DataRow data)
        {
            return new TsysEventAlertsCachedRow(
                    data["id"].FixDbNullInt(),
                    data["alertName"].FixDbNull<string>(),
                    data["recipients"].FixDbNull<string>()
                );
        }
    }

    public class TsysEventAlertsCachedRow : ICachedData<int>
    {
        /// <summary>
        /// Key of the cached row, taken from the id column.
        /// </summary>
        public int ID { get; private set; }
        public string AlertName { get; private set; }
        public string Recipients { get; private set; }

        public TsysEventAlertsCachedRow(int id, string alertName, string recipients)
        {
            ID = id;
            AlertName = alertName;
            Recipients = recipients;
        }
    }
}
