using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The knowledge base options page's posts as its scripts make them (its category and article tables, colours, order,
    /// team access, the edit dialog and the settings) and the knowledge base's new article dialogs, each read back on the
    /// page that shows it.
    /// </summary>
    [Collection("web console")]
    public class KnowledgeBaseTests
    {
        private const string Options = "/Knowledgebase/KnowledgebaseOptions/";
        private const string Actions = Options + "KnowledgebaseActions.aspx?action=";
        private const string Dialogs = "/Knowledgebase/KnowledgebasePageActions.aspx?action=";
        private readonly WebConsole _console;

        public KnowledgeBaseTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void OptionsEditCategoriesArticlesAndSettingsAndTheDialogsAddArticles()
        {
            string token = "__RequestVerificationToken=" + Uri.EscapeDataString(Regex.Match(_console.Get(Options + "Default.aspx"), "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
            string first = Regex.Match(Post(Actions + "addkbcategory", "__VIEWSTATE=&title=Adapters&color=%23000000"), "\\[\\[\"Adapters\",\"(\\d+)\"").Groups[1].Value;
            string second = Regex.Match(Post(Actions + "addkbcategory", "__VIEWSTATE=&title=Zip+drives&color=%23000000"), "\\[\\[\"Zip drives\",\"(\\d+)\"").Groups[1].Value;
            Post(Actions + "changekbcolor&id=" + first, "color=%23aa3300&" + token);
            Assert.Contains("[[\"Adapters and hubs\"]]", Post(Options + "KnowledgebaseActions.aspx", "value=Adapters+and+hubs&id=&categoryid=" + first + "&originalvalue=Adapters&chksm=1&action=editcategories&" + token));
            Post(Options + "KnowledgebaseActions.aspx", "name=Adapters+and+hubs&categoryid=" + first + "&originalvalue=&useraccess=1&chksm=1&action=CHKeditcategories&" + token);
            Post(Actions + "catsort", "ids=" + second + "%2C" + first + "&" + token);
            string team = Regex.Match(_console.Get(Actions + "getkbcategory&id=" + first), "<tr data-id=\"(\\d+)\"").Groups[1].Value;
            Post(Actions + "kbteampermissions", "id=" + first + "&teams=" + Uri.EscapeDataString("{\"" + team + "\":\"11\"}") + "&" + token);

            string page = _console.Get(Options + "Default.aspx");
            Assert.Matches("axis=\"name\">Zip drives</td>[\\s\\S]*axis=\"name\">Adapters and hubs</td>\\s*<td class=\"dummy\" axis=\"categoryid\">" + first +
                "</td>\\s*<td class=\"lock\"><input style=\"width: 20px; background-color: #aa3300;[^>]*/></td>\\s*<td><input type=\"checkbox\" title=\"useraccess\" name=\"useraccess\" checked=\"checked\"/>", page);
            Assert.Matches("<tr data-id=\"" + team + "\">[\\s\\S]*?class=\"teams\" type=\"checkbox\" checked=\"checked\"/>[\\s\\S]*?class=\"teameditaccess\" type=\"checkbox\" checked=\"checked\"/>",
                _console.Get(Actions + "getkbcategory&id=" + first));

            string[] articles = new string[2];
            foreach (int i in new[] { 0, 1 })
            {
                articles[i] = Regex.Match(Post(Actions + "addkbarticle&id=" + first, "__VIEWSTATE=&title=Article+" + i + "&kbtext=Text&catid=" + first + "&" + token), "\\[\\[\"Article " + i + "\",\"(\\d+)\"").Groups[1].Value;
            }
            Post(Actions + "artsort", "ids=" + articles[1] + "%2C" + articles[0] + "&" + token);
            Assert.Matches(">Article 1</td>[\\s\\S]*>Article 0</td>", _console.Get(Actions + "getkbcategory&id=" + first));
            Assert.Contains("\"Error\":false", Post(Actions + "editkbarticle&id=" + articles[0], "__VIEWSTATE=&name=Pin+layout&kbtext=%3Cp%3EPin+1+is+ground.%3C%2Fp%3E&category=" + second +
                "&catid=" + articles[0] + "&filestodelete=&inlineattachments=0&" + token));
            Assert.Contains("[[\"Firmware\"]]", Post(Options + "KnowledgebaseActions.aspx", "value=Firmware&kbid=" + articles[1] + "&action=editarticles&" + token));
            Assert.Contains("axis=\"name\" class=\"lock\">Firmware</td>", _console.Get(Actions + "getkbcategory&id=" + first));
            Assert.Contains("axis=\"name\" class=\"lock\">Pin layout</td>", _console.Get(Actions + "getkbcategory&id=" + second));
            Assert.Contains("&lt;p&gt;Pin 1 is ground.&lt;/p&gt;", _console.Get(Actions + "editkbarticle&id=" + articles[0]));
            Post(Options + "KnowledgebaseActions.aspx", "name=&kbid=" + articles[1] + "&action=delkbarticle&" + token);
            Assert.DoesNotContain(">Firmware</td>", _console.Get(Actions + "getkbcategory&id=" + first));
            Post(Options + "KnowledgebaseActions.aspx", "name=Zip+drives&categoryid=" + second + "&action=delCat&" + token);
            Assert.DoesNotContain(">Zip drives</td>", _console.Get(Options + "Default.aspx"));

            const string Setting = "/configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=editsetting&field=";
            Post(Setting + "maxkbarticles&type=3", "value=" + Uri.EscapeDataString("{\"maxkbarticles\":\"7\"}") + "&" + token);
            Post(Setting + "showkbembeddedimages&type=2", "value=" + Uri.EscapeDataString("{\"showkbembeddedimages\":\"on\"}") + "&" + token);
            page = _console.Get(Options + "Default.aspx");
            Assert.Contains("<option value=\"7\" selected=\"selected\">", page);
            Assert.Contains("id=\"showkbembeddedimages\" name=\"showkbembeddedimages\" checked=\"checked\"", page);
            Post(Setting + "kbenabled&type=2", "value=" + Uri.EscapeDataString("{\"kbenabled\":\"\"}") + "&" + token);
            _console.Get("/Knowledgebase/Default.aspx", HttpStatusCode.Found);
            Post(Setting + "kbenabled&type=2", "value=" + Uri.EscapeDataString("{\"kbenabled\":\"on\"}") + "&" + token);

            Assert.Contains("value=\"" + first + "\">Adapters and hubs</option>", _console.Get(Dialogs + "addknowledge"));
            Assert.Contains("\"Error\":false", Post(Dialogs + "addknowledge", "__VIEWSTATE=&category=" + first + "&title=Hub+resets&text=%3Cp%3EUnplug+it.%3C%2Fp%3E&inlineattachments=0&" + token));
            string ticket = Regex.Match(Post("/helpdesk/HelpdeskActions.aspx?action=savenewticket", "tsubject=Hub+flickers&ttype=1&tpriority=3&sourceselect=4&clientconcerning=0" +
                "&agentassign=0&tdescription=%3Cp%3EReplace+the+cable.%3C%2Fp%3E&" + token), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("value=\"Hub flickers\"", _console.Get(Dialogs + "addknowledgebytick&tick=" + ticket));
            Assert.Contains("\"Error\":false", Post(Dialogs + "addknowledgebytick&tick=" + ticket, "__VIEWSTATE=&title=Hub+flickers&text=%3Cp%3EReplace+the+cable.%3C%2Fp%3E&category=" + first +
                "&inlineattachments=0&filestodelete=&" + token));
            string kb = _console.Get("/Knowledgebase/Default.aspx");
            Assert.Contains(">Hub resets</a>", kb);
            Assert.Contains(">Hub flickers</a>", kb);
        }

        private string Post(string path, string form)
        {
            string body = _console.Request(path, form, out HttpStatusCode status, out _);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }
    }
}
