using System;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// Software Authorization's ratings and Active-X list, and Reports' "Changes By Type", as their scripts request
    /// them; the software and the history rows are put in the database as the scans write them.
    /// </summary>
    [Collection("web console")]
    public class SoftwareAndHistoryTests
    {
        private const string Software = "/Software/Authorization/AuthorActions.aspx?action=getsoftware&sEcho=1&iDisplayStart=0&iDisplayLength=100&iSortCol_0=3&sSortDir_0=desc&sSearch=&sSearch_1=Paint+Lab&sSearch_2=&sSearch_4=";
        private readonly WebConsole _console;

        public SoftwareAndHistoryTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void SoftwareIsRatedTheActiveXListDeletesAndChangesByTypeShowsEachKindOfChange()
        {
            int asset = Convert.ToInt32(Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Scanserver) VALUES ('HIST-PC', 'HIST-PC', -1, 'vm'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            int soft = Convert.ToInt32(Sql("INSERT INTO Asset.SoftwareUni (SoftwareName, SoftwarePublisher, Approved, OSType) VALUES ('Paint Lab', 'Contoso', 0, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            Sql("INSERT INTO jlo.Software (AssetID, SoftID, SoftwareVersion, Lastchanged, MSI) VALUES (" + asset + ", " + soft + ", '1.0', GETDATE(), 0)");
            string page = _console.Get("/Software/Authorization/Default.aspx");
            string token = "&__RequestVerificationToken=" + Uri.EscapeDataString(Regex.Match(page, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);

            Assert.Matches("\\{\"0\":\"1\",\"1\":\"Paint Lab\",\"2\":\"Contoso\",\"3\":\"1\",\"4\":\"<a class=\\\\\"approvedaction\\\\\"[^}]*\"DT_RowId\":\"" + soft + "\"\\}", _console.Get(Software + "&save="));
            Assert.StartsWith("\"<a class=\\\"approvedaction\\\" rel=\\\"1\\\"", Post("/Software/Authorization/AuthorActions.aspx?action=setapproved", "val=1&rowid=" + soft + token));
            string software = "/softcomp.aspx?AssetID=" + asset + "&maindet=software";
            Assert.Contains("images/ok.png\" title=\"Approved\"", _console.Get(software));
            _console.Get(Software + "&save=deny");
            Assert.Contains("images/nok.png\" title=\"Not approved\"", _console.Get(software));

            Post("/Software/Authorization/ActivexActions.aspx?action=frmaddactivex", "__VIEWSTATE=&guid=%7BAB12%7D&remark=Viewer" + token);
            Assert.Contains("axis=\"guid\">{AB12}</td>", _console.Get("/Software/Authorization/Default.aspx"));
            Post("/Software/Authorization/ActivexActions.aspx", "guid=%7BAB12%7D&Remark=Viewer&originalvalue=&row_id=%7BAB12%7D&chksm=1&action=deltblSafeguid" + token);
            Assert.DoesNotContain("{AB12}", _console.Get("/Software/Authorization/Default.aspx"));

            int uni = Convert.ToInt32(Sql("INSERT INTO tblsoftwareuni (softwarename, SoftwarePublisher, approved, ostype) VALUES ('Hist Tool', 'Contoso', 0, 'Windows'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            Sql("INSERT INTO tblSoftwareHist (AssetID, softwareVersion, Action, softid, lastchanged) VALUES (" + asset + ", '2.0', 1, " + uni + ", '2026-01-02'); " +
                "INSERT INTO tblmonitorhist (AssetID, lastchanged) VALUES (" + asset + ", '2026-01-03')");
            string changes = _console.Get("/Report/report.aspx?det=changes&page=software");
            Assert.Contains("Report/report.aspx?det=changes&page=monitor\"", changes);
            Assert.Contains("ReportJson.aspx?det=changes&%40item=software&top=100&page=1", changes);
            Assert.Contains("[\"" + asset + "\",\"HIST-PC\",\"Hist Tool\",\"2.0\",\"Contoso\",\"\",\"Added\",", Post("/ReportJson.aspx?det=changes&%40item=software&top=100&page=1", ""));
            Assert.Contains("[\"" + asset + "\",\"HIST-PC\",", Post("/ReportJson.aspx?det=changes&%40item=monitor&top=100&page=1", ""));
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
