using System;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// Requests made as the pages' scripts make them, with the CSRF token under the name their ajax prefilter
    /// adds it (__RequestVerificationToken, taken from the page) and the fields under the names the scripts post them,
    /// read back on the pages that list what they store.
    /// </summary>
    [Collection("web console")]
    public class ScriptFieldNamesTests
    {
        private const string Mapping = "/configuration/RelationalMapping/";
        private const string Echo = "/Scanning/Echo/";

        private readonly WebConsole _console;

        public ScriptFieldNamesTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void RelationTypeIsAddedRenamedAndRemovedWithThePrefiltersToken()
        {
            const string actions = Mapping + "RelationalMappingActions.aspx";
            string added = Post(actions + "?action=addrelationtype", "__VIEWSTATE=&name=Feeds&reversename=Fed+by&icon10=network10.png&icon16=network16.png&chksm=undefined");
            string id = Regex.Match(added, "\"Feeds\",\"Fed by\",\"(\\d+)\"").Groups[1].Value;
            Assert.True(id != "", added);

            // The edited cell is posted as "value" (jEditable), the row's other cells by their axis.
            Assert.Contains("\"AddedRows\":[[\"Powers\"]]", Post(actions, "value=Powers&id=&RelationType=" + id + "&RelationTypenameReverse=Fed+by" +
                "&RelationTypeIcon10=network10.png&RelationTypeIcon16=network16.png&originalvalue=Feeds&row_id=" + id + "&chksm=1&action=relationtypestable"));
            Assert.Matches("<td axis=\"RelationTypename\" >Powers</td>\\s*<td axis=\"RelationTypenameReverse\" >Fed by</td>", _console.Get(Mapping + "Default.aspx"));

            Post(actions, "RelationType=" + id + "&RelationTypename=Powers&RelationTypenameReverse=Fed+by&RelationTypeIcon10=network10.png" +
                "&RelationTypeIcon16=network16.png&originalvalue=&row_id=" + id + "&chksm=1&action=removerelationtype");
            Assert.DoesNotContain(">Powers</td>", _console.Get(Mapping + "Default.aspx"));
        }

        [Fact]
        public void LsAgentGroupAndAssetPostsStoreTheFieldsTheirScriptsPost()
        {
            const string actions = Echo + "EchoActions.aspx?action=";
            string first = Regex.Match(Post(actions + "AddGroup", "__VIEWSTATE=&echogroupname=Branch+laptops&chksm=undefined"),
                "\"AddedRows\":\\[\\[\"Branch laptops\",\"([0-9a-f-]{36})\",\"0\"\\]\\]").Groups[1].Value;
            string second = Regex.Match(Post(actions + "AddGroup", "__VIEWSTATE=&echogroupname=Remote+staff&chksm=undefined"), "\"ReturnValue\":\"([0-9a-f-]{36})\"").Groups[1].Value;
            Assert.Matches("data-groupid=\"" + first + "\" class=\"groupRow\">[\\s\\S]*?axis=\"name\">Branch laptops</td>", _console.Get(Echo + "Default.aspx"));

            // An agent's asset of the first group, as the service links one.
            string agent = Guid.NewGuid().ToString();
            object asset = Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Scanserver) VALUES ('PC-AGENT', 'PC-AGENT', -1, 'vm'); SELECT CAST(SCOPE_IDENTITY() AS int)");
            Sql("INSERT INTO EchoAssets (ID, Status, GroupID, AssetID) VALUES ('" + agent + "', 1, '" + first + "', " + asset + ")");

            Post(actions + "EnableAssets&rel=2", "echoAssetIds=" + agent);
            Assert.Contains("data-assetId=\"" + agent + "\" data-status=\"Disabled\"", _console.Get(actions + "GroupAssets&id=" + first));

            // The move dialog's form with the assets in its extra field Ok (a JSON string); the list reloads from page 1.
            Post(actions + "MoveToGroup&groupId=" + first, "__VIEWSTATE=&targetGroupId=" + second + "&Ok=\"" + agent + "\"&chksm=undefined");
            string tab = Echo + "EchoAssets.aspx?groupid=" + second + "&sort=2&order=ASC&page=1";
            Assert.Contains("data-assetId=\"" + agent + "\"", _console.Get(tab));

            Post(actions + "DeleteAssets", "echoAssetIds=" + agent);
            Assert.Contains("There are no assets linked to this group.", _console.Get(tab));
        }

        /// <summary>A post with the token the page's prefilter adds; its answer.</summary>
        private string Post(string path, string form)
        {
            string page = _console.Get(path.StartsWith(Echo) ? Echo + "Default.aspx" : Mapping + "Default.aspx");
            string token = Regex.Match(page, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value;
            string body = _console.Request(path, form + "&__RequestVerificationToken=" + Uri.EscapeDataString(token), out HttpStatusCode status, out _);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }

        private object Sql(string sql)
        {
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
