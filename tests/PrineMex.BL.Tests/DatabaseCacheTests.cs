using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Encryption;
using PrineMex.Implementation.Tests;
using Xunit;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// Configuration caches of the scanning service loading from the service's schema in the SQL Server stand-in.
    /// </summary>
    public sealed class DatabaseCacheTests : IDisposable
    {
        private readonly SqlServerStandIn _database = new SqlServerStandIn().LoadSchema();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void TheMailSettingsCacheHoldsOnlyThisServersSettings()
        {
            Insert("INSERT INTO tsysMailConfig (ServerName, SMTPserver, SMTPport, SMTPUseSSL) VALUES ('scan01', 'smtp.one', 25, 1)");
            Insert("INSERT INTO tsysMailConfig (ServerName, SMTPserver, SMTPport, SMTPUseSSL) VALUES ('scan02', 'smtp.two', 587, 0)");
            var cache = new TsysMailConfigCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            var settings = Assert.Single(cache.GetData());
            Assert.Equal("smtp.one", settings.SmtpServer);
            Assert.Equal(1, settings.SmtpSsl);
            Assert.Equal(AlertProtocol.SMTP, settings.Protocol);
        }

        [Fact]
        public void ADomainsCredentialsAreTheMappedOnesWhateverTheCaseOfItsName()
        {
            Insert("INSERT INTO DomainCredentialsView (DomainName, CredentialId, IsWorkgroup, Priority) VALUES ('CORP', 4, 0, 1)");
            var cache = new TsysDomainCredentialsCache();

            cache.Update(_database.Connection);

            Assert.Equal(new[] { 4 }, cache.GetData("corp").Relations);
        }

        [Fact]
        public void ThisServersCleanupSwitchesFollowTheDaysTheOptionsPageStores()
        {
            Insert("INSERT INTO TsysasServer (server, enabled, serviceRunning, concurrentThreads, ipScanThreads) VALUES ('scan01', 1, 1, 6, 5)");
            Insert("INSERT INTO TsysasServer (server, enabled, serviceRunning, concurrentThreads, ipScanThreads) VALUES ('scan02', 1, 1, 6, 5)");
            Insert("UPDATE AsServers SET NaCompDays = 30, Listenport = 9600 WHERE Servername = 'scan01'");
            var cache = new TsysASServersCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            Assert.Equal(9600, cache.ThisServer.Listenport);
            Assert.True(cache.ThisServer.NACOMP);
            Assert.Equal(30, cache.ThisServer.NACOMPDAYS);
            Assert.False(cache.ThisServer.DELCOMP);
        }

        [Fact]
        public void TheIpRangeCacheHoldsThisServersRangesWithTheirScheduleAsTheScanningTargetsTableKeepsThem()
        {
            Insert(@"INSERT INTO tblScanningTargets (IPStart, IPEnd, PingTimeout, IPiWindows, DontPingTarget, NoSsh, SSHPort, SavePingedIP, IPIgnoreKnownWindows,
    SipPort, Day1, Day2, Day3, Day4, Day5, Day6, Day7, Time1, Time2, Time3, Time4, Time5, Time6, Time7, Recurring, Minutes, WaitTime, ServerName, Enabled, ScanNow, CloudAgentId)
VALUES ('10.0.0.1', '10.0.0.2', 2, 0, 1, 0, 2222, 1, 0, 5070, 0, 1, 0, 0, 0, 0, 0, '1900-01-01', '1900-01-01 03:15', '1900-01-01', '1900-01-01', '1900-01-01',
    '1900-01-01', '1900-01-01', 1, 1, 30, 'scan01', 1, 0, 'cloud-1')");
            Insert(@"INSERT INTO tblScanningTargets (IPStart, IPEnd, PingTimeout, IPiWindows, DontPingTarget, NoSsh, SavePingedIP, IPIgnoreKnownWindows, SipPort,
    Day1, Day2, Day3, Day4, Day5, Day6, Day7, Time1, Time2, Time3, Time4, Time5, Time6, Time7, Recurring, Minutes, WaitTime, ServerName, Enabled, ScanNow)
VALUES ('10.1.0.1', '10.1.0.1', 2, 0, 0, 0, 0, 0, 5060, 0, 0, 0, 0, 0, 0, 0, '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01',
    '1900-01-01', '1900-01-01', 0, 0, 0, 'scan02', 1, 0)");
            var cache = new TsysIPScanRangesCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            var range = Assert.Single(cache.GetData());
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, range.getRange());
            Assert.True(range.Enabled && range.DontPing && range.Recurring);
            Assert.Equal(1800, range.RecurringSeconds);
            Assert.Equal(new TimeSpan(3, 15, 0), range.GetSchedule(DayOfWeek.Tuesday));
            Assert.Null(range.GetSchedule(DayOfWeek.Monday));
            Assert.Equal(2222, range.SshPort);
            Assert.Equal(5070, range.SipPort);
            Assert.Equal("cloud-1", range.CloudId);
            Assert.Same(range, cache.GetData(range.ID));
        }

        [Fact]
        public void TheActiveScanningCacheHoldsThisServersDomainsAsTheDomainTargetsTableKeepsThem()
        {
            Insert("INSERT INTO passive.adDomains (domainname, netbiosName, serverName, enabled, scanNow) VALUES ('corp.example', 'CORP', 'scan01', 1, 1)");
            Insert("INSERT INTO passive.adDomains (domainname, netbiosName, serverName, enabled, scanNow) VALUES ('other.example', 'OTHER', 'scan02', 1, 0)");
            var cache = new TsysAsDomainsCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            var domain = Assert.Single(cache.GetData());
            Assert.Equal("corp.example", domain.ID);
            Assert.Equal("CORP", domain.NetBiosName);
            Assert.True(domain.Enabled && domain.ScanNow);
        }

        [Fact]
        public void TheScheduledComputersCacheHoldsTheEnabledComputerTargetsWithTheirSchedule()
        {
            const string insert = @"INSERT INTO [AssetsComputer/WindowsComputer] (scantype, scantarget, netbiosdomain, snday1, snday2, snday3, snday4, snday5, snday6, snday7,
    sntime1, sntime2, sntime3, sntime4, sntime5, sntime6, sntime7, ServerName, enabled, scannow)
VALUES (1, '{0}', 'CORP', 0, 0, 0, 0, 0, 0, 1, '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01 22:30', 'scan01', {1}, 0)";
            Insert(string.Format(insert, "pc1", 1));
            Insert(string.Format(insert, "pc2", 0));
            var cache = new TsysAdsiScheduleCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            var computer = Assert.Single(cache.GetData());
            Assert.Equal("pc1", computer.ScanTarget);
            Assert.Equal("CORP", computer.NetbiosDomain);
            Assert.Equal(new TimeSpan(22, 30, 0), computer.GetSchedule(DayOfWeek.Sunday));
        }

        [Fact]
        public void TheEventLogCacheHoldsTheEnabledEventLogTargetsWithTheirInterval()
        {
            const string insert = @"INSERT INTO BaseEventLogScanningTarget (Scantype, Scantarget, Netbiosdomain, ScanSchedule_Day1, ScanSchedule_Day2, ScanSchedule_Day3,
    ScanSchedule_Day4, ScanSchedule_Day5, ScanSchedule_Day6, ScanSchedule_Day7, Every, Schedule, ServerName, Enabled, ScanNow)
VALUES (1, '{0}', 'CORP', 0, 0, 0, 0, 0, 0, 0, 'M', 45, 'scan01', {1}, 1)";
            Insert(string.Format(insert, "pc1", 1));
            Insert(string.Format(insert, "pc2", 0));
            var cache = new TsysLogScheduleCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            var target = Assert.Single(cache.GetData());
            Assert.Equal("pc1", target.ScanTarget);
            Assert.Equal(TimeSpan.FromMinutes(45), target.Interval);
            Assert.True(target.ScanNow);
        }

        [Fact]
        public void TheTargetCachesReadTheAssetGroupScansWorkgroupsFiltersAndCredentialsWhereTheyAreWritten()
        {
            Insert(@"INSERT INTO T_SCANNINGTARGET (T_SCANNINGTARGET_TYPE_ID, AssetGroupId, T_SCANNINGTARGET_DNS, T_SCANNINGTARGET_ISDAY1, T_SCANNINGTARGET_ISDAY2,
    T_SCANNINGTARGET_ISDAY3, T_SCANNINGTARGET_ISDAY4, T_SCANNINGTARGET_ISDAY5, T_SCANNINGTARGET_ISDAY6, T_SCANNINGTARGET_ISDAY7, T_SCANNINGTARGET_TIME1,
    T_SCANNINGTARGET_TIME2, T_SCANNINGTARGET_TIME3, T_SCANNINGTARGET_TIME4, T_SCANNINGTARGET_TIME5, T_SCANNINGTARGET_TIME6, T_SCANNINGTARGET_TIME7,
    T_SCANNINGTARGET_IS_RECURRING, T_SCANNINGTARGET_RECURRING_MINUTES, T_SCANNINGTARGET_RECURRING_WAITTIME, ServerName, T_SCANNINGTARGET_ISENABLED,
    T_SCANNINGTARGET_SCANOVERRIDE)
VALUES (1, 7, 1, 0, 0, 1, 0, 0, 0, 0, '1900-01-01', '1900-01-01', '1900-01-01 06:45', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', 1, 1, 15, 'scan01', 1, 1)");
            Insert("INSERT INTO tsysASWorkgroups (workgroup, server, enabled, scanNow) VALUES ('HOME', 'scan01', 1, 1)");
            Insert("INSERT INTO passive.adDomains (domainname, netbiosName, serverName, enabled, scanNow) VALUES ('corp.example', 'CORP', 'scan01', 1, 0)");
            Insert("INSERT INTO AdDomainOu (AdDomainId, Ou) VALUES (1, 'OU=PCs,DC=corp'); INSERT INTO AdDomainSite (AdDomainId, SiteName) VALUES (1, 'Head office')");
            Insert(@"INSERT INTO CredentialXAwsScanningSources (CredID, ComputerRegionID, Priority) VALUES (4, 1, 0);
INSERT INTO AWSScanningRegions (ScheduleID, RegionId, Region_Id, ServerName, Enabled, ScanNow) VALUES (1, 7, 7, 'scan01', 1, 0);
INSERT INTO CustomCredentialXAzure (Credid, ScanningTargetId, Priority) VALUES (5, 1, 0);
INSERT INTO AzureScanningTargets (Name, ScheduleID, ServerName, Enabled, ScanNow) VALUES ('subscription', 2, 'scan01', 1, 0);
INSERT INTO ChromeOsCredential (Credid, ScanningTargetId, Priority) VALUES (6, 1, 0);
INSERT INTO qtpluginLc_d.Yk (ScheduleId, ServerName, Enabled) VALUES (3, 'scan01', 1);
INSERT INTO CustomCredentialXAirWatch (Credid, ScanningTargetId, Priority) VALUES (7, 1, 0);
INSERT INTO EZC3.lscs_ScanningTargetAirWatch (PTR_4340a317, PTR_342afb8c, OPT_5a80d6e8) VALUES (4, 'scan01', 1);
INSERT INTO IntuneCredential (Credid, ScanningTargetId, Priority) VALUES (8, 1, 0);
INSERT INTO IpRangeScanningTargetCredential (CredId, ScanningTargetId, Priority) VALUES (9, 1, 0)");
            var groups = new TsysAssetGroupScanCache(ScanConfig("scan01"));
            var workgroups = new TsysAsWorkgroupsCache(ScanConfig("scan01"));
            var ous = new TsysAsOUCache(ScanConfig("scan01"));
            var sites = new TsysAsSitesCache(ScanConfig("scan01"));

            groups.Update(_database.Connection);
            workgroups.Update(_database.Connection);
            ous.Update(_database.Connection);
            sites.Update(_database.Connection);

            var group = Assert.Single(groups.GetData());
            Assert.True(group.ScanNow && group.Recurring && group.UseDns);
            Assert.Equal(900, group.RecurringSeconds);
            Assert.Equal(new TimeSpan(6, 45, 0), group.GetSchedule(DayOfWeek.Wednesday));
            Assert.True(Assert.Single(workgroups.GetData()).ScanNow);
            Assert.Equal(new[] { "OU=PCs,DC=corp" }, ous.GetData(1).Relations);
            Assert.Equal(new[] { "Head office" }, sites.GetData("corp").Relations);
            var credentials = new PrineMex.Utilities.Caching.RelationsCache<int, int>[]
            {
                new TsysAwsScanningRegionCredentialCache(), new TsysAzureScanningTargetCredentialCache(), new TsysChromeOsScanningTargetCredentialCache(),
                new TsysAirWatchScanningTargetCredentialCache(), new TsysIntuneScanningTargetCredentialCache(), new TsysIPRangeCredentialsCache()
            };
            foreach (var cache in credentials)
            {
                cache.Update(_database.Connection);
            }
            Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, credentials.Select(c => Assert.Single(c.GetData(1).Relations)));
        }

        [Fact]
        public void ARemoteSettingInThePriorityRowOverridesTheSameSettingInTheOptionalRow()
        {
            // The values are stored encrypted, as the cache reads them.
            var encryption = new DataEncryption();
            const string insert = "INSERT INTO RemoteConfiguration (Category, Environment, ConfigurationKey, ConfigurationValue) VALUES (0, 0, '{0}', '{1}')";
            Insert(string.Format(insert, "LecOptionalRemoteSettings", encryption.Encrypt("{\"charts\": {\"priorityKeyName\": false}}")));
            Insert(string.Format(insert, "LecPriorityRemoteSettings", encryption.Encrypt("{\"charts\": {\"priorityKeyName\": true}}")));
            var cache = new RemoteConfigurationCache();

            cache.Update(_database.Connection);

            Assert.Equal("{\"priorityKeyName\":true}", cache.GetLecRemoteConfigSettingsByNames(new List<string> { "charts" })["charts"]);
        }

        [Fact]
        public void ADoNotScanNameStartingWithAStarSkipsTheAssetsWhoseNamesEndInIt()
        {
            Insert("INSERT INTO TsysDonotscan (ServerName, AssetName) VALUES ('scan01', '*-lab')");
            var cache = new TsysDoNotScanCache(ScanConfig("scan01"));

            cache.Update(_database.Connection);

            Assert.True(Assert.Single(cache.GetData()).IsMatch("pc1-lab"));
        }

        [Fact]
        public void AnOrdinaryMacIsNotBlacklistedAndTheStoredPatternsAreConsulted()
        {
            Insert("INSERT INTO tsysMacBlacklist (Regex) VALUES ('^00155D')");
            var cache = new TsysMacBlacklistCache();
            cache.Update(_database.Connection);
            var filter = new MacAddressBlackListFilter(new PrineMex.Utilities.Logging.FileLogger(PrineMex.Utilities.Logging.LogSection.Rules), cache);

            Assert.False(filter.IsMatch("001A2B3C4D5E"));
            Assert.True(filter.IsMatch("00155D012345"));
        }

        private void Insert(string sql)
        {
            DB.Instance.ExecuteNonQuery(_database.Connection, sql);
        }

        /// <summary>A scan configuration that knows only the name of this scanning server.</summary>
        private static IScanConfig ScanConfig(string thisServer)
        {
            return (IScanConfig)new Members(new Dictionary<string, object> { ["get_ThisServer"] = thisServer }).GetTransparentProxy();
        }
    }
}
