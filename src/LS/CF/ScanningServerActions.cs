using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.AWS;
using LS.Models.Azure;

namespace LS.CF
{
    /// <summary>
    /// The add and edit dialogs of the scanning targets of a scanning server (request
    /// "server"): the choices (asset types, asset groups, reports, AWS regions) and, when
    /// editing (request "id" with "type"), the target's current settings.
    /// </summary>
    public static class ScanningServerActions
    {
        public static void Load(ref DataTable assetTypes, ref DataTable assetGroups, ref DataTable reports, ref DataRow currentInformation,
            ref DataTable ouFilters, ref DataTable siteFilters, ref DataRow currentDomainController, ref List<AwsRegion> awsRegions,
            ref bool serverHasO365Target, ref bool serverHasIntuneTarget, ref bool serverHasAllAwsRegions, ref AzureFilter resourceGroupFilter,
            ref ScanServer currentScanServer, ref DataTable assetExclusionReason)
        {
            HttpRequest request = HttpContext.Current.Request;
            string server = request["server"] ?? "";
            int id;
            int.TryParse(request["id"], out id);
            int type;
            int.TryParse(request["type"], out type);

            assetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename, AssetTypeIcon10 FROM tsysAssetTypes ORDER BY AssetTypename");
            assetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup");
            reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle");
            ouFilters = new DataTable();
            siteFilters = new DataTable();
            resourceGroupFilter = new AzureFilter();
            assetExclusionReason = DB.ExecuteDataset("SELECT AssetExclusionReasonId, Reason FROM tsysAssetExclusionReasons ORDER BY Reason");
            currentScanServer = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0)
                .FirstOrDefault(s => string.Equals(s.ServerName, server, StringComparison.OrdinalIgnoreCase));

            serverHasO365Target = Controllers.Office365.Office365ScanningTargetController.GetAllScanningTargets(server).Count > 0;
            serverHasIntuneTarget = new Controllers.Intune.IntuneConfigController().GetAllScanningTargets(server).Count > 0;
            awsRegions = AwsConfigController.GetAllRegions(server, type == (int)ScanningTargetType.AwsRegion ? id : -1);
            serverHasAllAwsRegions = awsRegions.Count == 0;

            if (type == (int)ScanningTargetType.IpRange && id > 0)
            {
                currentInformation = FirstRow(DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID = @id", DB.NewDBParameter("@id", id)));
            }
            else if (type == (int)ScanningTargetType.ActiveDirectoryDomain && id > 0)
            {
                currentInformation = FirstRow(DB.ExecuteDataset(@"SELECT adDomainId, serverName, domainname AS Domainname, netbiosName, description, scanNow, dateLastScanned, enabled, errorText
FROM passive.adDomains WHERE adDomainId = @id", DB.NewDBParameter("@id", id)));
                currentDomainController = currentInformation;
            }
            else if (type >= (int)ScanningTargetType.AwsRegion && id > 0)
            {
                currentInformation = CloudTarget((ScanningTargetType)type, id);
            }
        }

        /// <summary>
        /// A cloud scanning target as the edit dialog reads it: its schedule (ScheduleID), name,
        /// region (RegionId) and the name of its first mapped credential (Credname).
        /// </summary>
        private static DataRow CloudTarget(ScanningTargetType type, int id)
        {
            ScanningTargetRepository repository;
            switch (type)
            {
                case ScanningTargetType.AwsRegion:
                    repository = ScanningTargetRepository.AwsRegions;
                    break;
                case ScanningTargetType.Office365:
                    repository = ScanningTargetRepository.Office365;
                    break;
                case ScanningTargetType.Azure:
                    repository = ScanningTargetRepository.Azure;
                    break;
                case ScanningTargetType.Intune:
                    repository = ScanningTargetRepository.Intune;
                    break;
                case ScanningTargetType.ChromeOs:
                    repository = ScanningTargetRepository.ChromeOs;
                    break;
                case ScanningTargetType.AirWatch:
                    repository = ScanningTargetRepository.AirWatch;
                    break;
                default:
                    repository = ScanningTargetRepository.Sccm;
                    break;
            }
            DataTable target = repository.GetTarget(id);
            if (target.Rows.Count == 0)
            {
                return null;
            }
            target.Columns.Add("ScheduleID", typeof(int));
            target.Columns.Add("RegionId", typeof(int));
            target.Columns.Add("Credname", typeof(string));
            DataRow row = target.Rows[0];
            row["ScheduleID"] = row["ScheduleId"];
            row["RegionId"] = row["Id"];
            object credential = DB.ExecuteScalar(@"SELECT TOP 1 c.Credname FROM tsysCredentialSettings s INNER JOIN tsysCredentials c ON c.CredID = s.CredentialID
WHERE s.ScanningTargetID = @id", DB.NewDBParameter("@id", id));
            row["Credname"] = credential == null ? "" : credential.ToString();
            return row;
        }

        /// <summary>
        /// The scanning options of an IP range (request "id") and its sites.
        /// </summary>
        public static void LoadOptions(object sender, EventArgs e, ref DataTable optionInformations, ref DataTable siteInformation)
        {
            HttpRequest request = HttpContext.Current.Request;
            int id;
            int.TryParse(request["id"], out id);
            optionInformations = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID = @id", DB.NewDBParameter("@id", id));
            siteInformation = new DataTable();
        }

        private static DataRow FirstRow(DataTable table)
        {
            return table.Rows.Count == 0 ? null : table.Rows[0];
        }
    }
}
