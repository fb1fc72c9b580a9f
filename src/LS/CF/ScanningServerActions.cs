using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.AWS;
using LS.Models.Azure;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The add and edit dialogs of the scanning targets of a scanning server (request
    /// "server", or "Servername" as the list's links name it): the choices (asset types, asset
    /// groups, reports, AWS regions) and, when editing (request "type" with "UniqueInfo" as the
    /// list's edit link names the target; an IP range also by "id"), the target's current settings.
    /// The dialogs' forms, posted back, store the target (ScanningTargetStore).
    /// </summary>
    public static class ScanningServerActions
    {
        public static void Load(ref DataTable assetTypes, ref DataTable assetGroups, ref DataTable reports, ref DataRow currentInformation,
            ref DataTable ouFilters, ref DataTable siteFilters, ref DataRow currentDomainController, ref List<AwsRegion> awsRegions,
            ref bool serverHasO365Target, ref bool serverHasIntuneTarget, ref bool serverHasAllAwsRegions, ref AzureFilter resourceGroupFilter,
            ref ScanServer currentScanServer, ref DataTable assetExclusionReason)
        {
            HttpRequest request = HttpContext.Current.Request;
            string server = request["server"] ?? request["Servername"] ?? "";
            int id;
            int.TryParse(request["id"], out id);
            string action = request["action"] ?? "";
            bool add = action.Equals("actaddscanningtarget", StringComparison.OrdinalIgnoreCase);
            int type;
            int.TryParse(add && request.HttpMethod == "POST" ? request.Form["ScanningTarget"] : request["type"], out type);
            var targetType = (ScanningTargetType)type;
            if (type != (int)ScanningTargetType.IpRange)
            {
                id = ScanningTargetStore.FindId(targetType, server, request["UniqueInfo"]);
            }
            if (request.HttpMethod == "POST" && (add || action.Equals("actEditScanTarget", StringComparison.OrdinalIgnoreCase)))
            {
                HttpContext.Current.Response.Write(SaveScanningTarget(request.Form, server, targetType, add, id,
                    add || type != (int)ScanningTargetType.IpRange ? null : IpRange(id, server, request["UniqueInfo"])).GetJson());
                HttpContext.Current.Response.End();
            }

            assetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename, AssetTypeIcon16, AssetTypeIcon16 AS Icon FROM tsysAssetTypes ORDER BY AssetTypename");
            assetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup");
            reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle AS ReportName FROM tsysreports ORDER BY Reporttitle");
            ouFilters = DB.ExecuteDataset("SELECT Ou AS OU FROM AdDomainOu WHERE AdDomainId = @id", DB.NewDBParameter("@id", type == (int)ScanningTargetType.ActiveDirectoryDomain ? id : 0));
            siteFilters = DB.ExecuteDataset("SELECT SiteName AS Sitename FROM AdDomainSite WHERE AdDomainId = @id", DB.NewDBParameter("@id", type == (int)ScanningTargetType.ActiveDirectoryDomain ? id : 0));
            resourceGroupFilter = new AzureFilter();
            foreach (DataRow filter in DB.ExecuteDataset("SELECT AI_Filter FROM Rest.AzureScanningFilter WHERE AI_AST_ID = @id AND AI_Type = 1",
                DB.NewDBParameter("@id", type == (int)ScanningTargetType.Azure ? id : 0)).Rows)
            {
                resourceGroupFilter.Filters.Add(filter[0].ToString());
            }
            assetExclusionReason = DB.ExecuteDataset("SELECT AssetExclusionReasonId, Reason FROM tsysAssetExclusionReasons ORDER BY Reason");
            currentScanServer = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0)
                .FirstOrDefault(s => string.Equals(s.ServerName, server, StringComparison.OrdinalIgnoreCase));

            serverHasO365Target = Controllers.Office365.Office365ScanningTargetController.GetAllScanningTargets(server).Count > 0;
            serverHasIntuneTarget = new Controllers.Intune.IntuneConfigController().GetAllScanningTargets(server).Count > 0;
            awsRegions = AwsConfigController.GetAllRegions(server, type == (int)ScanningTargetType.AwsRegion ? id : -1);
            serverHasAllAwsRegions = awsRegions.Count == 0;

            if (type == (int)ScanningTargetType.IpRange)
            {
                currentInformation = IpRange(id, server, request["UniqueInfo"]);
            }
            else if (type > 0 && !add)
            {
                currentInformation = ScanningTargetStore.Find(targetType, server, request["UniqueInfo"]);
                if (type == (int)ScanningTargetType.ActiveDirectoryDomain)
                {
                    currentDomainController = currentInformation;
                }
            }
        }

        /// <summary>
        /// An IP range by its id, or by its addresses on the scanning server as the list's links
        /// name it ("start-end").
        /// </summary>
        private static DataRow IpRange(int id, string server, string range)
        {
            return FirstRow(DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID = @id OR (Servername = @server AND Ipstart + '-' + Ipend = @range)",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@server", server), DB.NewDBParameter("@range", (object)range ?? DBNull.Value)));
        }

        /// <summary>
        /// Stores the add dialog's target for the scanning server, or the edit dialog's changes to the target with
        /// this id (an IP range: range). An IP range's fields are named txtIpStart, txtIpend, txtPingTimeout and
        /// enabledcheck in the add dialog, IpStart, Ipend, PingTimeout and enabled in the edit dialog.
        /// </summary>
        private static JsReturnObject SaveScanningTarget(NameValueCollection form, string server, ScanningTargetType type, bool add, int id, DataRow range)
        {
            var reply = new JsReturnObject();
            try
            {
                if (type != ScanningTargetType.IpRange)
                {
                    if (!Enum.IsDefined(typeof(ScanningTargetType), type) || !add && id == 0)
                    {
                        throw new ArgumentException("This scanning target was not found.");
                    }
                    ScanningTargetStore.Save(type, form, server, add ? 0 : id);
                    return reply;
                }
                string field = range == null ? "txt" : "";
                string[] days = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
                SaveIpRange(range == null ? 0 : (int)range["IprangeID"], server, form[field + "IpStart"].Trim(), form[field + "Ipend"].Trim(), form["Description"],
                    form[range == null ? "enabledcheck" : "enabled"] == "on", false, int.Parse(form[field + "PingTimeout"]), form["chPing"] == "on",
                    form["savePingedId"] == "on", form["chWindows"] == "on", form["chNewWindowsOnly"] == "on", form["chNoSSH"] == "on",
                    int.Parse(form["SSHPort"]), int.Parse(form["SIPPort"]), days.Select(d => form["ch" + d] == "on").ToArray(),
                    days.Select(d => TimeSpan.Parse(form["txt" + d] ?? "00:00")).ToArray(), form["chRecurring"] == "on", form["minhourip"] == "Minutes",
                    int.Parse(form["txtRecurr"] ?? "0"));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET IpScanRanges = GETDATE()");
            }
            catch (Exception ex)
            {
                reply.Error = true;
                reply.Emsg = HttpUtility.HtmlEncode(ex.Message);
            }
            return reply;
        }

        /// <summary>
        /// Stores an IP range of a scanning server in tblScanningTargets, where the scanning
        /// service reads it (the view tsysIPScanRanges): a new one (id 0; the server and scanNow
        /// are taken only then), or the changes to range id. Returns the range's id. Its schedule:
        /// the days from Monday on (Day1 to Day7) with their times of day, or recurring every
        /// waitTime minutes (minutes) or hours.
        /// </summary>
        public static int SaveIpRange(int id, string server, string start, string end, string description, bool enabled, bool scanNow, int pingTimeout,
            bool dontPing, bool savePingedIp, bool ignoreWindows, bool ignoreKnownWindows, bool noSsh, int sshPort, int sipPort,
            bool[] days, TimeSpan[] times, bool recurring, bool minutes, int waitTime)
        {
            var parameters = new List<SqlParameter>
            {
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end),
                DB.NewDBParameter("@pingTimeout", pingTimeout), DB.NewDBParameter("@ignoreWindows", ignoreWindows), DB.NewDBParameter("@dontPing", dontPing),
                DB.NewDBParameter("@noSsh", noSsh), DB.NewDBParameter("@sshPort", sshPort), DB.NewDBParameter("@savePingedIp", savePingedIp),
                DB.NewDBParameter("@ignoreKnownWindows", ignoreKnownWindows), DB.NewDBParameter("@sipPort", sipPort),
                DB.NewDBParameter("@recurring", recurring), DB.NewDBParameter("@minutes", minutes), DB.NewDBParameter("@waitTime", waitTime),
                DB.NewDBParameter("@server", server), DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@scanNow", scanNow),
                DB.NewDBParameter("@description", (object)description ?? DBNull.Value)
            };
            for (int day = 0; day < 7; day++)
            {
                parameters.Add(DB.NewDBParameter("@day" + (day + 1), days[day]));
                parameters.Add(DB.NewDBParameter("@time" + (day + 1), new DateTime(1900, 1, 1).Add(times[day])));
            }
            if (id != 0)
            {
                DB.ExecuteNonQuery(@"UPDATE tblScanningTargets SET IPStart = @start, IPEnd = @end, PingTimeout = @pingTimeout, IPiWindows = @ignoreWindows,
    DontPingTarget = @dontPing, NoSsh = @noSsh, SSHPort = @sshPort, SavePingedIP = @savePingedIp, IPIgnoreKnownWindows = @ignoreKnownWindows, SipPort = @sipPort,
    Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7, Time1 = @time1, Time2 = @time2, Time3 = @time3,
    Time4 = @time4, Time5 = @time5, Time6 = @time6, Time7 = @time7, Recurring = @recurring, Minutes = @minutes, WaitTime = @waitTime, Enabled = @enabled,
    Description = @description
WHERE IPTargetId = @id", parameters.ToArray());
                return id;
            }
            return (int)DB.ExecuteScalar(@"INSERT INTO tblScanningTargets (IPStart, IPEnd, PingTimeout, IPiWindows, DontPingTarget, NoSsh, SSHPort, SavePingedIP,
    IPIgnoreKnownWindows, SipPort, Day1, Day2, Day3, Day4, Day5, Day6, Day7, Time1, Time2, Time3, Time4, Time5, Time6, Time7, Recurring, Minutes, WaitTime,
    ServerName, Enabled, ScanNow, Description)
VALUES (@start, @end, @pingTimeout, @ignoreWindows, @dontPing, @noSsh, @sshPort, @savePingedIp, @ignoreKnownWindows, @sipPort,
    @day1, @day2, @day3, @day4, @day5, @day6, @day7, @time1, @time2, @time3, @time4, @time5, @time6, @time7, @recurring, @minutes, @waitTime,
    @server, @enabled, @scanNow, @description);
SELECT CAST(SCOPE_IDENTITY() AS int)", parameters.ToArray());
        }

        /// <summary>
        /// The options of the target a scanning targets list's "Show options" link names (type): an AD domain's OU
        /// and site filters (AsDomainId), an asset group, asset type or report target's DNS option (AssetGroupScanID),
        /// an Azure target's filters (targetId), else an IP range's scanning options (IprangeID, or id).
        /// </summary>
        public static void LoadOptions(object sender, EventArgs e, ref DataTable optionInformations, ref DataTable siteInformation)
        {
            HttpRequest request = HttpContext.Current.Request;
            int id;
            siteInformation = new DataTable();
            switch ((request["type"] ?? "").ToLowerInvariant())
            {
                case "activescanning":
                    int.TryParse(request["AsDomainId"], out id);
                    optionInformations = DB.ExecuteDataset("SELECT Ou AS OU FROM AdDomainOu WHERE AdDomainId = @id ORDER BY Ou", DB.NewDBParameter("@id", id));
                    siteInformation = DB.ExecuteDataset("SELECT SiteName AS Sitename FROM AdDomainSite WHERE AdDomainId = @id ORDER BY SiteName", DB.NewDBParameter("@id", id));
                    break;
                case "assetgroup":
                    int.TryParse(request["AssetGroupScanID"], out id);
                    optionInformations = DB.ExecuteDataset("SELECT T_SCANNINGTARGET_DNS AS DNS FROM T_SCANNINGTARGET WHERE T_SCANNINGTARGET_ID = @id", DB.NewDBParameter("@id", id));
                    break;
                case "azure":
                    int.TryParse(request["targetId"], out id);
                    optionInformations = DB.ExecuteDataset("SELECT AI_Type AS FilterType, AI_Filter AS Filter FROM Rest.AzureScanningFilter WHERE AI_AST_ID = @id ORDER BY AI_Type, AI_Filter",
                        DB.NewDBParameter("@id", id));
                    break;
                default:
                    int.TryParse(request["IprangeID"] ?? request["id"], out id);
                    optionInformations = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID = @id", DB.NewDBParameter("@id", id));
                    break;
            }
        }

        private static DataRow FirstRow(DataTable table)
        {
            return table.Rows.Count == 0 ? null : table.Rows[0];
        }
    }
}
