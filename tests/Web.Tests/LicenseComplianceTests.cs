using System;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    [Collection("web console")]
    public class LicenseComplianceTests
    {
        private readonly WebConsole _console;

        public LicenseComplianceTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void TheSqlServerAndOperatingSystemCompliancePagesShowTheirLicenceTypesAndTables()
        {
            string sql = _console.Get("/Software/licenses/licensecalcsql.aspx");
            Assert.Contains("Missing licenses", sql);
            Assert.Contains("Per Core", sql);
            Assert.Contains("id=\"tbloscomputers\"", _console.Get("/Software/licenses/licensecalcOS.aspx"));
        }

        [Fact]
        public void OperatingSystemAndSqlServerLicencesAreAddedShownOnTheCompliancePagesAndDeleted()
        {
            // A Windows computer running SQL Server, as the scans store it.
            Sql("INSERT INTO tsysOS (OScode, OSname, Sortorder) VALUES ('6.1.lic', 'Win Lic', 40)");
            int asset = Convert.ToInt32(Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Scanserver, OScode, Version) VALUES ('LIC-PC1', 'LIC-PC1', -1, 'vm', '6.1.lic', '7.1'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            Sql("INSERT INTO tblAssetCustom (AssetID, State) VALUES (" + asset + ", 1); INSERT INTO sql_server (AssetId, DisplayVersion, SkuName, ServiceName, SqlAuthenticationMode, IsClustered) VALUES (" + asset + ", 'SQL Server 2019', 'Lab Edition', 'MSSQLSERVER', 1, 0)");
            const string Actions = "/Software/licenses/LicenseActions.aspx";
            string token = "&__RequestVerificationToken=" + Uri.EscapeDataString(Regex.Match(_console.Get("/Software/licenses/WindowsLicenses.aspx"), "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);

            Assert.Contains("name=\"OS\"", _console.Get(Actions + "?action=addos&id=-1&isLoad=true"));
            string os = Regex.Match(Post(Actions + "?action=addos&id=-1", "OS=Win+Lic&chksm=101010" + token), "\"AddedRows\":\\[\\[\"Win Lic\",\"(\\d+)\"").Groups[1].Value;
            Assert.True(os != "", "no OS licence added");
            Assert.Matches("axis=\"softwareName\">Win Lic</td>\\s*<td class=\"dummy\" axis=\"LicenseidID\">" + os + "</td>", _console.Get("/Software/licenses/WindowsLicenses.aspx"));
            Assert.Contains("<td>Win Lic</td><td>7.1</td><td>1</td>", _console.Get(Actions + "?action=getossoftware&id=" + os));
            Assert.Contains("<tr><td>Win Lic</td><td>7.1</td><td>1</td><td>Win Lic</td></tr>", _console.Get("/Software/licenses/licenses/data.aspx?module=2"));
            Assert.Contains("<td>LIC-PC1</td>", _console.Get("/Software/licenses/Software/licenses/data.aspx?module=2&ajax=true&family=Win%20Lic%20%20%20%20&version=7.1"));

            Assert.Contains("<option value=\"1\">Per Server</option>", _console.Get(Actions + "?action=addsqllicense&id=-1&isLoad=true"));
            string sql = Regex.Match(Post(Actions + "?action=addsqllicense&id=-1", "Name=Lab+group&LicenseTypeID=1&PricePerServer=900&PricePerTerm=0&Term=0&LicenseOwner=IT&LicenseContact=Ann" + token),
                "\"AddedRows\":\\[\\[\"Lab group\",\"(\\d+)\"").Groups[1].Value;
            Assert.True(sql != "", "no SQL Server licence added");
            Assert.Contains("<option value=\"" + asset + "\">LIC-PC1 (SQL Server 2019 Lab Edition)</option>", _console.Get(Actions + "?action=addsqlserver&id=" + sql + "&isLoad=true"));
            Assert.Contains("[[\"LIC-PC1\",\"SQL Server 2019 Lab Edition\",\"" + asset + "\",\"" + sql + "\"]]", Post(Actions + "?action=addsqlserver&id=" + sql, "asset=" + asset + token));
            Assert.Contains("\"Error\":false", Post(Actions + "?action=addsqlorder&id=" + sql, "OrderDate=&OrderNumber=PO-7&ServersPurchased=1&UnitsPurchased=0&Price=900" + token));
            Assert.Contains("<td axis=\"OrderNumber\">PO-7</td>", _console.Get(Actions + "?action=getsqlorders&id=" + sql));

            // Per server: 900 a server, one server in use and one purchased, with its SQL Server.
            Assert.Matches("<strong>Lab group</strong></td>\\s*<td[^>]*>[^<]*900.00</td>\\s*<td[^>]*>1</td>\\s*<td[^>]*>1</td>[\\s\\S]*?SQL Server 2019 Lab Edition</a> \\(1\\)",
                _console.Get("/Software/licenses/licensecalcSQL.aspx"));
            Assert.Contains("<ss:Data ss:Type=\"String\">Lab group</ss:Data>", _console.Get("/exportlicenses.aspx?type=sql"));

            Post(Actions, "Name=Lab+group&LicenseID=" + sql + "&originalvalue=&chksm=1&action=delsqllicense" + token);
            Post(Actions, "softwareName=Win+Lic&LicenseidID=" + os + "&originalvalue=&chksm=1&action=delosLicense" + token);
            Assert.DoesNotContain("Lab group", _console.Get("/Software/licenses/licensecalcSQL.aspx"));
            Assert.DoesNotContain("Win Lic", _console.Get("/Software/licenses/WindowsLicenses.aspx"));
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(1) FROM tblSQLLicenseServers WHERE AssetID = " + asset)));
        }

        private string Post(string path, string form)
        {
            string body = _console.Request(path, form, out HttpStatusCode status, out _);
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
