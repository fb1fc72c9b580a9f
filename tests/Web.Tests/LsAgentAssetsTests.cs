using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The LsAgent assets page (a main menu link) answers with its table of the agents' assets, and the table reloads with
    /// the filters the page's script posts. Only agents add LsAgent assets, so the test stores one as the service would.
    /// </summary>
    [Collection("web console")]
    public class LsAgentAssetsTests
    {
        private readonly WebConsole _console;

        public LsAgentAssetsTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void AssetsPageListsTheAgentsAssetsWithTheirGroup()
        {
            const string asset = "2d0c1c6e-0000-4000-8000-0000000000a1";
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            {
                connection.Open();
                new SqlCommand(@"INSERT INTO EchoGroups (GroupID, [Default], Name, Status) VALUES ('2d0c1c6e-0000-4000-8000-000000000001', 0, 'Agent laptops', 1);
INSERT INTO tblAssets (AssetName, Domain, IPAddress, Assettype, LsAgentVersion) VALUES ('agentlaptop1', 'CORP', '192.0.2.31', -1, '8.1');
INSERT INTO EchoAssets (ID, Status, GroupID, AssetID) SELECT '" + asset + "', 1, '2d0c1c6e-0000-4000-8000-000000000001', MAX(AssetID) FROM tblAssets", connection).ExecuteNonQuery();
            }
            Assert.Matches("<tr data-assetid=\"" + asset + "\"\\s*>[\\s\\S]*?>agentlaptop1</a></td>\\s*<td>192.0.2.31</td>\\s*<td>Agent laptops</td>", _console.Get("/Assets/Echo/EchoAssets.aspx"));
            const string Table = "/Assets/Echo/Assets.aspx";
            Assert.Contains("id=\"assetstotal\" value=\"1\"", _console.Request(Table, "sort=3&order=asc&page=1&top=100&s1=1&s2=agentlaptop&s7=", out _, out _));
            Assert.Contains("id=\"assetstotal\" value=\"0\"", _console.Request(Table, "sort=3&order=asc&page=1&top=100&s1=2&s2=agentlaptop", out _, out _));
        }
    }
}
