using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// Pages that execute other pages (Server.Execute) answer only while the executed markup is at the path they name.
    /// </summary>
    [Collection("web console")]
    public class ExecutedPagesTests
    {
        private readonly WebConsole _console;

        public ExecutedPagesTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void PagesFindThePagesTheyExecute()
        {
            Assert.Contains("id=\"CredentialsTable\"", _console.Get("/Scanning/Credentials/Default.aspx"));
            Assert.Contains("Configuration report", _console.Get("/configrep.aspx?AssetID=1"));
            _console.Get("/User/General.aspx?username=jdoe&userdomain=corp");
            Assert.Contains("id=\"reptable\"", _console.Get("/Report/report.aspx?det=all"));
        }

        /// <summary>
        /// The pages written from the links, scripts and Server.Execute calls that name them answer the query strings those
        /// callers pass (a crawl): the asset tabs of an asset added through the asset form, the language dialog of a category.
        /// </summary>
        [Fact]
        public void PagesWrittenFromTheirCallersAnswer()
        {
            _console.Request("/editasset.aspx?new=1", "__VIEWSTATE=&state=1&assettype=-1&assetname=crawled&domain=CRAWLDOM&serial=CRAWL-1&tempid=-8", out HttpStatusCode status, out _);
            string asset = Regex.Match(_console.Get("/AssetActions.aspx?action=getallassets&page=1&top=250&order=asc&orderby=1&s3=CRAWLDOM"), "\"AddedRows\":\\[\\[\"(\\d+)\"").Groups[1].Value;
            const string Kb = "/Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=addkbcategory";
            string category = Regex.Match(_console.Request(Kb, "__VIEWSTATE=&title=Crawled&color=%23000000", out status, out _), "\"Crawled\",\"(\\d+)\"").Groups[1].Value;
            string server = Environment.MachineName.ToLowerInvariant();
            foreach (string path in new[]
            {
                "/Knowledgebase/Default.aspx", "/Knowledgebase/Default.aspx?srch=1", "/Knowledgebase/Default.aspx?kbid=1", "/Knowledgebase/Default.aspx?new=1",
                "/Knowledgebase/Default.aspx?tickart=1", "/report/databasedocumentation.aspx", "/helpdesk/SessionHeartbeat.ashx",
                "/configuration/HdConfigActions.aspx?action=alteritemlanguages&type=kbcategory&id=" + category,
                "/Scanning/AssetRadar/AssetRadarActions.aspx?action=getdataforservers&servername=" + server, "/Scanning/AssetRadar/AssetRadarActions.aspx?action=deletelogs&assets=1",
                "/Scanning/ScanningMethods/", "/Scanning/ScanningMethods/Default.aspx?server=" + server,
                "/Scanning/ScanningMethods/ShowSchedule.aspx?type=IPrange&servername=" + server + "&IprangeID=1", "/Scanning/ScanningMethods/ShowSchedule.aspx?type=azure&at=1&targetId=1",
                "/configuration/AssetGroups/AssetGroupsJson.aspx?action=getassetsingroup&top=100&id=1&s0=&orderby=2&page=1", "/configuration/Assetgroups/AssetgroupsJson.aspx?action=addassets&to=1",
                "/configuration/HelpdeskLicensesActions.aspx?action=addagentlicense", "/configuration/licenseSaveKey.aspx",
                "/configuration/updateConfig.aspx?action=update&description=undefined&value=true",
                "/Asset/Bitlocker.aspx?AssetID=" + asset, "/AssetTickets.aspx?AssetID=" + asset, "/events.aspx?AssetID=" + asset,
                "/Configuration/Assetmapping/getJson.aspx?action=getassettypes", "/Configuration/AssetMapping/AssetMappingActions.aspx?action=addassettype",
                "/AssetActions.aspx?action=qrcodesingle", "/AssetActions.aspx?action=qrcodes"
            })
            {
                _console.Get(path);
            }
            Assert.Contains("dbo.tblAssets", _console.Get("/Report/DatabaseDocumentation.aspx"));
            Assert.Contains("This license key is not valid.", _console.Request("/configuration/licenseSaveKey.aspx", "licensekey=ABC&__RequestVerificationToken=" +
                Uri.EscapeDataString(Regex.Match(_console.Get("/configuration/licenseSaveKey.aspx"), "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value), out status, out _));
            _console.Get("/configuration.aspx", HttpStatusCode.Found);
            // The QR codes of the assets the dialog posts: a label sheet (PDF) with the asset's link, and its JPG.
            _console.Request("/AssetActions.aspx?action=qrcodes", "__VIEWSTATE=&hostname=http%3A%2F%2Fh%2F&typeselect=2&ToAppend=5x3&url=on&Ok=%5B%22" + asset + "%22%5D", out status, out _);
            Assert.Contains("(http://h/asset.aspx?AssetID=" + asset + ") Tj", _console.Get("/QRCodes.aspx?type=2&orientation=1&document=5x3&color=000000&papertype=1&url=1&textalign=1&titleposition=0"));
            _console.Get("/QRCodes.aspx?single=1&type=2&color=000000&size=3&showname=1");
            // The asset mapping page's OID lookup (added, listed with its filters, removed) and asset types (added, removed).
            const string Mapping = "/Configuration/Assetmapping/AssetMappingActions.aspx?action=", Oid = "1.3.6.1.4.1.9.1.1";
            _console.Request(Mapping + "adddevice", "oid=" + Oid + "&itemtype=9&model=Crawled", out status, out _);
            string list = Mapping + "getassetmapping&sEcho=1&iDisplayStart=0&iDisplayLength=40&sSearch_0=9.1.1&sSearch_1=Router&sSearch_2=Crawl&iSortCol_0=0";
            Assert.Contains("\"DT_RowId\":\"" + Oid + "\"", _console.Get(list));
            _console.Get(Mapping + "removesnmp&id=" + Oid);
            Assert.Contains("\"aaData\":[]", _console.Get(list));
            string type = Regex.Match(_console.Request(Mapping + "addassettype", "AssetTypename=Crawled&AssetTypeIcon16=c.png", out status, out _), "\"Crawled\",\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("id=\"" + type + "\"", _console.Get("/configuration/AssetMapping/Default.aspx"));
            _console.Request("/Configuration/Assetmapping/Emailactions.aspx", "action=removeassettype&AssetType=" + type, out status, out _);
            Assert.DoesNotContain("id=\"" + type + "\"", _console.Get("/configuration/AssetMapping/Default.aspx"));
        }
    }
}
