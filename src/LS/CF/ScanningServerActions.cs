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
using LS.Extensions;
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
            JsReturnObject listReply = ListAction(request, action, server);
            string dialogReply = listReply == null ? DialogPost(request, action, server) : null;
            if (listReply != null || dialogReply != null)
            {
                HttpContext.Current.Response.Write(dialogReply ?? listReply.GetJson());
                HttpContext.Current.Response.End();
            }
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
            assetExclusionReason = DB.ExecuteDataset("SELECT AssetExclusionReasonId, Reason, Reason AS AssetExclusionReasonText FROM tsysAssetExclusionReasons ORDER BY Reason");
            currentScanServer = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0)
                .FirstOrDefault(s => string.Equals(s.ServerName, server, StringComparison.OrdinalIgnoreCase));

            serverHasO365Target = Controllers.Office365.Office365ScanningTargetController.GetAllScanningTargets(server).Count > 0;
            serverHasIntuneTarget = new Controllers.Intune.IntuneConfigController().GetAllScanningTargets(server).Count > 0;
            awsRegions = AwsConfigController.GetAllRegions(server, type == (int)ScanningTargetType.AwsRegion ? id : -1);
            serverHasAllAwsRegions = awsRegions.Count == 0;

            if (action == "EditPreferredDomainController")
            {
                currentDomainController = FirstRow(DB.ExecuteDataset(@"SELECT server AS Servername, domainControllerDNS AS DomainControllerDns, domainNetbios AS DomainNetbios
FROM tsysDomainControllers WHERE server = @server AND domainControllerDNS = @dns", DB.NewDBParameter("@server", server), DB.NewDBParameter("@dns", request["id"] ?? "")));
            }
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

        /// <summary>
        /// The targets list's actions on one target: "Scan now" (the link names the target by its type and id, a
        /// workgroup by its name), the Enabled box (CHKactaddscanningtarget) and the delete link (actDelScanTarget), which
        /// post the row's cells: ScanServer, UniqueInfo and TargetName (the type's name). Null for other requests.
        /// </summary>
        private static JsReturnObject ListAction(HttpRequest request, string action, string server)
        {
            bool scanNow = action == "scantargetnow";
            if (!scanNow && !(request.HttpMethod == "POST" && (action == "CHKactaddscanningtarget" || action == "actDelScanTarget")))
            {
                return null;
            }
            var reply = new JsReturnObject();
            try
            {
                ScanningTargetType type;
                string uniqueInfo = HttpUtility.HtmlDecode(request["UniqueInfo"] ?? "");
                if (scanNow)
                {
                    type = (ScanningTargetType)int.Parse(request["type"] ?? "0");
                }
                else
                {
                    server = HttpUtility.HtmlDecode(request["ScanServer"] ?? server);
                    string name = HttpUtility.HtmlDecode(request["TargetName"] ?? "");
                    type = Enum.GetValues(typeof(ScanningTargetType)).Cast<ScanningTargetType>().FirstOrDefault(t => t.GetDescription() == name);
                }
                DataRow range = type == ScanningTargetType.IpRange && !scanNow ? IpRange(0, server, uniqueInfo) : null;
                int id = range != null ? (int)range["IprangeID"] : ScanningTargetStore.FindId(type, server, uniqueInfo);
                if (!Enum.IsDefined(typeof(ScanningTargetType), type) || id == 0)
                {
                    throw new ArgumentException("This scanning target was not found.");
                }
                if (scanNow)
                {
                    ScanningTargetStore.ScanNow(type, id);
                }
                else if (action == "actDelScanTarget")
                {
                    ScanningTargetStore.Delete(type, id);
                }
                else
                {
                    ScanningTargetStore.SetEnabled(type, id, request["Enabled"] == "1");
                }
            }
            catch (Exception ex)
            {
                reply.Error = true;
                reply.Emsg = HttpUtility.HtmlEncode(ex.Message);
            }
            return reply;
        }

        /// <summary>
        /// The posts of the scanning server's dialogs: the preferred domain controller (tsysDomainControllers, as the
        /// service's cache reads it), the estimated scan time of an IP range ("time,colour") and the scanning exclusions.
        /// Null for other requests.
        /// </summary>
        private static string DialogPost(HttpRequest request, string action, string server)
        {
            if (request.HttpMethod != "POST")
            {
                return null;
            }
            if (action == "getscantime")
            {
                return ScanTime(request["ipstart"], request["ipend"], request["timeout"], request["servername"] ?? server);
            }
            var reply = new JsReturnObject();
            try
            {
                switch (action)
                {
                    case "AddPreferredDomainController":
                    case "EditPreferredDomainController":
                        SaveDomainController(request.Form["servername"] ?? server, request.Form["id"], (request.Form["dns"] ?? "").Trim(), (request.Form["netbios"] ?? "").Trim());
                        reply.AddedRows.Add(new[] { HttpUtility.HtmlEncode(request.Form["dns"]), HttpUtility.HtmlEncode(request.Form["netbios"]) });
                        break;
                    case "acteditexclusion":
                    case "frmaddexclusion":
                        AddExclusion(request, server);
                        break;
                    case "changeExclusionServers":
                        ChangeExclusionServers(request);
                        break;
                    case "delExclude":
                        DeleteExclusion(request, server);
                        break;
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                reply.Error = true;
                reply.Emsg = HttpUtility.HtmlEncode(ex.Message);
            }
            return reply.GetJson();
        }

        /// <summary>
        /// Stores a preferred domain controller of the scanning server: a new one (id "0") or the changes to the one
        /// whose DNS name is id.
        /// </summary>
        private static void SaveDomainController(string server, string id, string dns, string netbios)
        {
            if (dns == "" || netbios == "")
            {
                throw new ArgumentException("Enter the domain controller's DNS name and the domain's NetBIOS name.");
            }
            var parameters = new[] { "@server", server, "@id", id ?? "0", "@dns", dns, "@netbios", netbios };
            Run(id == null || id == "0"
                ? "INSERT INTO tsysDomainControllers (server, domainControllerDNS, domainNetbios) VALUES (@server, @dns, @netbios)"
                : "UPDATE tsysDomainControllers SET domainControllerDNS = @dns, domainNetbios = @netbios WHERE server = @server AND domainControllerDNS = @id", parameters);
            Run("UPDATE tsysupdate SET DomainControllers = GETDATE()");
        }

        /// <summary>
        /// The estimated time to scan an IP range: each address pinged with the timeout (seconds), by the scanning server's IP
        /// scan threads at once; red (#FF0000) when it takes more than a day.
        /// </summary>
        private static string ScanTime(string start, string end, string timeout, string server)
        {
            System.Net.IPAddress first, last;
            int seconds;
            if (!System.Net.IPAddress.TryParse(start ?? "", out first) || !System.Net.IPAddress.TryParse(end ?? "", out last) || !int.TryParse(timeout, out seconds))
            {
                return ",#000000";
            }
            Func<System.Net.IPAddress, long> number = address => address.GetAddressBytes().Aggregate(0L, (n, b) => n * 256 + b);
            long addresses = Math.Abs(number(last) - number(first)) + 1;
            object threads = DB.ExecuteScalar("SELECT IpScanThreads FROM tsysASServers WHERE Servername = @server", DB.NewDBParameter("@server", server ?? ""));
            TimeSpan time = TimeSpan.FromSeconds(addresses * seconds / Math.Max(1, threads == null || threads == DBNull.Value ? 1 : Convert.ToInt32(threads)));
            return string.Format("{0}:{1:00}:{2:00},{3}", (int)time.TotalHours, time.Minutes, time.Seconds, time.TotalDays > 1 ? "#FF0000" : "#000000");
        }

        /// <summary>
        /// The table of an exclusion type (the dialogs' ExclusionType: 1 Windows computer, 2 workgroup or domain, 3 asset
        /// type, 4 IP address or range, 5 Windows event), the column of what it excludes and the mark of tsysupdate the
        /// service reloads it by.
        /// </summary>
        private static string[] ExclusionTable(int type)
        {
            switch ((ExclusionType)type)
            {
                case ExclusionType.Windows:
                    return new[] { "TsysDonotscan", "AssetName", "AssetNamesExclude" };
                case ExclusionType.DomainOrWorkgroup:
                    return new[] { "tsysDomainExclude", "DomainName", "DomainExclude" };
                case ExclusionType.AssetType:
                    return new[] { "tsysAssetTypesExclude", "AssetTypeId", "AssetTypeExclude" };
                case ExclusionType.IpRange:
                    return new[] { "tsysIPExclude", "IpAddress", "IPExclude" };
                case ExclusionType.WindowsEvent:
                    return new[] { "tsyseventignore", "id", "EventIgnore" };
                default:
                    throw new ArgumentException("Unknown exclusion type.");
            }
        }

        /// <summary>
        /// The add dialogs' exclusion (acteditexclusion, or frmaddexclusion's Windows computer): one row for each scanning
        /// server ticked ("server" + name; "isGlobal" all of them), a Windows event for all servers.
        /// </summary>
        private static void AddExclusion(HttpRequest request, string server)
        {
            NameValueCollection form = request.Form;
            bool computerForm = request["action"] == "frmaddexclusion";
            int type = computerForm ? (int)ExclusionType.Windows : int.Parse(form["ExclusionType"] ?? "0");
            string[] table = ExclusionTable(type);
            if (type == (int)ExclusionType.WindowsEvent)
            {
                int eventCode;
                if (string.IsNullOrWhiteSpace(form["Sourcename"]) || !int.TryParse(form["EventID"], out eventCode))
                {
                    throw new ArgumentException("Select an event or enter its source and event ID.");
                }
                Run("INSERT INTO tsyseventignore (id, sourceName, eventCode) SELECT ISNULL(MAX(id), 0) + 1, @source, @code FROM tsyseventignore",
                    "@source", form["Sourcename"].Trim(), "@code", eventCode);
                Run("UPDATE tsysupdate SET " + table[2] + " = GETDATE()");
                return;
            }
            string value = computerForm ? form["exclude"] : type == 1 ? form["excludewindows"] : type == 2 ? form["domainName"] : type == 4 ? form["IpAddress"] : form["excludedTypes"];
            string[] targets = (value ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).Where(v => v != "").ToArray();
            if (type != (int)ExclusionType.AssetType)
            {
                targets = new[] { (value ?? "").Trim() }.Where(v => v != "").ToArray();
            }
            List<string> servers = ScanServers().Where(s => computerForm ? form["isGlobal"] == "true" || s == (request["Servername"] ?? server) : form["isGlobal"] == "on" || form["server" + s] == "on").ToList();
            if (targets.Length == 0 || servers.Count == 0)
            {
                throw new ArgumentException("Enter what to exclude and select the scanning servers.");
            }
            int reason;
            int.TryParse(form["AssetExclusionReason"], out reason);
            foreach (string target in targets)
            {
                foreach (string scanServer in servers)
                {
                    InsertExclusion(table, target, scanServer, reason, form["comment"]);
                }
            }
            Run("UPDATE tsysupdate SET " + table[2] + " = GETDATE()");
        }

        /// <summary>
        /// The change-servers dialog (type, target as the list names them): the exclusion's rows become one for each server
        /// ticked, with that server's reason and comment.
        /// </summary>
        private static void ChangeExclusionServers(HttpRequest request)
        {
            int type = int.Parse(request.QueryString["type"] ?? "0");
            string[] table = ExclusionTable(type);
            string target = Target(type, request.QueryString["target"]);
            Run("DELETE FROM " + table[0] + " WHERE " + table[1] + " = @target", "@target", target);
            foreach (string server in ScanServers().Where(s => request.Form["server" + s] == "on"))
            {
                int reason;
                int.TryParse(request.Form["AssetExclusionReason" + server], out reason);
                InsertExclusion(table, target, server, reason, request.Form["comment" + server]);
            }
            Run("UPDATE tsysupdate SET " + table[2] + " = GETDATE()");
        }

        /// <summary>
        /// The delete dialog (type, target as the list names them, a Windows event by its "id"): the exclusion on every
        /// server, or only on Servername where there are others and "excludeOption" is not "all".
        /// </summary>
        private static void DeleteExclusion(HttpRequest request, string server)
        {
            int type = int.Parse(request.QueryString["type"] ?? "0");
            string[] table = ExclusionTable(type);
            object target = type == (int)ExclusionType.WindowsEvent ? (object)int.Parse(request.QueryString["id"] ?? "0") : Target(type, request.QueryString["target"]);
            bool all = type == (int)ExclusionType.WindowsEvent || request.Form["excludeOption"] != "";
            Run("DELETE FROM " + table[0] + " WHERE " + table[1] + " = @target" + (all ? "" : " AND ServerName = @server"), "@target", target, "@server", server);
            Run("UPDATE tsysupdate SET " + table[2] + " = GETDATE()");
        }

        /// <summary>
        /// What an exclusion excludes as its table holds it: an asset type by its number (the list names it by its name).
        /// </summary>
        private static string Target(int type, string target)
        {
            if (type != (int)ExclusionType.AssetType)
            {
                return (target ?? "").Trim();
            }
            object assetType = DB.ExecuteScalar("SELECT AssetType FROM tsysAssetTypes WHERE AssetTypename = @name", DB.NewDBParameter("@name", (target ?? "").Trim()));
            return assetType == null ? (target ?? "").Trim() : assetType.ToString();
        }

        private static void InsertExclusion(string[] table, string target, string server, int reason, string comment)
        {
            Run("INSERT INTO " + table[0] + " (" + table[1] + ", ServerName, AssetExclusionReasonId, Comment) VALUES (@target, @server, @reason, @comment)",
                "@target", target, "@server", server, "@reason", reason > 0 ? (object)reason : null, "@comment", string.IsNullOrWhiteSpace(comment) ? null : comment.Trim());
        }

        private static IEnumerable<string> ScanServers()
        {
            return DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername").Rows.Cast<DataRow>().Select(r => r["Servername"].ToString());
        }

        /// <summary>
        /// Runs the statement with the parameters given as name, value pairs; its errors are the caller's.
        /// </summary>
        private static void Run(string sql, params object[] values)
        {
            var parameters = new List<SqlParameter>();
            for (int i = 0; i < values.Length; i += 2)
            {
                parameters.Add(DB.NewDBParameter((string)values[i], values[i + 1] ?? DBNull.Value));
            }
            DB.ExecuteScalarNoErrorHandling(sql, parameters.ToArray());
        }
    }
}
