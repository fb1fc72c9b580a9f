using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS.DAL;
using LS.Models.SQL_Server;

namespace LS.WS
{
    /// <summary>
    /// The software tab of an asset (query value assetid): the section shown (maindet) is
    /// loaded, the others stay empty. Software, product keys, antivirus products and Windows
    /// features come from the stored queries the tab's exports use (web50softwarescreen,
    /// web50hwSerials, web50hwantivirus, web50hwfeatures).
    /// </summary>
    public static class Softcomp
    {
        public static void Load(ref DataTable software, ref DataTable serials, ref DataTable antivirus, ref DataTable antivirusSoftware,
            ref DataTable features, ref List<SqlServer> sqlServers)
        {
            HttpRequest request = HttpContext.Current.Request;
            int assetId = int.Parse(request["assetid"]);
            sqlServers = new List<SqlServer>();
            switch (HttpUtility.UrlDecode(request["maindet"]))
            {
                case "software":
                    software = DB.ExecuteObject("web50softwarescreen", false, DB.NewDBParameter("@assetid", assetId));
                    break;
                case "licenses":
                    serials = DB.ExecuteObject("web50hwSerials", false, DB.NewDBParameter("@comp", assetId));
                    break;
                case "antivirus":
                    antivirus = DB.ExecuteObject("web50hwantivirus", false, DB.NewDBParameter("@assetid", assetId));
                    // Installed software the scanning service recognised as antivirus.
                    antivirusSoftware = DB.ExecuteDataset("SELECT displayname AS SoftwareName, lastchanged AS Lastchanged FROM ls.AntiVirus WHERE id = @assetid ORDER BY displayname",
                        DB.NewDBParameter("@assetid", assetId));
                    break;
                case "features":
                    features = DB.ExecuteObject("web50hwfeatures", false, DB.NewDBParameter("@assetid", assetId));
                    break;
                case "sqlserverinfo":
                    sqlServers = LoadSqlServers(assetId);
                    break;
            }
        }

        private static List<SqlServer> LoadSqlServers(int assetId)
        {
            var repository = new SqlServerRepository();
            DataTable services = repository.GetServicesByAssetId(assetId);
            DataTable databases = repository.GetDatabasesByAssetId(assetId);
            List<DataRow> clusterNodes = repository.GetClusterNodesByAssetId(assetId).Rows.Cast<DataRow>().ToList();
            return repository.GetSqlServersByAssetId(assetId).Rows.Cast<DataRow>().Select(row =>
            {
                var sqlServer = new SqlServer
                {
                    SqlServerId = row.Value<long>("SqlServerId"),
                    AssetId = row.Value<int>("AssetId"),
                    InstanceId = row.Value<string>("InstanceId"),
                    InstanceName = row.Value<string>("InstanceName"),
                    ServiceName = row.Value<string>("ServiceName"),
                    SkuName = row.Value<string>("SkuName"),
                    Version = row.Value<string>("Version"),
                    DisplayVersion = row.Value<string>("DisplayVersion"),
                    FileVersion = row.Value<string>("FileVersion"),
                    SpLevel = row.Value<int?>("SpLevel"),
                    IsWow64 = row.Value<int?>("IsWow64"),
                    LanguageName = LanguageName(row.Value<int?>("Language")),
                    InstallPath = row.Value<string>("InstallPath"),
                    DataPath = row.Value<string>("DataPath"),
                    Authentication = row.Value<int>("SqlAuthenticationMode"),
                    IsClustered = row.Value<bool>("IsClustered")
                };
                sqlServer.Services = services.Rows.Cast<DataRow>().Where(x => x.Value<long>("SqlServerId") == sqlServer.SqlServerId)
                    .Select(x => new SqlServerService { Name = x.Value<string>("Name"), State = x.Value<int?>("State"), StartupType = x.Value<int?>("StartupType") }).ToList();
                sqlServer.Databases = databases.Rows.Cast<DataRow>().Where(x => x.Value<long>("SqlServerId") == sqlServer.SqlServerId)
                    .Select(x => new SqlServerDatabase
                    {
                        Name = x.Value<string>("Name"),
                        DataFilesSizeKb = x.Value<int?>("DataFilesSizeKb"),
                        LogFilesSizeKb = x.Value<int?>("LogFilesSizeKb"),
                        LogFilesUsedSizeKb = x.Value<int?>("LogFilesUsedSizeKb")
                    }).ToList();
                int? clusterId = row.Value<int?>("ClusterId");
                List<DataRow> nodes = clusterNodes.Where(x => clusterId.HasValue && x.Value<int>("ClusterId") == clusterId.Value).ToList();
                if (nodes.Count > 0)
                {
                    sqlServer.Cluster = new SqlServerCluster { Id = clusterId.Value, Name = nodes[0].Value<string>("ClusterName") };
                    sqlServer.Cluster.ClusterNodes = nodes.Where(x => x.HasValue("Name"))
                        .Select(x => new SqlServerClusterNode { Name = x.Value<string>("Name"), LinkedAssetId = x.Value<int?>("LinkedAssetId") }).ToList();
                }
                return sqlServer;
            }).ToList();
        }

        /// <summary>
        /// The name of the language with the given Windows language id (LCID), e.g. 1033 gives
        /// "English (United States)".
        /// </summary>
        private static string LanguageName(int? lcid)
        {
            if (!lcid.HasValue || lcid.Value <= 0)
            {
                return null;
            }
            try
            {
                return CultureInfo.GetCultureInfo(lcid.Value).EnglishName;
            }
            catch (CultureNotFoundException)
            {
                return lcid.Value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
