using System;
using System.Linq;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// Targets of each family of scanning types added in the scanning targets' add dialog (its form posted as the
    /// dialog posts it) show in the scanning server's list of targets, their edit dialog (the list's link) shows them
    /// and stores a change, and the scanning service's caches reload them without an error.
    /// </summary>
    [Collection("web console")]
    public class ScanningTargetsTests
    {
        private const string Schedule = "&chMon=on&txtMon=12%3A00&txtTue=12%3A00&txtWed=12%3A00&txtThu=12%3A00&txtFri=12%3A00&txtSat=12%3A00&txtSun=12%3A00" +
            "&txtRecurr=1&minhourip=Minutes&savePingedId=on&SSHPort=22&SIPPort=5060&chksm=1";

        private static readonly string Server = Environment.MachineName.ToLowerInvariant();
        private static readonly string Actions = "/Scanning/ScanningMethods/ScanningServerActions.aspx?action=";
        private static readonly string List = "/Scanning/ScanningMethods/ScanningTargets.aspx?server=" + Server;

        private readonly WebConsole _console;

        public ScanningTargetsTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void AddedIpRangeAndComputersShowInTheListAndTheServiceLoadsThem()
        {
            int refreshes = Refreshes();
            Assert.Contains("id=\"addscanningtargetfrm\"", _console.Get(Actions + "actaddscanningtarget&server=" + Server));
            Assert.Contains("<td class=\"lock Targets\">127.0.0.1 - 127.0.0.1</td>", AddAndEdit(3, "txtIpStart=127.0.0.1&txtIpend=127.0.0.1&txtPingTimeout=2" + Schedule,
                "IpStart=127.0.0.1&Ipend=127.0.0.1&PingTimeout=2" + Schedule));
            Assert.Contains("<td class=\"lock Targets\">pc2 (CORP)</td>", AddAndEdit(7, "Target=pc1&DomNetbios=CORP", "target=pc2&Netbiosdomain=CORP"));
            Assert.Contains("<td class=\"lock Targets\">pc4 (CORP)</td>", AddAndEdit(10, "Target=pc3&DomNetbios=CORP", "target=pc4&Netbiosdomain=CORP"));
            AssertLoaded(refreshes, "IpScanRanges", "AdsiSchedule", "LogSchedule");
        }

        [Fact]
        public void AddedDirectoryTargetsShowInTheListAndTheServiceLoadsThem()
        {
            int refreshes = Refreshes();
            Assert.Contains("<td class=\"lock Targets\">corp.example (CORP)</td>", AddAndEdit(1, "DomDNS=corp.example&DomNetbios=CORP&OUFilter=OU%3DPCs%2CDC%3Dcorp",
                "DomDNS=corp.example&Netbiosdomain=CORP&OUFilter=OU%3DLaptops%2CDC%3Dcorp"));
            Assert.Equal("OU=Laptops,DC=corp", Sql("SELECT o.Ou FROM AdDomainOu o INNER JOIN passive.adDomains d ON d.adDomainId = o.AdDomainId WHERE d.domainname = 'corp.example'"));
            Assert.Contains(">OU=Staff,DC=corp (CORP)</td>", AddAndEdit(9, "Adsi=OU%3DUsers%2CDC%3Dcorp&DomNetbios=CORP", "adsi=OU%3DStaff%2CDC%3Dcorp&Netbiosdomain=CORP"));
            Assert.Contains("<td class=\"lock Targets\">OFFICE</td>", AddAndEdit(2, "WorkgroupTxt=HOME", "workgroup=OFFICE"));
            AssertLoaded(refreshes, "AsDomains", "AsOU", "UserSchedule", "AsWorkgroups");
        }

        [Fact]
        public void AddedAssetGroupTypeAndReportTargetsShowInTheListAndTheServiceLoadsThem()
        {
            int refreshes = Refreshes();
            Sql("IF NOT EXISTS (SELECT 1 FROM tblAssetGroups WHERE AssetGroupID = 72) INSERT INTO tblAssetGroups (AssetGroup, AssetGroupID, Dynamic) VALUES ('Servers', 72, 0)");
            string report = Regex.Match(_console.Request("/Report/EditReportActions.aspx?action=savereport",
                "title=Scanned%2520assets&det=&query=SELECT+tblAssets.AssetID+FROM+tblAssets", out _, out _), "CustomReport\\d+").Value;
            Assert.Contains(">Servers</a>", AddAndEdit(4, "assetGroupSelect=72&DNSCheck=on" + Schedule, "assetGroupSelect=72&chDNSg=on" + Schedule));
            Assert.Contains("id=\"typeLink119\"", AddAndEdit(5, "assetType=118" + Schedule, "assetType=119" + Schedule));
            Assert.Contains(">Scanned assets</a>", AddAndEdit(6, "report=" + report + Schedule, "report=" + report + "&chRecurring=on&txtRecurr=5&minhourip=Hour"));
            Assert.Equal(3, Convert.ToInt32(Sql("SELECT COUNT(*) FROM tsysAssetGroupScan WHERE Servername = '" + Server + "' AND Type IN (1, 2, 3)")));
            AssertLoaded(refreshes, "AssetGroupScan");
        }

        [Fact]
        public void AddedCloudTargetsShowInTheListWithTheirCredentialsAndTheServiceLoadsThem()
        {
            int refreshes = Refreshes();
            Assert.Contains("<td class=\"lock Targets\">EU (London)</td>", AddAndEdit(12, "awsregions=7" + Schedule, "awsregions=8" + Schedule));
            Assert.Contains("<td class=\"lock Targets\">Intune tenant</td>", AddAndEdit(15,
                "credname=Intune+tenant&username=admin&password=secret&applicationId=6f1c0a55-0000-4000-8000-000000000002" + Schedule, Schedule));
            string credential = Regex.Match(_console.Request("/Scanning/Credentials/credentialsactions.aspx?action=addcred", "__VIEWSTATE=&type=9&name=AWS+key&login=AKIA1", out _, out _),
                "\"AddedRows\":\\[\\[\"(\\d+)\"").Groups[1].Value;
            string region = Sql("SELECT Id FROM AWSScanningRegions WHERE Description = 'Type 12 target edited'").ToString();
            Assert.Contains("\"Error\":false", _console.Request("/Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping&new=1",
                "__VIEWSTATE=&mtype=aws&awsregionselect=" + region + "&selected=%5B%22" + credential + "%22%5D", out _, out _));
            Assert.Matches("axis=\"type\">AWS region</td>\\s*<td [^>]*axis=\"DomainName\">EU \\(London\\)</td>[\\s\\S]*?>AWS key<", _console.Get("/Scanning/Credentials/Default.aspx"));
            Assert.Equal("Intune tenant", Sql("SELECT c.Credname FROM tsysCredentials c INNER JOIN tsysCredentialSettings s ON s.CredentialID = c.CredID WHERE s.ScanningTargetID IS NOT NULL"));
            AssertLoaded(refreshes, "AwsScanningRegion", "IntuneScanningTarget", "TsysCredentials");
        }

        /// <summary>
        /// The list's "Scan now" link, Enabled box and delete link, as the page's scripts make their requests (the link's
        /// href; the config table's post of the row's cells), queue, disable, enable and remove an IP range and an AWS
        /// region, and the service reloads them.
        /// </summary>
        [Fact]
        public void ListScansNowDisablesEnablesAndDeletesTargets()
        {
            int refreshes = Refreshes();
            foreach (var target in new[] { Tuple.Create(3, "txtIpStart=127.0.0.9&txtIpend=127.0.0.9&txtPingTimeout=2"), Tuple.Create(12, "awsregions=9") })
            {
                string description = "List action " + target.Item1;
                Assert.Contains("\"Error\":false", _console.Request(Actions + "actaddscanningtarget&server=" + Server,
                    $"__VIEWSTATE=&ScanningTarget={target.Item1}&enabledcheck=on&Description={Uri.EscapeDataString(description)}&{target.Item2}{Schedule}", out _, out _));
                string row = Row(target.Item1, description);
                Assert.Contains("\"Error\":false", _console.Get(WebUtility.HtmlDecode(Regex.Match(row, "href=\"([^\"]*scantargetnow[^\"]*)\"").Groups[1].Value)));
                Assert.Contains("In scanning queue", Row(target.Item1, description));
                string cells = string.Concat(Regex.Matches(row, "axis=\"(ScanServer|UniqueInfo|TargetName)\"\\s*>([^<]*)<").Cast<Match>()
                    .Select(m => m.Groups[1].Value + "=" + Uri.EscapeDataString(m.Groups[2].Value.Trim()) + "&"));
                Assert.Contains("\"Error\":false", Post(cells + "originalvalue=&Enabled=0&chksm=1&action=CHKactaddscanningtarget"));
                Assert.Matches("name=\"chkEnabled\"\\s*/>", Row(target.Item1, description));
                Post(cells + "originalvalue=&Enabled=1&chksm=1&action=CHKactaddscanningtarget");
                Assert.Contains("name=\"chkEnabled\" checked=\"checked\"", Row(target.Item1, description));
                Assert.Contains("\"Error\":false", Post(cells + "originalvalue=&chksm=1&action=actDelScanTarget"));
                Assert.Equal("", Row(target.Item1, description));
            }
            AssertLoaded(refreshes, "IpScanRanges", "AwsScanningRegion");
        }

        /// <summary>
        /// The scanning server's dialogs, posted as their forms post: a preferred domain controller is added and edited and
        /// listed on the server's scanning page, an IP range's scan time is estimated, an exclusion of each kind is added
        /// and listed, one's servers are changed and two are deleted; the service reloads them.
        /// </summary>
        [Fact]
        public void ServerDialogsStoreDomainControllersAndExclusionsOfEachKind()
        {
            int refreshes = Refreshes();
            string page = "/Scanning/ScanningMethods/Default.aspx?server=" + Server, dialogs = Actions.Replace("?", "?Servername=" + Server + "&");
            Assert.Contains("\"Error\":false", _console.Request(dialogs + "AddPreferredDomainController", "__VIEWSTATE=&servername=" + Server + "&id=0&dns=dc1.test.example&netbios=TESTDOM",
                out _, out _));
            string edit = WebUtility.HtmlDecode(Regex.Match(_console.Get(page), "href=\"([^\"]*EditPreferredDomainController[^\"]*dc1.test.example)\"").Groups[1].Value);
            Assert.Contains("value=\"TESTDOM\"", _console.Get(edit));
            _console.Request(edit, "__VIEWSTATE=&servername=" + Server + "&id=dc1.test.example&dns=dc2.test.example&netbios=TESTDOM", out _, out _);
            Assert.Matches("<td>TESTDOM</td><td>dc2.test.example</td>", _console.Get(page));

            Assert.EndsWith(",#FF0000", Post("action=getscantime&ipstart=10.0.0.1&ipend=10.255.255.254&timeout=2&servername=" + Server));
            Assert.Matches("^0:0[1-9]:\\d\\d,#000000$", Post("action=getscantime&ipstart=10.0.0.1&ipend=10.0.0.254&timeout=2&servername=" + Server));

            foreach (string exclusion in new[] { "ExclusionType=1&excludewindows=EXCLPC", "ExclusionType=2&domainName=EXCLDOM", "ExclusionType=3&excludedTypes=%2C8",
                "ExclusionType=4&IpAddress=192.0.2.77", "ExclusionType=5&Sourcename=Excluded+source&EventID=4711" })
            {
                Assert.Contains("\"Error\":false", _console.Request(dialogs + "acteditexclusion", $"__VIEWSTATE=&{exclusion}&AssetExclusionReason=0&server{Server}=on", out _, out _));
            }
            string list = "/Scanning/ScanningMethods/ScanningExclusions.aspx?server=" + Server;
            string exclusions = _console.Get(list);
            foreach (string excluded in new[] { "EXCLPC", "EXCLDOM", "Printer", "192.0.2.77", "Excluded source (4711)" })
            {
                Assert.Contains("axis=\"Type\">" + excluded + "</td>", exclusions);
            }
            // An asset of the excluded domain, as a scan or the console leaves it (ScannedBy its default), shows it excluded.
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            {
                connection.Open();
                string asset = new SqlCommand("INSERT INTO tblAssets (AssetName, Domain, IPAddress, Assettype) VALUES ('exclpc2', 'EXCLDOM', '192.0.2.77', -1); " +
                    "SELECT MAX(AssetID) FROM tblAssets", connection).ExecuteScalar().ToString();
                Assert.Contains("This asset's domain is excluded from scanning!", _console.Get("/asset.aspx?AssetID=" + asset));
            }
            _console.Request(dialogs + "changeExclusionServers&type=4&target=192.0.2.77", $"__VIEWSTATE=&server{Server}=on&AssetExclusionReason{Server}=-1&comment{Server}=Lab+printer",
                out _, out _);
            Assert.Matches("axis=\"Type\">192.0.2.77</td>\\s*<td[^>]*>\\s*</td>\\s*<td axis=\"Comment\" class=\"lock\">Lab printer</td>", _console.Get(list));
            string eventId = Regex.Match(_console.Get(list), "Excluded source \\(4711\\)</td>[\\s\\S]*?axis=\"eventid\">(\\d+)<").Groups[1].Value;
            _console.Request(dialogs + "delExclude&type=3&target=Printer", "__VIEWSTATE=", out _, out _);
            _console.Request(dialogs + "delExclude&type=5&target=x&id=" + eventId, "__VIEWSTATE=", out _, out _);
            exclusions = _console.Get(list);
            Assert.DoesNotContain(">Printer</td>", exclusions);
            Assert.DoesNotContain("Excluded source", exclusions);
            AssertLoaded(refreshes, "DomainControllers", "AssetNamesExclude", "DomainExclude", "AssetTypeExclude", "IPExclude", "EventIgnore");
        }

        private string Post(string form)
        {
            return _console.Request(Actions.Substring(0, Actions.IndexOf('?')), form, out _, out _);
        }

        /// <summary>
        /// Adds a target of the type (its description "Type N target"), opens the list's edit link and stores the
        /// edited description; the edited target's row of the list.
        /// </summary>
        private string AddAndEdit(int type, string add, string edit)
        {
            string description = "Type " + type + " target";
            Assert.Contains("\"Error\":false", _console.Request(Actions + "actaddscanningtarget&server=" + Server,
                $"__VIEWSTATE=&ScanningTarget={type}&enabledcheck=on&Description={Uri.EscapeDataString(description)}&{add}", out _, out _));
            string link = WebUtility.HtmlDecode(Regex.Match(Row(type, description), "href=\"([^\"]*actEditScanTarget[^\"]*)\"").Groups[1].Value);
            Assert.Contains($">{description}</textarea>", _console.Get(link));
            Assert.Contains("\"Error\":false", _console.Request(link, $"__VIEWSTATE=&ScanningTarget={type}&enabled=on&Description={Uri.EscapeDataString(description + " edited")}&{edit}",
                out _, out _));
            string row = Row(type, description + " edited");
            Assert.NotEqual("", row);
            return row;
        }

        private string Row(int type, string description)
        {
            return Regex.Match(_console.Get(List), $"<tr rel=\"{type}\"(?:(?!</tr>)[\\s\\S])*?>{description}</td>(?:(?!</tr>)[\\s\\S])*</tr>").Value;
        }

        /// <summary>Each config refresh of the service logs the marker SQL of its LsAgent options cache.</summary>
        private int Refreshes()
        {
            return Regex.Matches(_console.ServiceLog, "_-279165336").Count;
        }

        /// <summary>The service has refreshed its configuration twice since and logged no error while it reloaded the caches of these marks.</summary>
        private void AssertLoaded(int refreshes, params string[] marks)
        {
            for (DateTime end = DateTime.UtcNow.AddMinutes(1); Refreshes() < refreshes + 2 && DateTime.UtcNow < end; Thread.Sleep(1000))
            {
            }
            Assert.True(Refreshes() >= refreshes + 2, "the service did not refresh its configuration");
            foreach (string mark in marks)
            {
                Assert.DoesNotContain("Error while refreshing config: " + mark, _console.ServiceLog);
            }
            Assert.DoesNotContain("Error while refreshing credentials", _console.ServiceLog);
        }

        private object Sql(string sql)
        {
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            {
                connection.Open();
                return new SqlCommand(sql, connection).ExecuteScalar();
            }
        }
    }
}
