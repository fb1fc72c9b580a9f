using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The configuration pages' requests as their scripts make them: asset groups with a filter, IP locations, asset
    /// pages, report options and event log alerts, each read back where the console or the service reads it.
    /// </summary>
    [Collection("web console")]
    public class ConfigurationTests
    {
        private const string Groups = "/configuration/Assetgroups/AssetgroupsActions.aspx";
        private readonly WebConsole _console;

        public ConfigurationTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void StaticAndDynamicGroupsAreKeptAndAFilteredGroupListsTheMatchingAssets()
        {
            foreach (string asset in new[] { "cfg-web1&domain=CFGDOM&model=Alpha", "cfg-web2&domain=CFGDOM&model=Beta", "cfg-web3&domain=CFGOTHER&model=Alpha" })
            {
                _console.Request("/editasset.aspx?new=1", "__VIEWSTATE=&state=1&assettype=-1&tempid=-7&assetname=" + asset, out HttpStatusCode status, out _);
                Assert.Equal(HttpStatusCode.Found, status);
            }
            string group = Regex.Match(Post(Groups + "?action=frmAddGroup", "__VIEWSTATE=&groupname=Cfg+static"), "\"AddedRows\":\\[\\[\"Cfg static\",\"0\",\"(\\d+)\"\\]\\]").Groups[1].Value;
            Assert.NotEqual("", group);
            Assert.Contains("[[\"Cfg servers\"]]", Post(Groups, "action=assetgrouptable&groupID=" + group + "&originalvalue=Cfg+static&value=Cfg+servers"));
            Assert.Contains($"<option value=\"{group}\">Cfg servers</option>",
                _console.Get("/Scanning/ScanningMethods/ScanningServerActions.aspx?action=actaddscanningtarget&server=" + Environment.MachineName.ToLowerInvariant()));

            string dynamic = Regex.Match(Post(Groups + "?action=addDynamicGroup", "__VIEWSTATE=&groupname=Cfg+web"), "\"AddedRows\":\\[\\[\"Cfg web\",\"(\\d+)\"").Groups[1].Value;
            Assert.NotEqual("", dynamic);
            Assert.Contains("\"Asset name\",\"Like\",\"cfg-web\"", Post(Groups + "?action=addFilter&assetGroupID=" + dynamic, "__VIEWSTATE=&filterType=1&operator=3&filter=cfg-web"));
            Post(Groups + "?action=addFilter&assetGroupID=" + dynamic, "__VIEWSTATE=&filterType=2&operator=1&filter=CFGDOM");
            string filter = Regex.Match(Post(Groups + "?action=addFilter&assetGroupID=" + dynamic, "__VIEWSTATE=&filterType=16&operator=1&filter=Gamma"), "\\[\\[\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("\"Model\",\"Not Equal To\",\"Beta\"", Post(Groups + "?action=editFilter&assetGroupID=" + dynamic + "&filterID=" + filter, "__VIEWSTATE=&filterType=16&operator=2&filter=Beta"));
            Assert.Contains(">Cfg web</td>", _console.Get("/configuration/Assetgroups/"));
            Assert.Contains("swapFilterType(\"16\")", _console.Get(Groups + "?action=editFilter&assetGroupID=" + dynamic + "&filterID=" + filter));

            // The page's "View Assets" link: the assets named like cfg-web in CFGDOM whose model is not Beta.
            string assets = _console.Get("/ReportJson.aspx?det=dynamicGroup&%40assetgroupid=" + dynamic + "&top=100&page=1");
            Assert.Contains("\"Emsg\":\"1\"", assets);
            Assert.Contains("\"cfg-web1\",\"Windows\",\"CFGDOM\"", assets);

            Post(Groups, "action=deldynassetgroup&groupID=" + dynamic);
            Assert.DoesNotContain(">Cfg web</td>", _console.Get("/configuration/Assetgroups/"));
        }

        [Fact]
        public void IPLocationsAddedEditedAndImportedAreListedAndReloadedByTheService()
        {
            int refreshes = Refreshes();
            Assert.Contains("\"Error\":false", Post(Groups + "?action=frmaddiprangelocation",
                "__VIEWSTATE=&OldStartIP=&OldEndIP=&LocationID=&IPLocation=Cfg+office&Realstart=10.61.0.1&Realend=10.61.0.254&PackageShare=&ShareUsername=&SharePassword=*****"));
            Assert.Contains("overlaps", Post(Groups + "?action=frmaddiprangelocation", "__VIEWSTATE=&LocationID=&IPLocation=Cfg+overlap&Realstart=10.61.0.9&Realend=10.61.1.9&SharePassword=*****"));
            string id = Regex.Match(_console.Get(Groups + "?action=editIPLocation&startIP=10.61.0.1&endIP=10.61.0.254"), "value='(\\d+)' name=\"LocationID\"").Groups[1].Value;
            Assert.Contains("\"Error\":false", Post(Groups + "?action=editIPLocation", "__VIEWSTATE=&LocationID=" + id +
                "&IPLocation=Cfg+main+office&Realstart=10.61.0.1&Realend=10.61.0.254&PackageShare=%5C%5Cfs%5Cpackages&ShareUsername=deploy&SharePassword=secret"));

            const string boundary = "cfgboundary";
            string csv = "Location,Start,End\r\nCfg branch,10.62.0.1,10.62.0.254\r\nCfg clash,10.62.0.5,10.62.0.6\r\n";
            string import = _console.Request(Groups + "?action=importiplocation",
                $"--{boundary}\r\nContent-Disposition: form-data; name=\"__RequestVerificationToken\"\r\n\r\n{Token(_console.Get("/configuration/Assetgroups/"))}\r\n" +
                $"--{boundary}\r\nContent-Disposition: form-data; name=\"FileText\"; filename=\"locations.csv\"\r\nContent-Type: text/csv\r\n\r\n{csv}\r\n--{boundary}--\r\n",
                out _, out _, "multipart/form-data; boundary=" + boundary);
            Assert.Contains("\"Error\":false,\"Emsg\":\"1 IP locations imported. Not imported: line 3:", import);

            string list = Post(Groups + "?action=loadiplocations", "page=0&name=&start=&end=&share=&sharename=&order=s1&sort=ASC");
            Assert.Contains("<td axis=\"IPLocation\">Cfg main office</td>", list);
            Assert.Contains("<td axis=\"IPLocation\">Cfg branch</td>", list);
            Assert.DoesNotContain("Cfg clash", list);
            AssertLoaded(refreshes, "IPAddrLocations");

            Post(Groups + "?action=deliplocation", "Realstart=10.62.0.1&Realend=10.62.0.254");
            Assert.DoesNotContain("Cfg branch", Post(Groups + "?action=loadiplocations", "page=0&order=s1&sort=ASC"));
        }

        [Fact]
        public void AssetPagesTablesAndSettingsAreChangedAndShownOnTheAssetPage()
        {
            const string actions = "/configuration/AssetPages/AssetpagesActions.aspx";
            string state = Regex.Match(Post(actions + "?action=addassetstate", "Statename=Cfg+repair"), "\\[\\[\"Cfg repair\",\"(\\d+)\"\\]\\]").Groups[1].Value;
            Assert.NotEqual("", state);
            Post(actions, "State=" + state + "&originalvalue=Cfg+repair&value=Cfg+in+repair&action=tblstates");
            string basic = Regex.Match(Post(actions + "?action=addassetaction", "Description=Cfg+open&Action=http%3A%2F%2F%7Bactionpath%7D%2F%7Bcomputer%7D&Icon=&Sortorder=5&enabled=on&ishyperlink=on"),
                "\"(\\d+)\",\"Cfg open\"").Groups[1].Value;
            Post(actions, "actionid=" + basic + "&aAction=x&Sortorder=5&originalvalue=Cfg+open&value=Cfg+browse&action=edittsysactions");
            string advanced = Regex.Match(Post(actions + "?action=addassetaction", "Description=Cfg+reboot&Action=shutdown&Icon=&Sortorder=6&enabled=on"),
                "\"(\\d+)\",\"Cfg reboot\"").Groups[1].Value;
            Post(actions, "actionid=" + advanced + "&Description=Cfg+reboot&advanced=1&originalvalue=&action=CHKedittsysactions");
            Post(actions, "Customname=Custom3&Info=&Values=&originalvalue=&value=Cfg+contract&action=tsysCustomNames");
            Post(actions, "Customname=Custom3&Displayname=Cfg+contract&originalvalue=&Type=4&action=SELECTtsysCustomNames");
            Post(actions, "Customname=Custom3&Displayname=Cfg+contract&Info=&originalvalue=&value=Gold%2CSilver&action=tsysCustomNames");
            Assert.Contains("\"Error\":false", Post(actions + "?action=addtsysassetlinks", "Vendor=Cfg+vendor&Assetlink=http%3A%2F%2Fsupport.example%2F"));
            Post(actions + "?action=save&id=txtactionpath&val=tools.example", "");
            Post(actions + "?action=save&id=Qrcodehostname&val=http%3A%2F%2Finventory.example%2F", "");

            string page = _console.Get("/configuration/AssetPages/");
            Assert.Contains(">Cfg in repair</td>", page);
            Assert.Contains(">Cfg vendor</td>", page);
            Assert.Contains("id=\"Qrcodehostname\" value=\"http://inventory.example/\"", page);

            _console.Request("/editasset.aspx?new=1", "__VIEWSTATE=&state=1&assettype=-1&tempid=-7&assetname=cfg-pc&domain=CFGDOM", out _, out string location);
            string asset = _console.Get(location);
            Assert.Matches("href=\"\\s*http://tools.example/cfg-pc\"[^>]*>\\s*Cfg browse</a>", asset);
            Assert.Matches("Advanced actions(?:(?!Basic actions)[\\s\\S])*Cfg reboot", asset);
            string form = _console.Get(location.Replace("asset.aspx", "editasset.aspx"));
            Assert.Contains("Cfg contract", form);
            Assert.Contains(">Gold</option>", form);
            Assert.Matches("value=\"" + state + "\" >Cfg in repair", form);
        }

        [Fact]
        public void ReportOptionsOpenFromTheMenuAndAReportAddedToAPageShowsOnTheDashboard()
        {
            const string actions = "/configuration/Reports/Dashboardactions.aspx";
            Assert.Contains("href=\"/configuration/Reports/\"", _console.Get("/configuration/AssetPages/"));
            Assert.Contains("<title>Report Options | Configuration</title>", _console.Get("/configuration/Reports/"));
            string page = Regex.Match(Post(actions + "?action=addpage", "Pagename=Cfg+page&image=report.png"), "\"(\\d+)\",\"Cfg page\"").Groups[1].Value;
            Assert.NotEqual("", page);
            string report = Regex.Match(_console.Request("/Report/EditReportActions.aspx?action=savereport", "title=Cfg%2520dash%2520report&det=&query=SELECT+tsysAssetTypes.AssetTypename+FROM+tsysAssetTypes",
                out _, out _), "\"Det\":\"([^\"]+)\"").Groups[1].Value;
            Assert.Contains($"<option value=\"{report}\">Cfg dash report</option>", _console.Get(actions + "?action=addreport&to=sort1_" + page));
            string placed = Regex.Match(Post(actions + "?action=addreport&to=sort1_" + page, "reports=" + report), "^\\[\\[\"(\\d+)\",\"Cfg dash report\"\\]\\]$").Groups[1].Value;
            Assert.NotEqual("", placed);
            Post(actions + "?action=saveprior&reportadded=true&id=sort2_" + page, placed + "%5B%5D=" + placed);
            Post(actions + "?action=advancedreportoptions3&alertreportrefresh=7", "");
            string options = _console.Get("/configuration/Reports/");
            Assert.Matches($"<ul id=\"sort2_{page}\" class=\"connectedSortable\">\\s*<li id=\"{placed}_{placed}\">\\s*<span class=\"sorttext\">Cfg dash report</span>", options);
            Assert.Contains("id=\"AlertReportRefresh\" value=\"7\"", options);

            // The dashboard's Alert Reports widget set to the page.
            string added = Regex.Match(_console.Request("/WidgetHandler.ashx", "MethodName=GetWidgets&ID=7&tabID=1&column=3", out _, out _), @"^(\d+)\|").Groups[1].Value;
            _console.Request("/Widgets/DashBoard.aspx?TabControlID=" + added, "__VIEWSTATE=&SelectPage=" + page, out _, out _);
            Assert.Contains($"det={report}&amp;title=Cfg+dash+report\">Cfg dash report</a>", _console.Get("/Widgets/DashBoard.aspx?TabControlID=" + added));
            _console.Request("/WidgetHandler.ashx", "MethodName=DeleteWidgets&ID=" + added, out _, out _);
        }

        [Fact]
        public void EventAlertsAreStoredListedAndReloadedByTheService()
        {
            const string actions = "/configuration/Emailalerts/Emailactions.aspx";
            int refreshes = Refreshes();
            Post(actions + "?action=addmailgroup", "Mailgroup=Cfg+ops&Members=ops%40example.test");
            Assert.Contains("name=\"compareValue\"", _console.Get(actions + "?action=addeventalert"));
            string alert = Regex.Match(Post(actions + "?action=addeventalert", "Alertname=Cfg+disk&Mailgroup=Cfg+ops&compare=5&operator=1&compareValue=disk&compare=3&operator=3&compareValue=Error&compare=1&operator=1&compareValue="),
                "\"AddedRows\":\\[\\[\"(\\d+)\",\"Cfg disk\"").Groups[1].Value;
            Assert.NotEqual("", alert);
            Post(actions, "AlertID=" + alert + "&originalvalue=Cfg+disk&value=Cfg+disk+errors&action=edittsyseventalerts");

            Assert.Matches($"axis=\"AlertID\">{alert}</td>\\s*<td axis=\"Alertname\">Cfg disk errors</td>(?:(?!</tr>)[\\s\\S])*<option value=\"Cfg ops\" selected>",
                _console.Get("/configuration/Emailalerts/default.aspx"));
            string details = _console.Get(actions + "?action=getalertdetails&AlertID=" + alert);
            Assert.Contains("value=\"disk\"", details);
            Assert.Contains("value=\"Error\"", details);
            AssertLoaded(refreshes, "EventAlerts");

            Post(actions, "AlertID=" + alert + "&action=deltsyseventalerts");
            Assert.DoesNotContain("Cfg disk errors", _console.Get("/configuration/Emailalerts/default.aspx"));
        }

        private string Post(string path, string form)
        {
            return _console.Request(path, form, out _, out _);
        }

        private static string Token(string page)
        {
            return Regex.Match(page, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>Each config refresh of the service logs the marker SQL of its LsAgent options cache.</summary>
        private int Refreshes()
        {
            return Regex.Matches(_console.ServiceLog, "_-279165336").Count;
        }

        /// <summary>The service has refreshed its configuration twice since and logged no error while it reloaded these caches.</summary>
        private void AssertLoaded(int refreshes, string cache)
        {
            for (DateTime end = DateTime.UtcNow.AddMinutes(1); Refreshes() < refreshes + 2 && DateTime.UtcNow < end; Thread.Sleep(1000))
            {
            }
            Assert.True(Refreshes() >= refreshes + 2, "the service did not refresh its configuration");
            Assert.DoesNotContain("Error while refreshing config: " + cache, _console.ServiceLog);
        }
    }
}
