using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// A report alert configured on the e-mail alerts page, through the calls its script makes, is taken up by the
    /// service's report mailing: on a trial install its licence check refuses the export, and the page shows why.
    /// </summary>
    [Collection("web console")]
    public class ReportAlertTests
    {
        private readonly WebConsole _console;

        public ReportAlertTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void ScheduledReportAlertShowsTheServicesLicenceRefusal()
        {
            const string actions = "/configuration/Emailalerts/Emailactions.aspx";
            string page = _console.Get("/configuration/Emailalerts/default.aspx");
            Assert.Contains("var isExportAllowed = {\"IsAllowed\":false,\"Message\":", page);
            string server = Regex.Match(page, "name=\"uscanserver\" value=\"([^\"]+)\"").Groups[1].Value;
            string saved = _console.Request("/Report/EditReportActions.aspx?action=savereport", "title=Alerted%2520report&det=&query=SELECT+tsysAssetTypes.AssetTypename+FROM+tsysAssetTypes", out _, out _);
            string report = Regex.Match(saved, "\"Det\":\"([^\"]+)\"").Groups[1].Value;

            Assert.Contains("\"" + report + "\",\"Alerted report\"", _console.Request("/configuration/Emailalerts/Mailreports.aspx?servername=" + server, "reportquery=" + report, out _, out _));
            Assert.Contains("\"Admins\",\"admin@example.com\"", _console.Request(actions + "?action=addmailgroup", "Mailgroup=Admins&Members=admin%40example.com", out _, out _));
            _console.Request(actions, $"Reportquery={report}&AlertType=true&ExportType=1&Mailgroup=Admins&action=SELECTedittsysreports", out _, out _);
            _console.Request("/configuration/Emailalerts/ServerMailOptions.aspx?action=savereportsetting&state=1", "scanserver=" + server, out _, out _);
            // The page's own licence check keeps "Send now" from a browser (isExportAllowed above); a time schedule
            // (made on the deployment schedules page, its first run a minute ago) is how the alert reaches the service.
            string schedule = Regex.Match(_console.Request("/deployment/ScheduleActions.aspx?action=addSchedule",
                "__VIEWSTATE=&name=Hourly&startTime=" + Uri.EscapeDataString(DateTime.Now.AddMinutes(-1).ToString("dd/MM/yyyy HH:mm:ss")) + "&executionMode=Interval&repeatDays=0&repeatHours=1&repeatMins=0", out _, out _),
                "\"AddedRows\":\\[\\[\"[^\"]*\",\"(\\d+)\"").Groups[1].Value;
            Assert.NotEmpty(schedule);
            _console.Request(actions + "?action=addalerttimeschedules&reportquery=" + report, "selectedtimeschedules=" + schedule, out _, out _);

            string errors = "";
            Assert.True(SpinWait.SpinUntil(() => (errors = _console.Get(actions + "?action=getexportreporterrors")).Contains($"[\"{report}\",\"In trial mode, you can&#39;t export data. on "), 90000),
                errors);
        }
    }
}
