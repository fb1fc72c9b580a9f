using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.WindowsCluster;
using PrineMex.Utilities.Logging;

namespace Ralvorix.Scanning.PowerShell
{
    /// <summary>
    /// Reads event logs of a remote host with Get-WinEvent over PowerShell remoting (WS-Management, port 5985).
    /// </summary>
    public class PowerShellManager : IPowerShellManager
    {
        private const string HyperVLogName = "Microsoft-Windows-Hyper-V-VMMS-Admin";
        private const string ClusterLogName = "Microsoft-Windows-FailoverClustering/Operational";
        private const string NoMatchingEvents = "NoMatchingEventsFound";

        // The events the log managers turn into changes of virtual machines (see LogHelper); each log holds only some.
        private static readonly int[] EventIds = { 605, 610, 1159, 1641, 13002, 20413, 22052 };

        public IEnumerable<HyperVLog> ScanHyperVLogs(string target, DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogsScan, SystemCredential credential, List<string> errors)
        {
            return ReadEvents(target, HyperVLogName, EventIds, lastHyperVLogScanDate, startCurrentHyperVLogsScan, credential, errors)
                .Select(e => new HyperVLog
                {
                    EventId = e.Id,
                    EventTimeCreated = e.TimeCreated,
                    EventLevelId = e.Level,
                    MessageContent = e.Message
                }).ToList();
        }

        public IEnumerable<WindowsClusterLog> ScanWindowsClusterHyperVLog(string target, DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogsScan, SystemCredential credential, List<string> errors)
        {
            return ReadEvents(target, ClusterLogName, EventIds, lastWindowsClusterLogScanDate, startCurrentWindowsClusterLogsScan, credential, errors)
                .Select(e => new WindowsClusterLog
                {
                    EventId = e.Id,
                    EventTimeCreated = e.TimeCreated,
                    EventLevelId = e.Level,
                    MessageContent = e.Message
                }).ToList();
        }

        private static List<WinEvent> ReadEvents(string target, string logName, int[] eventIds, DateTime? from, DateTime until, SystemCredential credential, List<string> errors)
        {
            var events = new List<WinEvent>();
            try
            {
                var password = new SecureString();
                foreach (var c in credential.Password)
                    password.AppendChar(c);
                var connection = new WSManConnectionInfo(new Uri($"http://{target}:5985/wsman"), "http://schemas.microsoft.com/powershell/Microsoft.PowerShell", new PSCredential(credential.Username, password));

                using (var runspace = RunspaceFactory.CreateRunspace(connection))
                {
                    runspace.Open();
                    using (var shell = System.Management.Automation.PowerShell.Create())
                    {
                        shell.Runspace = runspace;
                        var filter = new Hashtable { { "LogName", logName }, { "Id", eventIds }, { "EndTime", until } };
                        if (from.HasValue)
                            filter.Add("StartTime", from.Value);
                        shell.AddCommand("Get-WinEvent").AddParameter("FilterHashtable", filter);

                        Collection<PSObject> results = shell.Invoke();
                        foreach (var error in shell.Streams.Error.Where(e => e.FullyQualifiedErrorId == null || !e.FullyQualifiedErrorId.StartsWith(NoMatchingEvents, StringComparison.Ordinal)))
                            errors.Add($"{target}: {error}");

                        events.AddRange(results.Where(r => r != null).Select(r => new WinEvent
                        {
                            Id = Convert.ToInt32(r.Properties["Id"]?.Value, CultureInfo.InvariantCulture),
                            TimeCreated = Convert.ToDateTime(r.Properties["TimeCreated"]?.Value, CultureInfo.InvariantCulture),
                            Level = Convert.ToInt32(r.Properties["Level"]?.Value ?? 0, CultureInfo.InvariantCulture),
                            Message = r.Properties["Message"]?.Value as string
                        }));
                    }
                }
            }
            catch (Exception ex) when (ex is RuntimeException || ex is UriFormatException || ex is InvalidCastException || ex is FormatException)
            {
                Logging.LogSection(LogSection.SCAN, LogLevel.Debug, ex, $"Reading {logName} on {target} failed");
                errors.Add($"{target}: {ex.Message}");
            }
            return events;
        }

        private class WinEvent
        {
            public int Id { get; set; }

            public DateTime TimeCreated { get; set; }

            public int Level { get; set; }

            public string Message { get; set; }
        }
    }
}
