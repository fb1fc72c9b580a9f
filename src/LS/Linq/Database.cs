using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.DAL;
using LS.Models.AssetRadar;
using LS.QueryBuilder;

namespace LS.Linq
{
    /// <summary>
    /// The console's database as the request's pages query it.
    /// </summary>
    public class Database
    {
        private const string ItemKey = "LS.Linq.Database";

        private Database(DatabaseInfo databaseInfo)
        {
            DatabaseInfo = databaseInfo;
        }

        /// <summary>
        /// The database of the current request.
        /// </summary>
        public static Database Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                Database database = context == null ? null : context.Items[ItemKey] as Database;
                if (database == null)
                {
                    database = new Database(Ralvorix.Global.DatabaseInfo);
                    if (context != null)
                    {
                        context.Items[ItemKey] = database;
                    }
                }
                return database;
            }
        }

        public DatabaseInfo DatabaseInfo { get; private set; }

        /// <summary>
        /// The scanning servers with their Asset Radar state, read on each use.
        /// </summary>
        public IEnumerable<AssetRadarServer> AssetRadarServers
        {
            get
            {
                DataTable servers = DB.ExecuteDataset(@"SELECT Servername, IsAssetRadarEnabled, IsAssetRadarCompatible, AssetRadarCompatibleLastScanned,
    CheckAssetRadarCompatibilityNow, InstallAssetRadarDriverNow,
    CAST(CASE WHEN Servicelastpolled >= DATEADD(s, -90, GETDATE()) THEN 1 ELSE 0 END AS bit) AS IsServiceRunning
FROM tsysASServers ORDER BY Servername");
                return servers.Rows.Cast<DataRow>().Select(r => new AssetRadarServer
                {
                    ServerName = r.Value<string>("Servername"),
                    IsAssetRadarEnabled = r.Value<short>("IsAssetRadarEnabled"),
                    IsAssetRadarCompatible = r.Value<bool>("IsAssetRadarCompatible"),
                    AssetRadarCompatibleLastScanned = r.Value<System.DateTime?>("AssetRadarCompatibleLastScanned"),
                    CheckAssetRadarCompatibilityNow = r.Value<bool>("CheckAssetRadarCompatibilityNow"),
                    InstallAssetRadarDriverNow = r.Value<bool>("InstallAssetRadarDriverNow"),
                    IsServiceRunning = r.Value<bool>("IsServiceRunning")
                }).ToList();
            }
        }
    }
}
