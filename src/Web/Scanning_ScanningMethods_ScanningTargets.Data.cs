using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS;
using LS.DAL;
using LS.Enums;
using LS.Extensions;

/// <summary>
/// The data half of the scanning targets list (its rendering is in
/// Scanning_ScanningMethods_ScanningTargets.cs): the targets of a scanning server (request
/// "server"), filtered (enabled, type, target, description; "selected" is the filter box that
/// had focus) and paged (page, 100 a page). The list holds the targets of every type where
/// ScanningTargetStore stores them: the IP ranges (tsysIPScanRanges), the Active Directory domains
/// (passive.adDomains), the workgroups (tsysASWorkgroups), the asset group, asset type and report
/// targets (T_SCANNINGTARGET), the computer, user and event log targets and the cloud scanning targets.
/// </summary>
public partial class Scanning_ScanningMethods_ScanningTargets
{
    private static readonly string[] Columns =
    {
        "Targettype", "Scantype", "stnm", "Domainname", "Netbiosname", "Workgroup", "AsDomainId", "IprangeID", "Ipstart", "Ipend", "TargetId",
        "AssetGroup", "AssetGroupID", "AssetGroupScanID", "AssetType", "AssetTypename", "Report", "ReportTitle", "ScanTarget", "Scantarget",
        "ScheduleID", "ScheduleId", "Icon", "Description", "Enabled", "ScanNow", "ErrorText", "color", "scantime", "Name"
    };

    /// <summary>
    /// Target types whose scanning the licence must allow.
    /// </summary>
    protected static readonly ScanningTargetType[] FeatureGatedTargets =
    {
        ScanningTargetType.AwsRegion, ScanningTargetType.Office365, ScanningTargetType.Azure, ScanningTargetType.Intune,
        ScanningTargetType.ChromeOs, ScanningTargetType.AirWatch, ScanningTargetType.Sccm
    };

    protected DataTable Targets;
    protected string Scanserver;
    protected int amount;
    protected int page;
    protected int enabled = -1;
    protected int type;
    protected string target = "";
    protected string description = "";
    protected string selected = "";
    protected License LsLicense;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Administrator);
        LsLicense = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
        Scanserver = Request["server"] ?? "";
        int.TryParse(Request["page"], out page);
        if (!int.TryParse(Request["enabled"], out enabled))
        {
            enabled = -1;
        }
        int.TryParse(Request["type"], out type);
        target = Request["target"] ?? "";
        description = Request["description"] ?? "";
        selected = Request["selected"] ?? "";

        DataTable all = NewTable();
        AddIpRanges(all);
        AddDomains(all);
        AddWorkgroups(all);
        AddAssetGroupScans(all);
        AddDirectoryTargets(all);
        AddCloud(all, ScanningTargetType.AwsRegion, ScanningTargetRepository.AwsRegions);
        AddCloud(all, ScanningTargetType.Office365, ScanningTargetRepository.Office365);
        AddCloud(all, ScanningTargetType.Azure, ScanningTargetRepository.Azure);
        AddCloud(all, ScanningTargetType.Intune, ScanningTargetRepository.Intune);
        AddCloud(all, ScanningTargetType.ChromeOs, ScanningTargetRepository.ChromeOs);
        AddCloud(all, ScanningTargetType.AirWatch, ScanningTargetRepository.AirWatch);
        AddCloud(all, ScanningTargetType.Sccm, ScanningTargetRepository.Sccm);

        var view = new DataView(all) { Sort = "Targettype, Name" };
        Targets = all.Clone();
        int index = 0;
        foreach (DataRowView row in view)
        {
            if (!Matches(row.Row))
            {
                continue;
            }
            if (index >= page * PageSize && index < (page + 1) * PageSize)
            {
                Targets.ImportRow(row.Row);
            }
            index++;
        }
        amount = index;
    }

    private bool Matches(DataRow row)
    {
        return (enabled < 0 || ConvertBoolean(row["Enabled"].ToString()) == (enabled == 1))
            && (type <= 0 || (int)row["Targettype"] == type)
            && row["Name"].ToString().IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0
            && row["Description"].ToString().IndexOf(description, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    private static DataTable NewTable()
    {
        var table = new DataTable();
        foreach (string column in Columns)
        {
            table.Columns.Add(column, column == "Targettype" ? typeof(int) : typeof(string));
        }
        table.Columns.Add("Dynamic", typeof(bool));
        table.Columns.Add("LastScanned", typeof(DateTime));
        return table;
    }

    private DataRow NewRow(DataTable table, ScanningTargetType targetType, string name)
    {
        DataRow row = table.NewRow();
        foreach (string column in Columns.Where(c => c != "Targettype"))
        {
            row[column] = "";
        }
        row["Targettype"] = (int)targetType;
        row["Scantype"] = ((int)targetType).ToString();
        // The "Scan type" column (stnm): the list's Enabled box and delete link post it to name the target's type.
        row["stnm"] = targetType.GetDescription();
        row["Name"] = name ?? "";
        row["Icon"] = targetType.GetIcon();
        row["Dynamic"] = false;
        row["color"] = "#000000";
        row["Enabled"] = "True";
        row["ScanNow"] = "False";
        table.Rows.Add(row);
        return row;
    }

    private void AddIpRanges(DataTable table)
    {
        foreach (DataRow range in DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE Servername = @server", DB.NewDBParameter("@server", Scanserver)).Rows)
        {
            DataRow row = NewRow(table, ScanningTargetType.IpRange, range["Ipstart"] + " - " + range["Ipend"]);
            Copy(range, row, "IprangeID", "Ipstart", "Ipend", "Description", "Enabled", "ScanNow", "ErrorText", "ScheduleID", "LastScanned");
        }
    }

    private void AddDomains(DataTable table)
    {
        foreach (DataRow domain in DB.ExecuteDataset(@"SELECT adDomainId AS AsDomainId, domainname AS Domainname, netbiosName AS Netbiosname, description AS Description,
    scanNow AS ScanNow, dateLastScanned AS LastScanned, enabled AS Enabled, errorText AS ErrorText FROM passive.adDomains WHERE serverName = @server",
            DB.NewDBParameter("@server", Scanserver)).Rows)
        {
            DataRow row = NewRow(table, ScanningTargetType.ActiveDirectoryDomain, domain["Domainname"].ToString());
            Copy(domain, row, "AsDomainId", "Domainname", "Netbiosname", "Description", "ScanNow", "LastScanned", "Enabled", "ErrorText");
        }
    }

    private void AddWorkgroups(DataTable table)
    {
        foreach (DataRow workgroup in DB.ExecuteDataset(@"SELECT workgroup AS Workgroup, description AS Description, enabled AS Enabled, scanNow AS ScanNow,
    errorText AS ErrorText, dateLastScanned AS LastScanned FROM tsysASWorkgroups WHERE server = @server", DB.NewDBParameter("@server", Scanserver)).Rows)
        {
            DataRow row = NewRow(table, ScanningTargetType.Workgroup, workgroup["Workgroup"].ToString());
            Copy(workgroup, row, "Workgroup", "Description", "Enabled", "ScanNow", "ErrorText", "LastScanned");
        }
    }

    /// <summary>
    /// The asset group, asset type and report targets (T_SCANNINGTARGET Type 1, 2 and 3) with the
    /// group, type or report they scan.
    /// </summary>
    private void AddAssetGroupScans(DataTable table)
    {
        foreach (DataRow scan in DB.ExecuteDataset(@"SELECT t.T_SCANNINGTARGET_ID AS AssetGroupScanID, t.T_SCANNINGTARGET_TYPE_ID AS Type, t.AssetGroupId AS AssetGroupID,
    g.AssetGroup, g.Dynamic, t.T_SCANNINGTARGET_TYPEOFASSET AS AssetType, a.AssetTypename, a.AssetTypeIcon16 AS Icon, CAST(t.Report AS nvarchar(max)) AS Report,
    r.Reporttitle AS ReportTitle, t.T_SCANNINGTARGET_DESCRIPTION AS Description, t.T_SCANNINGTARGET_ISENABLED AS Enabled, t.T_SCANNINGTARGET_SCANOVERRIDE AS ScanNow,
    t.ErrorText, t.T_SCANNINGTARGET_LASTRAN AS LastScanned
FROM T_SCANNINGTARGET t LEFT OUTER JOIN tblAssetGroups g ON g.AssetGroupID = t.AssetGroupId LEFT OUTER JOIN tsysAssetTypes a ON a.AssetType = t.T_SCANNINGTARGET_TYPEOFASSET
    LEFT OUTER JOIN tsysreports r ON r.Reportquery = CAST(t.Report AS nvarchar(max))
WHERE t.ServerName = @server", DB.NewDBParameter("@server", Scanserver)).Rows)
        {
            var targetType = (ScanningTargetType)(Convert.ToInt32(scan["Type"]) + 3);
            DataRow row = NewRow(table, targetType, (targetType == ScanningTargetType.AssetGroup ? scan["AssetGroup"]
                : targetType == ScanningTargetType.AssetType ? scan["AssetTypename"] : scan["ReportTitle"]).ToString());
            Copy(scan, row, "AssetGroupScanID", "AssetGroupID", "AssetGroup", "Dynamic", "AssetType", "AssetTypename", "Icon", "Report", "ReportTitle", "Description",
                "Enabled", "ScanNow", "ErrorText", "LastScanned");
        }
    }

    /// <summary>
    /// The Windows computers and AD computer paths (scantype 1, 2), the AD user paths and the event
    /// log computers and AD paths (Scantype 1, 2) with the domain they are in.
    /// </summary>
    private void AddDirectoryTargets(DataTable table)
    {
        const string columns = "Scantarget, Netbiosname, ScheduleID, Description, Enabled, ScanNow, ErrorText, LastScanned";
        var sources = new[]
        {
            new { Sql = @"SELECT scantype AS Kind, scantarget AS Scantarget, netbiosdomain AS Netbiosname, AssetID AS ScheduleID, Description, enabled AS Enabled,
    scannow AS ScanNow, errorText AS ErrorText, lastscanned AS LastScanned FROM [AssetsComputer/WindowsComputer] WHERE ServerName = @server", Type = ScanningTargetType.WindowsComputer },
            new { Sql = @"SELECT 1 AS Kind, scantarget AS Scantarget, netbiosdomain AS Netbiosname, id AS ScheduleID, description AS Description, enabled AS Enabled,
    run AS ScanNow, errortext AS ErrorText, lastscanned AS LastScanned FROM Scanning.AdUserPathScanningTarget WHERE servername = @server", Type = ScanningTargetType.AdUserPath },
            new { Sql = @"SELECT CAST(Scantype AS int) AS Kind, Scantarget, Netbiosdomain AS Netbiosname, ID AS ScheduleID, Description, Enabled, ScanNow, Errortext AS ErrorText,
    Lastscanned AS LastScanned FROM BaseEventLogScanningTarget WHERE ServerName = @server", Type = ScanningTargetType.EventlogComputer }
        };
        foreach (var source in sources)
        {
            foreach (DataRow target in DB.ExecuteDataset(source.Sql, DB.NewDBParameter("@server", Scanserver)).Rows)
            {
                // The second kind of a source (scantype 2) is the type after it: AD computer path, event log AD path.
                DataRow row = NewRow(table, source.Type + (Convert.ToInt32(target["Kind"]) == 2 ? 1 : 0), target["Scantarget"].ToString());
                Copy(target, row, columns.Split(new[] { ", " }, StringSplitOptions.None));
                row["Scantype"] = Convert.ToInt32(target["Kind"]).ToString();
            }
        }
    }

    /// <summary>
    /// The cloud targets; the target column shows the AWS region, the Azure subscription, the SCCM
    /// server or the name of the credential the target scans with. A cloud target's links name it
    /// by its id (ScheduleID, ScheduleId and TargetId).
    /// </summary>
    private void AddCloud(DataTable table, ScanningTargetType targetType, ScanningTargetRepository repository)
    {
        DataTable credentials = repository.GetCredentials();
        foreach (DataRow cloud in repository.GetTargets(Scanserver).Rows)
        {
            DataRow credential = credentials.Select("TargetId = " + cloud["Id"]).FirstOrDefault();
            string name = cloud.Table.Columns.Contains("Name") && cloud["Name"] != DBNull.Value ? cloud["Name"].ToString()
                : credential != null ? credential["Credname"].ToString() : cloud["Description"].ToString();
            DataRow row = NewRow(table, targetType, name);
            row["TargetId"] = row["ScheduleID"] = row["ScheduleId"] = cloud["Id"].ToString();
            row["ScanTarget"] = row["Scantarget"] = name;
            Copy(cloud, row, "Description", "Enabled", "ScanNow", "ErrorText", "LastScanned");
        }
    }

    private static void Copy(DataRow from, DataRow to, params string[] columns)
    {
        foreach (string column in columns)
        {
            if (from.Table.Columns.Contains(column) && from[column] != DBNull.Value)
            {
                to[column] = to.Table.Columns[column].DataType == typeof(string) ? Convert.ToString(from[column]) : from[column];
            }
        }
        if (to["ErrorText"].ToString() != "")
        {
            to["color"] = "#FF0000";
        }
    }

    private static bool ConvertBoolean(string value)
    {
        return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
    }

    private static string ConvertChecked(string value)
    {
        return ConvertBoolean(value) ? "checked=\"checked\"" : "";
    }

    private static string ConvertDisabled(string value)
    {
        return ConvertBoolean(value) ? "" : "class=\"disabled\"";
    }
}
