using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// An IP range added in the scanning targets' add dialog (its form posted as the dialog posts it) shows in the
    /// scanning server's list of targets, its edit dialog (the list's link) stores a change, and the scanning service's
    /// range cache loads it.
    /// </summary>
    [Collection("web console")]
    public class ScanningTargetsTests
    {
        private const string Schedule = "&chMon=on&txtMon=12%3A00&txtTue=12%3A00&txtWed=12%3A00&txtThu=12%3A00&txtFri=12%3A00&txtSat=12%3A00&txtSun=12%3A00" +
            "&txtRecurr=1&minhourip=Minutes&savePingedId=on&SSHPort=22&SIPPort=5060&chksm=1";

        private readonly WebConsole _console;

        public ScanningTargetsTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void AddedIpRangeShowsInTheListAndTheServiceLoadsIt()
        {
            string server = Environment.MachineName.ToLowerInvariant();
            string actions = "/Scanning/ScanningMethods/ScanningServerActions.aspx?action=";
            string list = "/Scanning/ScanningMethods/ScanningTargets.aspx?server=" + server;
            // Each config refresh of the service logs the marker SQL of a credentials cache after it has loaded the ranges.
            int refreshes = Regex.Matches(_console.ServiceLog, "_-279181059").Count;

            Assert.Contains("id=\"addscanningtargetfrm\"", _console.Get(actions + "actaddscanningtarget&server=" + server));
            Assert.Contains("\"Error\":false", _console.Request(actions + "actaddscanningtarget&server=" + server, "__VIEWSTATE=&ScanningTarget=3" +
                "&txtIpStart=127.0.0.1&txtIpend=127.0.0.1&txtPingTimeout=2&Description=Added+range&enabledcheck=on" + Schedule, out _, out _));
            Assert.Matches("<td class=\"lock Targets\">127.0.0.1 - 127.0.0.1</td>\\s*<td class=\"lock Description\">Added range</td>", _console.Get(list));

            string edit = actions + "actEditScanTarget&type=3&UniqueInfo=127.0.0.1-127.0.0.1&Servername=" + server;
            Assert.Contains(">Added range</textarea>", _console.Get(edit));
            Assert.Contains("\"Error\":false", _console.Request(edit, "__VIEWSTATE=&IpStart=127.0.0.1&Ipend=127.0.0.1&PingTimeout=2" +
                "&Description=Edited+range&enabled=on" + Schedule, out _, out _));
            Assert.Matches("127.0.0.1 - 127.0.0.1</td>\\s*<td class=\"lock Description\">Edited range</td>", _console.Get(list));

            for (DateTime end = DateTime.UtcNow.AddMinutes(1); Regex.Matches(_console.ServiceLog, "_-279181059").Count < refreshes + 2 && DateTime.UtcNow < end; Thread.Sleep(1000))
            {
            }
            Assert.DoesNotContain("Error while refreshing config: IpScanRanges", _console.ServiceLog);
        }
    }
}
