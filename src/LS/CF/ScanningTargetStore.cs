using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;

namespace LS.CF
{
    /// <summary>
    /// The scanning targets of the scanning targets dialogs, each type in the table the cloud sync keeps it in, where
    /// the scanning service reads it (under the names its caches read, through the views of the service's schema):
    /// Active Directory domains in passive.adDomains (their OU and site filters in AdDomainOu and AdDomainSite),
    /// workgroups through tsysASWorkgroups, IP ranges in tblScanningTargets, asset groups, asset types and reports in
    /// T_SCANNINGTARGET (Type 1, 2, 3), Windows computers and AD computer paths in AssetsComputer/WindowsComputer
    /// (scantype 1, 2), AD user paths in Scanning.AdUserPathScanningTarget, event log computers and AD paths in
    /// BaseEventLogScanningTarget (Scantype 1, 2) and the cloud targets in the tables of ScanningTargetRepository,
    /// with their schedules in ScanSchedules. A saved target moves the marks of tsysupdate the service reloads it by.
    /// </summary>
    public static class ScanningTargetStore
    {
        private static readonly string[] Days = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

        /// <summary>
        /// Stores the dialog's posted target of the scanning server: a new one (id 0, the add dialog's fields) or
        /// the changes to the target with this id (the edit dialog's fields).
        /// </summary>
        public static void Save(ScanningTargetType type, NameValueCollection form, string server, int id)
        {
            bool add = id == 0;
            string netbios = (form[add ? "DomNetbios" : "Netbiosdomain"] ?? "").Trim();
            var values = new List<object>
            {
                "@id", id, "@server", server, "@netbios", netbios, "@description", form["Description"],
                "@enabled", form[add ? "enabledcheck" : "enabled"] == "on"
            };
            values.AddRange(Schedule(form));
            switch (type)
            {
                case ScanningTargetType.ActiveDirectoryDomain:
                    SaveDomain(form, id, values);
                    break;
                case ScanningTargetType.Workgroup:
                    values.AddRange(new object[] { "@workgroup", (form[add ? "WorkgroupTxt" : "workgroup"] ?? "").Trim() });
                    Save(id, values, "INSERT INTO tsysASWorkgroups (workgroup, server, enabled, scanNow, description) VALUES (@workgroup, @server, @enabled, 0, @description)",
                        "UPDATE tsysASWorkgroups SET workgroup = @workgroup, enabled = @enabled, description = @description WHERE ASWorkgroupID = @id");
                    break;
                case ScanningTargetType.AssetGroup:
                case ScanningTargetType.AssetType:
                case ScanningTargetType.Report:
                    values.AddRange(new object[]
                    {
                        "@type", (int)type - 3, "@dns", form["DNSCheck"] == "on" || form["chDNSg"] == "on",
                        "@group", type == ScanningTargetType.AssetGroup ? (object)int.Parse(form["assetGroupSelect"]) : null,
                        "@assetType", type == ScanningTargetType.AssetType ? (object)int.Parse(form["assetType"]) : null,
                        "@report", type == ScanningTargetType.Report ? form["report"] : null
                    });
                    Save(id, values, @"INSERT INTO T_SCANNINGTARGET (T_SCANNINGTARGET_TYPE_ID, AssetGroupId, T_SCANNINGTARGET_TYPEOFASSET, Report, T_SCANNINGTARGET_DNS, "
                        + Each("T_SCANNINGTARGET_ISDAY{0}") + ", " + Each("T_SCANNINGTARGET_TIME{0}") + @", T_SCANNINGTARGET_IS_RECURRING, T_SCANNINGTARGET_RECURRING_MINUTES,
    T_SCANNINGTARGET_RECURRING_WAITTIME, ServerName, T_SCANNINGTARGET_ISENABLED, T_SCANNINGTARGET_SCANOVERRIDE, T_SCANNINGTARGET_DESCRIPTION)
VALUES (@type, @group, @assetType, @report, @dns, " + Each("@day{0}") + ", " + Each("@time{0}") + ", @recurring, @minutes, @waitTime, @server, @enabled, 0, @description)",
                        "UPDATE T_SCANNINGTARGET SET AssetGroupId = @group, T_SCANNINGTARGET_TYPEOFASSET = @assetType, Report = @report, T_SCANNINGTARGET_DNS = @dns, "
                        + Each("T_SCANNINGTARGET_ISDAY{0} = @day{0}, T_SCANNINGTARGET_TIME{0} = @time{0}") + @", T_SCANNINGTARGET_IS_RECURRING = @recurring,
    T_SCANNINGTARGET_RECURRING_MINUTES = @minutes, T_SCANNINGTARGET_RECURRING_WAITTIME = @waitTime, T_SCANNINGTARGET_ISENABLED = @enabled,
    T_SCANNINGTARGET_DESCRIPTION = @description
WHERE T_SCANNINGTARGET_ID = @id");
                    break;
                case ScanningTargetType.WindowsComputer:
                case ScanningTargetType.AdComputerPath:
                    values.AddRange(new object[] { "@scantype", type == ScanningTargetType.WindowsComputer ? 1 : 2, "@target", Target(type, form) });
                    Save(id, values, "INSERT INTO [AssetsComputer/WindowsComputer] (scantype, scantarget, netbiosdomain, " + Each("snday{0}") + ", " + Each("sntime{0}")
                        + ", ServerName, enabled, scannow, Description) VALUES (@scantype, @target, @netbios, " + Each("@day{0}") + ", " + Each("@time{0}")
                        + ", @server, @enabled, 0, @description)",
                        "UPDATE [AssetsComputer/WindowsComputer] SET scantarget = @target, netbiosdomain = @netbios, " + Each("snday{0} = @day{0}, sntime{0} = @time{0}")
                        + ", enabled = @enabled, Description = @description WHERE AssetID = @id");
                    break;
                case ScanningTargetType.AdUserPath:
                    values.AddRange(new object[] { "@target", Target(type, form) });
                    Save(id, values, "INSERT INTO Scanning.AdUserPathScanningTarget (scantarget, netbiosdomain, " + Each("day{0}") + ", " + Each("time{0}")
                        + ", servername, enabled, run, description) VALUES (@target, @netbios, " + Each("@day{0}") + ", " + Each("@time{0}") + ", @server, @enabled, 0, @description)",
                        "UPDATE Scanning.AdUserPathScanningTarget SET scantarget = @target, netbiosdomain = @netbios, " + Each("day{0} = @day{0}, time{0} = @time{0}")
                        + ", enabled = @enabled, description = @description WHERE id = @id");
                    break;
                case ScanningTargetType.EventlogComputer:
                case ScanningTargetType.EventlogAdPath:
                    values.AddRange(new object[]
                    {
                        "@scantype", type == ScanningTargetType.EventlogComputer ? 1 : 2, "@target", Target(type, form),
                        "@every", form["minhourip"] == "Minutes" ? "M" : "H"
                    });
                    Save(id, values, "INSERT INTO BaseEventLogScanningTarget (Scantype, Scantarget, Netbiosdomain, " + Each("ScanSchedule_Day{0}")
                        + ", Every, Schedule, ServerName, Enabled, ScanNow, Description) VALUES (@scantype, @target, @netbios, 0, 0, 0, 0, 0, 0, 0, @every, @waitTime, @server, @enabled, 0, @description)",
                        "UPDATE BaseEventLogScanningTarget SET Scantarget = @target, Netbiosdomain = @netbios, Every = @every, Schedule = @waitTime, Enabled = @enabled, Description = @description WHERE ID = @id");
                    break;
                default:
                    SaveCloudTarget(type, form, id, values);
                    break;
            }
            Changed(type);
        }

        /// <summary>
        /// The list's Enabled box: enables or disables the target with this id.
        /// </summary>
        public static void SetEnabled(ScanningTargetType type, int id, bool enabled)
        {
            string[] row = TargetRow(type);
            Run("UPDATE " + row[0] + " SET " + row[2] + " = @enabled WHERE " + row[1] + " = @id", "@enabled", enabled, "@id", id);
            Changed(type);
        }

        /// <summary>
        /// The list's "Scan now": the target with this id is scanned at the service's next pass (as the cloud sync's scan
        /// now sets it).
        /// </summary>
        public static void ScanNow(ScanningTargetType type, int id)
        {
            string[] row = TargetRow(type);
            Run("UPDATE " + row[0] + " SET " + row[3] + " = 1 WHERE " + row[1] + " = @id", "@id", id);
            Changed(type);
        }

        /// <summary>
        /// The list's delete link: removes the target with this id, with its filters, credential mappings and schedule
        /// (as the cloud sync's deletes remove them).
        /// </summary>
        public static void Delete(ScanningTargetType type, int id)
        {
            string[] row = TargetRow(type);
            object schedule = null;
            if (type == ScanningTargetType.ActiveDirectoryDomain)
            {
                Run("DELETE FROM AdDomainOu WHERE AdDomainId = @id; DELETE FROM AdDomainSite WHERE AdDomainId = @id", "@id", id);
            }
            else if (type == ScanningTargetType.IpRange)
            {
                Run("DELETE FROM IpRangeScanningTargetCredential WHERE ScanningTargetId = @id", "@id", id);
            }
            else if (type >= ScanningTargetType.AwsRegion)
            {
                schedule = Repository(type).GetScheduleId(id);
                Repository(type).UnmapCredentials(id);
                if (type == ScanningTargetType.Azure)
                {
                    Run("DELETE FROM Rest.AzureScanningFilter WHERE AI_AST_ID = @id", "@id", id);
                }
            }
            Run("DELETE FROM " + row[0] + " WHERE " + row[1] + " = @id", "@id", id);
            if (schedule != null)
            {
                Run("DELETE FROM ScanSchedules WHERE ScanScheduleId = @schedule", "@schedule", schedule);
            }
            Changed(type);
        }

        /// <summary>
        /// The table of a target type and its id, enabled and scan now columns.
        /// </summary>
        private static string[] TargetRow(ScanningTargetType type)
        {
            switch (type)
            {
                case ScanningTargetType.ActiveDirectoryDomain:
                    return new[] { "passive.adDomains", "adDomainId", "enabled", "scanNow" };
                case ScanningTargetType.Workgroup:
                    return new[] { "tsysASWorkgroups", "ASWorkgroupID", "enabled", "scanNow" };
                case ScanningTargetType.IpRange:
                    return new[] { "tblScanningTargets", "IPTargetId", "Enabled", "ScanNow" };
                case ScanningTargetType.AssetGroup:
                case ScanningTargetType.AssetType:
                case ScanningTargetType.Report:
                    return new[] { "T_SCANNINGTARGET", "T_SCANNINGTARGET_ID", "T_SCANNINGTARGET_ISENABLED", "T_SCANNINGTARGET_SCANOVERRIDE" };
                case ScanningTargetType.WindowsComputer:
                case ScanningTargetType.AdComputerPath:
                    return new[] { "[AssetsComputer/WindowsComputer]", "AssetID", "enabled", "scannow" };
                case ScanningTargetType.AdUserPath:
                    return new[] { "Scanning.AdUserPathScanningTarget", "id", "enabled", "run" };
                case ScanningTargetType.EventlogComputer:
                case ScanningTargetType.EventlogAdPath:
                    return new[] { "BaseEventLogScanningTarget", "ID", "Enabled", "ScanNow" };
                default:
                    ScanningTargetRepository repository = Repository(type);
                    return new[] { repository.Table, repository.Column("Id"), repository.Column("Enabled"), repository.Column("ScanNow") };
            }
        }

        /// <summary>
        /// Moves the marks the service reloads targets of this type by.
        /// </summary>
        private static void Changed(ScanningTargetType type)
        {
            DB.ExecuteScalarNoErrorHandling("UPDATE tsysupdate SET " + string.Join(", ", Marks(type).Select(m => m + " = GETDATE()")));
        }

        /// <summary>
        /// The columns of tsysupdate whose change has the scanning service reload a target of this type.
        /// </summary>
        private static string[] Marks(ScanningTargetType type)
        {
            switch (type)
            {
                case ScanningTargetType.ActiveDirectoryDomain:
                    return new[] { "AsDomains", "AsOU", "SiteFilter" };
                case ScanningTargetType.Workgroup:
                    return new[] { "AsWorkgroups" };
                case ScanningTargetType.IpRange:
                    return new[] { "IpScanRanges" };
                case ScanningTargetType.AssetGroup:
                case ScanningTargetType.AssetType:
                case ScanningTargetType.Report:
                    return new[] { "AssetGroupScan" };
                case ScanningTargetType.WindowsComputer:
                case ScanningTargetType.AdComputerPath:
                    return new[] { "AdsiSchedule" };
                case ScanningTargetType.AdUserPath:
                    return new[] { "UserSchedule" };
                case ScanningTargetType.EventlogComputer:
                case ScanningTargetType.EventlogAdPath:
                    return new[] { "LogSchedule" };
                case ScanningTargetType.AwsRegion:
                    return new[] { "AwsScanningRegion" };
                case ScanningTargetType.Office365:
                    return new[] { "O365ScanningTarget", "Credentials" };
                case ScanningTargetType.Azure:
                    return new[] { "AzureScanningTarget" };
                case ScanningTargetType.Intune:
                    return new[] { "IntuneScanningTarget", "Credentials" };
                case ScanningTargetType.ChromeOs:
                    return new[] { "ChromeOsScanningTarget", "Credentials" };
                case ScanningTargetType.AirWatch:
                    return new[] { "AirWatchScanningTarget", "Credentials" };
                default:
                    return new[] { "SccmScanningTarget", "Credentials" };
            }
        }

        /// <summary>
        /// An Active Directory domain with its OU and site filters.
        /// </summary>
        private static void SaveDomain(NameValueCollection form, int id, List<object> values)
        {
            values.AddRange(new object[] { "@domain", (form["DomDNS"] ?? "").Trim() });
            id = Save(id, values, "INSERT INTO passive.adDomains (domainname, netbiosName, serverName, enabled, scanNow, description) VALUES (@domain, @netbios, @server, @enabled, 0, @description)",
                "UPDATE passive.adDomains SET domainname = @domain, netbiosName = @netbios, enabled = @enabled, description = @description WHERE adDomainId = @id");
            Run("DELETE FROM AdDomainOu WHERE AdDomainId = @id; DELETE FROM AdDomainSite WHERE AdDomainId = @id", "@id", id);
            foreach (string ou in Values(form, "OUFilter"))
            {
                Run("INSERT INTO AdDomainOu (AdDomainId, Ou) VALUES (@id, @ou)", "@id", id, "@ou", ou);
            }
            foreach (string site in Values(form, "SiteFilter"))
            {
                Run("INSERT INTO AdDomainSite (AdDomainId, SiteName) VALUES (@id, @site)", "@id", id, "@site", site);
            }
        }

        /// <summary>
        /// A cloud target with its schedule: an AWS region (each region checked in the add dialog), an Azure
        /// subscription with its resource group filters (AzureScanningFilter: the subscription, type 0, and the
        /// groups, type 1), an SCCM server, or the target of the credential the add dialog gives (stored as the
        /// credentials dialog stores one and mapped to the target).
        /// </summary>
        private static void SaveCloudTarget(ScanningTargetType type, NameValueCollection form, int id, List<object> values)
        {
            ScanningTargetRepository repository = Repository(type);
            var extra = new Dictionary<string, object>();
            if (type == ScanningTargetType.Azure || type == ScanningTargetType.Sccm)
            {
                extra[repository.Column("Name")] = (form[type == ScanningTargetType.Azure ? "Target" : "SccmServer"] ?? "").Trim();
            }
            string[] regions = (form["awsregions"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string region in type == ScanningTargetType.AwsRegion ? regions : new[] { "" })
            {
                if (type == ScanningTargetType.AwsRegion)
                {
                    extra["RegionId"] = extra["Region_Id"] = int.Parse(region);
                }
                var parameters = new List<object>(values);
                parameters.AddRange(extra.SelectMany((e, i) => new[] { "@extra" + i, e.Value }));
                string sets = string.Concat(extra.Keys.Select((c, i) => ", " + c + " = @extra" + i));
                if (id == 0)
                {
                    parameters.AddRange(new object[] { "@schedule", Insert(ScheduleSql(0), parameters.ToArray()) });
                    int target = Insert("INSERT INTO " + repository.Table + " (" + repository.Column("ScheduleId") + ", " + repository.Column("ServerName") + ", "
                        + repository.Column("Enabled") + ", " + repository.Column("ScanNow") + ", " + repository.Column("Description") + string.Concat(extra.Keys.Select(c => ", " + c))
                        + ") VALUES (@schedule, @server, @enabled, 0, @description" + string.Concat(extra.Keys.Select((c, i) => ", @extra" + i)) + ")", parameters.ToArray());
                    SaveFilters(type, form, target, extra);
                    if (form["credname"] != null)
                    {
                        repository.MapCredential(target, AddCredential(type, form));
                    }
                }
                else
                {
                    parameters.AddRange(new object[] { "@schedule", repository.GetScheduleId(id) });
                    Run(ScheduleSql(1), parameters.ToArray());
                    Run("UPDATE " + repository.Table + " SET " + repository.Column("Enabled") + " = @enabled, " + repository.Column("Description") + " = @description" + sets
                        + " WHERE " + repository.Column("Id") + " = @id", parameters.ToArray());
                    SaveFilters(type, form, id, extra);
                }
            }
        }

        /// <summary>
        /// An Azure target's filters: its subscription and the dialog's resource groups.
        /// </summary>
        private static void SaveFilters(ScanningTargetType type, NameValueCollection form, int id, Dictionary<string, object> extra)
        {
            if (type != ScanningTargetType.Azure)
            {
                return;
            }
            Run("DELETE FROM Rest.AzureScanningFilter WHERE AI_AST_ID = @id", "@id", id);
            Run("INSERT INTO Rest.AzureScanningFilter (AI_AST_ID, AI_Filter, AI_Type) VALUES (@id, @filter, 0)", "@id", id, "@filter", extra.Values.First());
            foreach (string group in Values(form, "ResourceGroupFilter"))
            {
                Run("INSERT INTO Rest.AzureScanningFilter (AI_AST_ID, AI_Filter, AI_Type) VALUES (@id, @filter, 1)", "@id", id, "@filter", group);
            }
        }

        /// <summary>
        /// Stores the credential of the add dialog's "Target (credential)" fields: its secrets under the static key
        /// with no KeyHash, as the credentials dialog stores them.
        /// </summary>
        private static int AddCredential(ScanningTargetType type, NameValueCollection form)
        {
            Guid application;
            CredentialType credentialType = type == ScanningTargetType.Office365 ? CredentialType.Office365 : type == ScanningTargetType.Intune ? CredentialType.Intune
                : type == ScanningTargetType.ChromeOs ? CredentialType.ChromeOs : type == ScanningTargetType.AirWatch ? CredentialType.AirWatch : CredentialType.Sccm;
            return Credentialsactions.StoreCredential(credentialType, form["credname"], form["username"], form["password"], null, null, form["apikey"], form["jsonKey"],
                form["apiurl"], null, null, Guid.TryParse(form["applicationId"], out application) ? application : (Guid?)null);
        }

        /// <summary>
        /// The repository of a cloud target type.
        /// </summary>
        public static ScanningTargetRepository Repository(ScanningTargetType type)
        {
            switch (type)
            {
                case ScanningTargetType.AwsRegion:
                    return ScanningTargetRepository.AwsRegions;
                case ScanningTargetType.Office365:
                    return ScanningTargetRepository.Office365;
                case ScanningTargetType.Azure:
                    return ScanningTargetRepository.Azure;
                case ScanningTargetType.Intune:
                    return ScanningTargetRepository.Intune;
                case ScanningTargetType.ChromeOs:
                    return ScanningTargetRepository.ChromeOs;
                case ScanningTargetType.AirWatch:
                    return ScanningTargetRepository.AirWatch;
                default:
                    return ScanningTargetRepository.Sccm;
            }
        }

        /// <summary>
        /// A target as the edit dialog reads it (its fields under the names the dialog reads), identified as the
        /// scanning targets list's edit link identifies it: a domain by "name|||NETBIOS|||id", a workgroup by its
        /// name, the others by their id. No row when there is none.
        /// </summary>
        public static DataRow Find(ScanningTargetType type, string server, string uniqueInfo)
        {
            int id = FindId(type, server, uniqueInfo);
            string sql;
            switch (type)
            {
                case ScanningTargetType.ActiveDirectoryDomain:
                    sql = @"SELECT adDomainId, serverName, domainname AS Domainname, netbiosName AS Netbiosname, description AS Description, scanNow, dateLastScanned,
    enabled AS Enabled, errorText FROM passive.adDomains WHERE adDomainId = @id";
                    break;
                case ScanningTargetType.Workgroup:
                    sql = "SELECT * FROM tsysASWorkgroups WHERE ASWorkgroupID = @id";
                    break;
                case ScanningTargetType.AssetGroup:
                case ScanningTargetType.AssetType:
                case ScanningTargetType.Report:
                    sql = @"SELECT T_SCANNINGTARGET_ID AS AssetGroupScanID, AssetGroupId AS AssetGroupID, T_SCANNINGTARGET_TYPEOFASSET AS AssetType, Report,
    T_SCANNINGTARGET_DNS AS DNS, " + DayColumns("T_SCANNINGTARGET_ISDAY{0}", "T_SCANNINGTARGET_TIME{0}") + @", T_SCANNINGTARGET_IS_RECURRING AS Recurring,
    T_SCANNINGTARGET_RECURRING_MINUTES AS Minutes, T_SCANNINGTARGET_RECURRING_WAITTIME AS WaitTime, T_SCANNINGTARGET_ISENABLED AS Enabled,
    T_SCANNINGTARGET_DESCRIPTION AS Description
FROM T_SCANNINGTARGET WHERE T_SCANNINGTARGET_ID = @id";
                    break;
                case ScanningTargetType.WindowsComputer:
                case ScanningTargetType.AdComputerPath:
                    sql = "SELECT AssetID AS ScheduleID, scantarget AS Scantarget, netbiosdomain AS Netbiosdomain, " + DayColumns("snday{0}", "sntime{0}")
                        + ", enabled AS Enabled, Description FROM [AssetsComputer/WindowsComputer] WHERE AssetID = @id";
                    break;
                case ScanningTargetType.AdUserPath:
                    sql = "SELECT id AS ScheduleID, scantarget AS Scantarget, netbiosdomain AS Netbiosdomain, " + DayColumns("day{0}", "time{0}")
                        + ", enabled AS Enabled, description AS Description FROM Scanning.AdUserPathScanningTarget WHERE id = @id";
                    break;
                case ScanningTargetType.EventlogComputer:
                case ScanningTargetType.EventlogAdPath:
                    sql = @"SELECT ID AS ScheduleID, Scantarget, Netbiosdomain, CAST(Schedule AS int) AS EveryXValue, Every AS EveryX, Enabled, Description
FROM BaseEventLogScanningTarget WHERE ID = @id";
                    break;
                default:
                    return FindCloudTarget(Repository(type), id);
            }
            DataTable target = DB.ExecuteDataset(sql, DB.NewDBParameter("@id", id));
            return target.Rows.Count == 0 ? null : target.Rows[0];
        }

        /// <summary>
        /// A cloud target with its schedule (ScheduleID, Day1 to Day7, Day1Time to Day7Time, Recurring, Minutes,
        /// WaitTime) and the name of its first credential (Credname).
        /// </summary>
        private static DataRow FindCloudTarget(ScanningTargetRepository repository, int id)
        {
            DataTable target = repository.GetTarget(id);
            if (target.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = target.Rows[0];
            DataTable schedule = DB.ExecuteDataset("SELECT ScanScheduleId AS ScheduleID, " + DayColumns("ScheduledDay{0}", "ScheduledDay{0}Time")
                + ", Scheduled AS Recurring, ScheduledTimer AS Minutes, MinimalWaitTime AS WaitTime FROM ScanSchedules WHERE ScanScheduleId = @id",
                DB.NewDBParameter("@id", row["ScheduleId"]));
            DataTable credentials = repository.GetCredentials(id);
            foreach (DataTable from in new[] { schedule, credentials })
            {
                foreach (DataColumn column in from.Columns)
                {
                    if (!target.Columns.Contains(column.ColumnName))
                    {
                        target.Columns.Add(column.ColumnName, column.DataType);
                    }
                    row[column.ColumnName] = from.Rows.Count == 0 ? DBNull.Value : from.Rows[0][column];
                }
            }
            return row;
        }

        /// <summary>
        /// The id of a target as the list's edit link names it (0 when there is none).
        /// </summary>
        public static int FindId(ScanningTargetType type, string server, string uniqueInfo)
        {
            uniqueInfo = uniqueInfo ?? "";
            int id;
            if (type == ScanningTargetType.ActiveDirectoryDomain)
            {
                int.TryParse(uniqueInfo.Substring(uniqueInfo.LastIndexOf("|||", StringComparison.Ordinal) + 1).TrimStart('|'), out id);
            }
            else if (type == ScanningTargetType.Workgroup)
            {
                id = Convert.ToInt32(DB.ExecuteScalar("SELECT ASWorkgroupID FROM tsysASWorkgroups WHERE server = @server AND workgroup = @workgroup",
                    DB.NewDBParameter("@server", server), DB.NewDBParameter("@workgroup", uniqueInfo)));
            }
            else
            {
                int.TryParse(uniqueInfo, out id);
            }
            return id;
        }

        /// <summary>
        /// Stores a new target (id 0) with insert and returns its id, or changes the target with update.
        /// </summary>
        private static int Save(int id, List<object> values, string insert, string update)
        {
            if (id == 0)
            {
                return Insert(insert, values.ToArray());
            }
            Run(update, values.ToArray());
            return id;
        }

        /// <summary>
        /// The schedule's statement: a new row of ScanSchedules (0) or the change of row @schedule.
        /// </summary>
        private static string ScheduleSql(int change)
        {
            return change == 0
                ? "INSERT INTO ScanSchedules (" + Each("ScheduledDay{0}") + ", " + Each("ScheduledDay{0}Time") + ", Scheduled, ScheduledTimer, MinimalWaitTime) VALUES ("
                    + Each("@day{0}") + ", " + Each("@time{0}") + ", @recurring, @minutes, @waitTime)"
                : "UPDATE ScanSchedules SET " + Each("ScheduledDay{0} = @day{0}, ScheduledDay{0}Time = @time{0}")
                    + ", Scheduled = @recurring, ScheduledTimer = @minutes, MinimalWaitTime = @waitTime WHERE ScanScheduleId = @schedule";
        }

        /// <summary>
        /// The dialog's schedule: the days from Monday on (@day1 to @day7) with their times of day (@time1 to @time7),
        /// or recurring (@recurring) every @waitTime minutes (@minutes) or hours.
        /// </summary>
        private static object[] Schedule(NameValueCollection form)
        {
            var values = new List<object>();
            for (int day = 0; day < 7; day++)
            {
                string time = form["txt" + Days[day]];
                values.AddRange(new object[]
                {
                    "@day" + (day + 1), form["ch" + Days[day]] == "on",
                    "@time" + (day + 1), new DateTime(1900, 1, 1).Add(string.IsNullOrEmpty(time) ? TimeSpan.Zero : TimeSpan.Parse(time))
                });
            }
            int waitTime;
            int.TryParse(form["txtRecurr"], out waitTime);
            values.AddRange(new object[] { "@recurring", form["chRecurring"] == "on", "@minutes", form["minhourip"] == "Minutes", "@waitTime", waitTime });
            return values.ToArray();
        }

        /// <summary>
        /// The computer (Target) or the ADSI path (Adsi) a directory target names.
        /// </summary>
        private static string Target(ScanningTargetType type, NameValueCollection form)
        {
            bool computer = type == ScanningTargetType.WindowsComputer || type == ScanningTargetType.EventlogComputer;
            return (form[computer ? "Target" : "Adsi"] ?? "").Trim();
        }

        private static IEnumerable<string> Values(NameValueCollection form, string name)
        {
            return (form.GetValues(name) ?? new string[0]).Select(v => v.Trim()).Where(v => v != "");
        }

        /// <summary>
        /// The columns of a day's flag and time (formats of the day's number {0}) read as Day1 to Day7 and Day1Time to
        /// Day7Time.
        /// </summary>
        private static string DayColumns(string day, string time)
        {
            return Each(day + " AS Day{0}, " + time + " AS Day{0}Time");
        }

        /// <summary>
        /// The format for the days 1 to 7, joined by commas.
        /// </summary>
        private static string Each(string format)
        {
            return string.Join(", ", Enumerable.Range(1, 7).Select(day => format.Replace("{0}", day.ToString())));
        }

        private static int Insert(string sql, params object[] values)
        {
            return Convert.ToInt32(Run(sql + "; SELECT CAST(SCOPE_IDENTITY() AS int)", values));
        }

        /// <summary>
        /// Runs the statement with the parameters given as name, value pairs; its errors are the caller's.
        /// </summary>
        private static object Run(string sql, params object[] values)
        {
            var parameters = new List<System.Data.SqlClient.SqlParameter>();
            for (int i = 0; i < values.Length; i += 2)
            {
                parameters.Add(DB.NewDBParameter((string)values[i], values[i + 1]));
            }
            return DB.ExecuteScalarNoErrorHandling(sql, parameters.ToArray());
        }
    }
}
