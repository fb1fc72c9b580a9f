/*
 * Fetches Hyper-V related Windows Cluster event logs from one target through the PowerShell
 * manager, trying the supplied credentials in order until one call returns logs or adds no error.
 * Errors gathered along the way go into the result, and log lines go to the WindowsCluster logging
 * section.
 */
using PrineMex.Domain;
using PrineMex.Domain.WindowsCluster;
using PrineMex.ISA.WindowsCluster;
using PrineMex.Utilities.Logging;
using Ralvorix.Scanning.PowerShell;
using System;
using System.Collections.Generic;

namespace PrineMex.SA.WindowsCluster
{
    public class WindowsClusterLogClient : PowershellClient, IWindowsClusterLogClient
    {
        private readonly IPowerShellManager _powerShellManager;

        public WindowsClusterLogClient(IPowerShellManager powerShellManager)
        {
            // A null manager fails at construction with ArgumentNullException.
            _powerShellManager = powerShellManager ?? throw new ArgumentNullException(nameof(powerShellManager));
        }

        public WindowsClusterLogScanResult ScanWindowsClusterHyperVLogs(string target, List<SystemCredential> credentials, WindowsClusterNode windowsClusterNode, DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogsScan)
        {
            WindowsClusterLogScanResult scanResult = new WindowsClusterLogScanResult();

            // An empty list returns at once with a single error; building the message reads
            // windowsClusterNode.Asset, so the node must carry its asset.
            if (credentials.Count == 0)
            {
                string message = $"No credentials were provided for Windows host with ID '{windowsClusterNode.AssetId}' and hostname '{windowsClusterNode.Asset.AssetUnique}'. No logs could be scanned.";
                Log(message, null, LogLevel.Trace);
                scanResult.ScanningTargetErrors.Add(message);
                return scanResult;
            }

            foreach (SystemCredential systemCredential in credentials)
            {
                Log($"Fetching Windows Cluster events with credential {systemCredential.Name}.", null, LogLevel.Trace);

                // Skipped credentials add no error, so if every credential is skipped the loop
                // ends and only the final error is reported.
                if (string.IsNullOrEmpty(systemCredential.Username) || string.IsNullOrEmpty(systemCredential.Password))
                {
                    Log("Missing username or password, skipping credential.", null, LogLevel.Trace);
                    continue;
                }

                int errorCountBefore = scanResult.ScanningTargetErrors.Count;
                scanResult.Logs.AddRange(_powerShellManager.ScanWindowsClusterHyperVLog(target, lastWindowsClusterLogScanDate, startCurrentWindowsClusterLogsScan, systemCredential, scanResult.ScanningTargetErrors));

                // A call that returns logs or reports no new error ends the loop, and the errors of
                // the credentials tried before are dropped; otherwise the next credential is tried.
                if (scanResult.Logs.Count > 0 || scanResult.ScanningTargetErrors.Count == errorCountBefore)
                {
                    // Example: the first credential adds two errors and no logs, then the second
                    // returns logs; errorCountBefore is 2, so those two are removed and any errors
                    // from the successful call stay.
                    scanResult.ScanningTargetErrors.RemoveRange(0, errorCountBefore);
                    return scanResult;
                }
            }
            // Reached when no call succeeded; every error collected from the tried credentials is
            // kept ahead of this message.
            scanResult.ScanningTargetErrors.Add($"Unable to fetch Windows Cluster events with any available credential.");
            return scanResult;
        }

        private static void Log(string message, Exception exception, LogLevel logLevel)
        {
            Logging.LogSection(LogSection.WindowsCluster, logLevel, exception, message);
        }
    }
}
