using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.AirWatch;
using LS.Models.AWS;
using LS.Models.Azure;
using LS.Models.ChromeOs;
using LS.Models.Citrix;
using LS.Models.Exchange;
using LS.Models.Intune;
using LS.Models.Oid;
using LS.Models.Powershell;
using LS.Models.Sccm;
using LS.Models.vCenter;
using LS.Models.WindowsCluster;

namespace LS.WS
{
    /// <summary>
    /// Loads the asset page master (asset.master) for the asset asked for (AssetID; new=1 for a
    /// new asset; the edit form, editasset.aspx, edits): the asset's row, its actions, scanning
    /// exclusions, location, counts of documents, comments, deployments and tickets, the Citrix
    /// host and Exchange server it is, and the page menu. The other arguments keep the values the
    /// master gave them; the pages that show that data load it themselves.
    /// </summary>
    public static class AssetMaster
    {
        public static void Init(object sender,
            EventArgs e,
            ref string Actionpath,
            ref DataTable DsActiveDirectory,
            ref DataTable DsAdvanced,
            ref DataTable DsAsset,
            ref DataTable DsAssetVendor,
            ref DataTable DsBasic,
            ref DataTable DsCustomNames,
            ref DataTable DsDiskspace,
            ref DataTable DsErrors,
            ref DataTable DsToners,
            ref DataTable DsWindowsNetwork,
            ref DataTable DsOnlyIpAndMac,
            ref DataTable DsSNMPInterfaces,
            ref DataTable DsVmwareNetwork,
            ref DataTable DsDoNotScan,
            ref bool HasErrors,
            ref bool Editing,
            ref bool newasset,
            ref string Currentpage,
            ref ContentPlaceHolder assethead,
            ref DataTable DsSNMPInterfaces2,
            ref string assetimage,
            ref DataTable DsLinuxNetwork,
            ref DataTable location,
            ref DataTable coordinates,
            ref bool IsVistaOrLater,
            ref string relationoffset,
            ref DataTable DsMacintoshNetwork,
            ref int DocCount,
            ref int CommentCount,
            ref int DeploymentCount,
            ref DataTable DsDomainExclude,
            ref DataTable DsTypeExclude,
            ref Int32 tickets,
            ref Int32 unclosedtickets,
            ref bool createticket,
            ref bool Vproenabled,
            ref string Vprourl,
            ref string Vproversion,
            ref DataTable dsIPExclude,
            ref int licensedAssets,
            ref string Memoryname,
            ref DataTable DsSound,
            ref DataTable DsMotherboard,
            ref DataTable DsGraphics,
            ref DataTable DsOptical,
            ref List<OIDKey> OIDKeys,
            ref CitrixPool DsPool,
            ref List<CitrixHost> DsHost,
            ref List<CitrixGuest> DsGuest,
            ref List<CitrixPhysicalInterface> DsCitrixPhysicalInterface,
            ref List<CitrixVirtualInterface> DsCitrixVirtualInterface,
            ref List<CitrixNetwork> DsCitrixNetwork,
            ref CitrixStorage DsCitrixDefaultStorage,
            ref CitrixStorage DsCitrixCrashDumpStorage,
            ref CitrixStorage DsCitrixSuspendImageStorage,
            ref List<CitrixStorage> DsCitrixStorage,
            ref List<CitrixVirtualBlockDevice> DsCitrixVirtualBlockDevice,
            ref List<CitrixAppliance> CitrixApplicances,
            ref List<VmwareGuestNetwork> DsGuestNetwork,
            ref List<LS.Models.vCenter.Snapshot> DsGuestSnapshot,
            ref List<AssetMenuItem> MenuItems,
            ref Esxi VmwareHost,
            ref EsxiCluster VmwareHostCluster,
            ref DataCenter VmwareDataCenter,
            ref List<VirtualMachine> VmwareGuests,
            ref List<Datastore> VmwareDatastores,
            ref VmwareProductInfo VmwareProductInfo,
            ref List<DataCenter> VmwareDatacenters,
            ref List<EsxiCluster> VmwareHostClusters,
            ref List<DatastoreCluster> VmwareDatastoreClusters,
            ref List<Esxi> VmwareHosts,
            ref List<PowershellDefinition> PowershellDefinitions,
            ref ResourceGroup ResourceGroup,
            ref AzureVirtualMachine AzureVirtualMachine,
            ref AwsInstance DsAwsInstance,
            ref List<AwsNetworkInterface> DsAwsNetworkInterfaces,
            ref List<AwsVolume> DsAwsVolumes,
            ref List<AwsSecurityGroup> DsAwsSecurityGroups,
            ref AwsContainer DsAwsContainer,
            ref IntuneDevice IntuneDevice,
            ref ExchangeServer ExchangeServerData,
            ref ChromeOsEntity ChromeOsEntity,
            ref ChromeOsRecentUser ChromeOsLastUser,
            ref WindowsClusterNode WindowsClusterNodeData,
            ref AirWatchDevice AirWatchDevice,
            ref LS.Models.CustomAssetPage CustomAssetPage,
            ref SccmServer SccmServer,
            ref SccmAsset sccmAsset,
            ref int sccmServerAssetId,
            ref string sccmServerName)
        {
            Page page = ((Control)sender).Page;
            HttpRequest request = page.Request;
            Currentpage = page.GetType().FullName.ToLowerInvariant();
            newasset = request["new"] == "1";
            Editing = Currentpage == "asp.editasset_aspx";
            if (Editing)
            {
                User.Current().CheckRoleRedirect(Permission.AddEditAssets);
            }
            licensedAssets = Reportaspx.GetActiveAssetCount();

            // The action path set under Configuration/AssetPages.
            object actionPath = DB.ExecuteScalar("SELECT actionpath FROM tsysconfig");
            Actionpath = actionPath == null || actionPath == DBNull.Value ? "" : actionPath.ToString();

            int assetId;
            int.TryParse(request["AssetID"], out assetId);
            DsAsset = LoadAsset(assetId);
            if (DsAsset.Rows.Count == 0)
            {
                // An unknown asset (or a new one) gets one empty row, so the page can show its form.
                DsAsset.Rows.Add(DsAsset.NewRow());
            }
            DataRow asset = DsAsset.Rows[0];
            string assetType = Convert.ToString(asset["Assettype"], CultureInfo.InvariantCulture);
            assetimage = Convert.ToString(asset["AssettypeIcon48"], CultureInfo.InvariantCulture);
            Version version;
            IsVistaOrLater = assetType == "-1" && Version.TryParse(Convert.ToString(asset["Version"], CultureInfo.InvariantCulture), out version) && version.Major >= 6;

            // Basic and advanced asset actions (Tsysactions, configured under Configuration/AssetPages).
            // The enabled ones; those marked advanced are listed as advanced actions.
            DsBasic = DB.ExecuteDataset("SELECT * FROM Tsysactions WHERE Sortorder > 0 AND enabled = 1 AND ISNULL(advanced, 0) = 0 ORDER BY Sortorder");
            DsAdvanced = DB.ExecuteDataset("SELECT * FROM Tsysactions WHERE Sortorder > 0 AND enabled = 1 AND advanced = 1 ORDER BY Sortorder");

            // The 20 custom fields (Custom1 ... Custom20) in order, which the edit form shows by row.
            DsCustomNames = DB.ExecuteDataset("SELECT Customname, Type, Displayname, Info, [Values] FROM Tsyscustomnames ORDER BY LEN(Customname), Customname");

            // Scanning exclusions that hold the asset.
            DsDoNotScan = DB.ExecuteDataset("SELECT * FROM TsysDonotscan WHERE AssetName = @assetname", DB.NewDBParameter("@assetname", asset["AssetName"]));
            DsDomainExclude = DB.ExecuteDataset("SELECT * FROM tsysDomainExclude WHERE DomainName = @domainname", DB.NewDBParameter("@domainname", asset["Domain"]));
            dsIPExclude = DB.ExecuteDataset("SELECT * FROM tsysIPExclude");

            // The asset's location: the location asset (type 66) it is related to.
            location = DB.ExecuteDataset(@"SELECT TOP 1 l.AssetID, l.AssetName, r.ID AS RelationID, r.posX, r.posY FROM tblAssetRelations r
                INNER JOIN tblAssets l ON l.AssetID = r.ParentAssetID WHERE r.ChildAssetID = @assetid AND l.Assettype = 66", DB.NewDBParameter("@assetid", assetId));
            coordinates = location;
            if (location.Rows.Count > 0)
            {
                relationoffset = Convert.ToString(location.Rows[0]["posX"], CultureInfo.InvariantCulture) + ";" + Convert.ToString(location.Rows[0]["posY"], CultureInfo.InvariantCulture);
            }

            DocCount = Count("SELECT COUNT(1) FROM tblAssetDocs WHERE AssetId = @assetid", assetId);
            CommentCount = Count("SELECT COUNT(1) FROM tblAssetComments WHERE assetid = @assetid", assetId);
            DeploymentCount = Count("SELECT COUNT(1) FROM tsysPackageLogs WHERE AssetID = @assetid", assetId);
            tickets = Count("SELECT COUNT(DISTINCT ticketid) FROM htblticketasset WHERE assetid = @assetid", assetId);
            unclosedtickets = Count("SELECT COUNT(DISTINCT htblticket.ticketid) FROM htblticket INNER JOIN htblticketasset ON htblticketasset.ticketid = htblticket.ticketid WHERE htblticketasset.assetid = @assetid AND htblticket.ticketstateid <> 1", assetId);
            createticket = User.Current().IsAgent();

            if (assetType == "71")
            {
                CitrixHost host = Controllers.Citrix.CitrixHostController.GetHostByAssetId(assetId);
                if (host != null)
                {
                    DsHost.Add(host);
                }
            }
            // The custom OIDs the service's SNMP scan stored for the asset (OidData): the "Scanned OIDs" tab and its count.
            OIDKeys = ModelLoader.Load<OIDKey>(DB.ExecuteDataset("SELECT OidDataId AS OIDKeyID, TargetId, Label, [Key] FROM OidData WHERE AssetId = @assetid",
                DB.NewDBParameter("@assetid", assetId)));
            ExchangeServerData = ModelLoader.Load<ExchangeServer>(DB.ExecuteDataset("SELECT * FROM ExchangeServers WHERE assetID = @assetid", DB.NewDBParameter("@assetid", assetId))).FirstOrDefault();

            MenuItems = GetMenuItems(assetId, assetType, Currentpage);
        }

        /// <summary>
        /// The asset's row: tblAssets and tblAssetCustom with its type (name and icons), its
        /// operating system name (OS) and state name, its IP address as "IP Address", whether its
        /// computer account is enabled in Active Directory (IsEnabled, tblADComputers) and its
        /// system type (tblComputersystem); no vendor logos are recorded (vendorlogo).
        /// </summary>
        private static DataTable LoadAsset(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT tblAssets.*, tblAssetCustom.*, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16, tsysAssetTypes.AssetTypeIcon48 AS AssettypeIcon48,
                tsysOS.OSname AS OS, tblState.Statename, tblAssets.IPAddress AS [IP Address], tblADComputers.IsEnabled,
                tblComputersystem.SystemType AS systemtype, NULL AS vendorlogo
                FROM tblAssets
                LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                LEFT OUTER JOIN tblADComputers ON tblADComputers.AssetId = tblAssets.AssetID
                LEFT OUTER JOIN tblComputersystem ON tblComputersystem.assetid = tblAssets.AssetID
                LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
                LEFT OUTER JOIN tblState ON tblState.State = tblAssetCustom.State
                WHERE tblAssets.AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));
        }

        private static int Count(string query, int assetId)
        {
            object count = DB.ExecuteScalar(query, DB.NewDBParameter("@assetid", assetId));
            return count == null || count == DBNull.Value ? 0 : Convert.ToInt32(count, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The asset page's menu: the summary, the software of computers, and the performance
        /// pages with their sub-pages; the page shown is marked active.
        /// </summary>
        internal static List<AssetMenuItem> GetMenuItems(int assetId, string assetType, string currentPage)
        {
            string query = "?AssetID=" + assetId;
            var items = new List<AssetMenuItem>
            {
                new AssetMenuItem { Title = Tr.Do("Summary"), Link = General.PathPrefix() + "asset.aspx" + query, Image = "pc.png", Classname = currentPage == "asp.asset_aspx" ? "active" : "" }
            };
            if (assetType == "-1")
            {
                items.Add(new AssetMenuItem { Title = Tr.Do("Software"), Link = General.PathPrefix() + "softcomp.aspx" + query, Image = "software.png", Classname = currentPage == "asp.softcomp_aspx" ? "active" : "" });
                var performance = new AssetMenuItem { Title = Tr.Do("Performance"), Link = General.PathPrefix() + "Asset/Performance/Memory.aspx" + query, Image = "chart.png" };
                performance.Items.AddRange(new PerformanceController(new PerformanceCounterRepository()).GetMenuItems(assetId));
                performance.Classname = performance.Items.Any(i => i.Classname == "active") ? "active" : "";
                items.Add(performance);
            }
            return items;
        }
    }
}
