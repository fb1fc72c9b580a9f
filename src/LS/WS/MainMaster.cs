using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Exchange;
using LS.Models.Helpdesk;
using LS.Models.Office365;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// What main.master shows around every page: the menus (dashboard tabs, asset counts by
    /// domain, type, group and state, reports, scanning servers and their scan error counts,
    /// Office 365 tenants, Exchange servers), the helpdesk header (cache, shortcuts, settings,
    /// last viewed tickets) and the licence and update notices.
    /// </summary>
    public static class MainMaster
    {
        private const string ActiveAssets = "FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1";

        /// <summary>
        /// The scan reports whose row counts the Scanning menu shows, in its order, then the
        /// assets without a location.
        /// </summary>
        private static readonly string[] CountedReports =
        {
            "web50scannedinlast7days", "web50scannedinlast24hours", "web50neverscannedOS", "web50dnserrors",
            "web50accessdeniederrors", "web50offlineorfirewalled", "web50otherscanningerrors", "web50nolocation"
        };

        public static void Init(object sender, EventArgs e, ref DataTable dsTabs, ref DataTable dsdomains, ref DataTable dsdevices, ref DataTable dsassetgroups,
            ref bool browsercheck, ref bool Updatecheck, ref string webversion, ref List<Dictionary<string, string>> serviceversions, ref DataTable dsstates,
            ref DataTable dsreports, ref bool kbenabled, ref string banner, ref DataTable dsassetgroupsDynamic, ref DataTable ScanServers, ref OrderedDictionary lasttickets,
            ref int[] reportamounts, ref Dictionary<int, HDShortcut> hdshortcuts, ref DataTable hdSettings, ref JsHelpdeskCache hdcache, ref bool showrolechanges,
            ref DataTable dsiplocation, ref int assetCount, ref bool sendData, ref bool IISServer, ref bool SQLServer, ref string OS, ref string DotNetVersion,
            ref License license, ref bool ShowLicenseWarning, ref string FeatureWarningQuerystring, ref List<Office365Organization> Office365Organizations,
            ref List<ExchangeServer> ExchangeServers, ref DataTable DsCloudConfig, ref bool HasNotifications)
        {
            HttpContext context = HttpContext.Current;
            User user = User.Current();

            dsTabs = new WebTabController().GetTabs(user.UserId, false);
            dsdomains = DB.ExecuteDataset("SELECT tblAssets.Domain AS domain, COUNT(tblAssets.AssetID) AS Total " + ActiveAssets + " GROUP BY tblAssets.Domain ORDER BY tblAssets.Domain");
            dsdevices = DB.ExecuteDataset(@"SELECT tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 AS Assettypeicon16, COUNT(tblAssets.AssetID) AS Total
FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
WHERE tblAssetCustom.State = 1 GROUP BY tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 ORDER BY tsysAssetTypes.AssetTypename");
            dsassetgroups = GetAssetGroups(false);
            dsassetgroupsDynamic = GetAssetGroups(true);
            dsstates = DB.ExecuteDataset(@"SELECT tblState.State, tblState.Statename, COUNT(tblAssetCustom.AssetID) AS Total
FROM tblState LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.State = tblState.State GROUP BY tblState.State, tblState.Statename ORDER BY tblState.State");
            dsreports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle AS reporttitle, ISNULL(total, 0) AS Total FROM tsysreports ORDER BY Reporttitle");
            ScanServers = DB.ExecuteDataset("SELECT Servername, Servername AS ServerName, Version, Servicelastpolled FROM tsysASServers ORDER BY Servername");
            dsiplocation = DB.ExecuteDataset(@"SELECT tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total
FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID
WHERE tblAssetCustom.State = 1 AND tblAssets.IPAddress <> '' AND tblAssets.IPAddress IS NOT NULL GROUP BY tsysIPLocations.IPLocation ORDER BY tsysIPLocations.IPLocation");

            reportamounts = GetReportAmounts();
            assetCount = Reportaspx.GetActiveAssetCount();
            if (context.Session != null && !context.Session.IsReadOnly)
            {
                user.SessionObjects["assetcount"] = assetCount;
            }

            webversion = General.GetWebversion();
            context.Application["webversion"] = webversion;
            serviceversions = context.Application[UpdateController.ServiceVersionsKey] as List<Dictionary<string, string>>;
            if (serviceversions == null)
            {
                serviceversions = ScanServers.Rows.Cast<DataRow>()
                    .Select(r => new Dictionary<string, string> { { "servername", Convert.ToString(r["Servername"], CultureInfo.InvariantCulture) }, { "version", Convert.ToString(r["Version"], CultureInfo.InvariantCulture) } })
                    .ToList();
                context.Application[UpdateController.ServiceVersionsKey] = serviceversions;
            }
            Updatecheck = user.IsInRole(Permission.Maintenance_UpdateCheck) && ReadConfigFlag("updatecheck", true);
            browsercheck = context.Session == null || context.Session["browser"] == null ? user.IsBrowserDeprecated : false;
            banner = Convert.ToString(context.Application["banner"], CultureInfo.InvariantCulture) ?? "";
            showrolechanges = user.IsInRole(Permission.Configuration) && ReadConfigFlag("showrolechanges", false);
            context.Application["showrolechange"] = showrolechanges;

            hdSettings = context.Application["hdsetup"] as DataTable ?? DB.ExecuteDataset("SELECT * FROM htblSystemSettings");
            context.Application["hdsetup"] = hdSettings;
            // Agents keep a signature of their own with the mail footer types 2 (personal) and 3
            // (global and personal), as the service's mailer reads adminEmail.FooterType.
            context.Application["personalfooter"] = Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT TOP 1 FooterType FROM adminEmail")) >= 2;
            kbenabled = hdSettings.Rows.Count > 0 && hdSettings.Columns.Contains("kbenabled") && Utils.FixDbNull<bool>(hdSettings.Rows[0]["kbenabled"]);
            hdshortcuts = HDShortcutController.GetClonedCachedShortcuts();
            hdcache = JsHelpdeskCache.Build(user);
            lasttickets = context.Session == null ? null : context.Session["lasttickets"] as OrderedDictionary;
            lasttickets = lasttickets ?? new OrderedDictionary();

            sendData = false;
            IISServer = (context.Request.ServerVariables["SERVER_SOFTWARE"] ?? "").IndexOf("IIS", StringComparison.OrdinalIgnoreCase) >= 0;
            SQLServer = !(context.Application["IsSqlServer"] is bool) || (bool)context.Application["IsSqlServer"];
            OS = Environment.OSVersion.ToString();
            DotNetVersion = Environment.Version.ToString();

            license = (License)CacheController.GetFromCache(CacheItem.License);
            ShowLicenseWarning = user.IsInRole(Permission.Configuration) && (!license.HasAccessToFeatures() || license.AboveAssetLimit(assetCount));
            FeatureWarningQuerystring = Convert.ToBase64String(Encoding.UTF8.GetBytes("pid=" + license.OrderReference + "&email=" + license.Orderedby + "&licensetype=" + license.Edition + "&assetlimit=" + license.Assets + "&assetcount=" + assetCount));

            Office365Organizations = Models.ModelLoader.Load<Office365Organization>(DB.ExecuteDataset("SELECT Id, TenantId, Displayname FROM Office365Organizations ORDER BY Displayname"));
            ExchangeServers = Models.ModelLoader.Load<ExchangeServer>(DB.ExecuteDataset("SELECT ID AS Id, assetID AS AssetId, Name FROM ExchangeServers ORDER BY Name"));
            DsCloudConfig = new DAL.CloudConfigurationRepository().GetConfiguration();
            HasNotifications = NotificationController.GetNotificationsByUser(user.UserId).Rows.Count > 0;
        }

        private static DataTable GetAssetGroups(bool dynamic)
        {
            return DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroupID AS assetgroupid, tblAssetGroups.AssetGroup AS assetgroup, COUNT(tblAssetGroupLink.AssetID) AS Total
FROM tblAssetGroups LEFT OUTER JOIN tblAssetGroupLink ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID
WHERE ISNULL(tblAssetGroups.Dynamic, 0) = @dynamic
GROUP BY tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup ORDER BY tblAssetGroups.AssetGroup", DB.NewDBParameter("@dynamic", dynamic));
        }

        /// <summary>
        /// The row counts of the scan reports (CountedReports), kept for a minute.
        /// </summary>
        private static int[] GetReportAmounts()
        {
            var amounts = new int[CountedReports.Length];
            for (int i = 0; i < CountedReports.Length; i++)
            {
                amounts[i] = DB.GetDataFromCache(true, 60, "mainmenu_" + CountedReports[i], CountedReports[i]).Rows.Count;
            }
            return amounts;
        }

        private static bool ReadConfigFlag(string column, bool defaultValue)
        {
            object value = DB.ExecuteScalar("SELECT TOP 1 " + column + " FROM tsysconfig");
            return value == null || value == DBNull.Value ? defaultValue : Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }
    }
}
