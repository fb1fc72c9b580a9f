using System;
using System.Collections.Generic;
using Ralvorix.Scanning.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.ISA.HyperV;

using PrineMex.Utilities.Logging;

namespace PrineMex.SA.HyperV
{

    /// <summary>
    /// Manages general logic related with HyperV Logs Scan
    /// </summary>
    public class HyperVLogClient : PowershellClient, IHyperVLogClient
    {

        #region Constructor

        /// <summary>
        /// Constructor </summary>
        /// <param name="powerShellManager">PowerShell Manager</param>
        /// <exception cref="ArgumentNullException">If manager is null</exception>
        public HyperVLogClient(IPowerShellManager powerShellManager)
        {
            // The manager runs every remote command, so a missing one fails here at construction
            // instead of during a scan.
            this._powerShellManager = powerShellManager ?? throw new ArgumentNullException(string.Format("{0} cannot be null.", nameof(powerShellManager)));
        }
        #endregion

        #region Class Members

        private readonly IPowerShellManager _powerShellManager;

        #endregion

        #region Public Methods

        #region Hyper-V

        /// <summary>
        /// Scans Hyper-V logs
        /// </summary>
        /// <param name="target">HyperV scanning target</param>
        /// <param name="credentials">credentials with access to remote HyperV</param>
        /// <param name="hyperVHostAsset">HyperV asset</param>
        /// <param name="lastHyperVLogScanDate">Last date a HyperV Logs scan was successfully performed </param>
        /// <param name="startCurrentHyperVLogsScan">Date where the current HyperV Logs scan started </param>
        /// <returns>HyperV scan result</returns>
        public HyperVLogScanResult ScanHyperVLogs(string target, List<SystemCredential> credentials, Asset hyperVHostAsset, DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogsScan)
        {
            // A result is always returned, never null; callers check ScanningTargetErrors rather
            // than catching exceptions for these cases.
            HyperVLogScanResult result = new HyperVLogScanResult();
            string msgLog;
            //we need to check if we have credentials to use
            if (credentials.Count == 0)
            {
                // An empty list means no credential is stored for this host at all, which is
                // reported differently from stored credentials that are all unusable.
                msgLog = string.Format("Could not find credentials in database for hyper-v host id: {0}, ip: {1}. Will skip hyper-v scan for this host", hyperVHostAsset.Id, hyperVHostAsset.AssetUnique);

                Log(msgLog);
                result.ScanningTargetErrors.Add(msgLog);
                return result;
            }

            foreach (SystemCredential credential in credentials)
            {
                Log("Trying credential: " + credential.Name + " to scan hyper-v host");

                //username and password are required
                if (string.IsNullOrEmpty(credential.Username) || string.IsNullOrEmpty(credential.Password))
                {
                    Log("Skipping credential: " + credential.Name + " to scan hyper-v host");
                    //continue with the next credentials, if any
                    continue;
                }
                // Failures are left in ScanningTargetErrors by the manager.
                int errorCountBefore = result.ScanningTargetErrors.Count;
                result.Logs.AddRange(_powerShellManager.ScanHyperVLogs(target, lastHyperVLogScanDate, startCurrentHyperVLogsScan, credential, result.ScanningTargetErrors));

                // A call that returns logs or reports no new error ends the loop, and the errors of
                // the credentials tried before are dropped; otherwise the next credential is tried.
                if (result.Logs.Count > 0 || result.ScanningTargetErrors.Count == errorCountBefore)
                {
                    result.ScanningTargetErrors.RemoveRange(0, errorCountBefore);
                    return result;
                }
            }
            //no credentials that worked for us to do the scanning
            result.ScanningTargetErrors.Add("There are no credentials that work. ");

            // Reached only when every credential lacked a username or a password or failed, so
            // Logs stays empty and the error list holds their errors and the generic message.
            return result;
        }

        #endregion

        #endregion

        #region Private Methods

        #region Logging

        /// <summary>
        /// Writes message in log file
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="ex">exception to log</param>
        /// <param name="logLevel">logging level</param>
        private static void Log(string message, Exception ex = null, LogLevel logLevel = LogLevel.Debug)
        {
            // All messages go to the HYPERV_SCAN section at Debug level unless a caller passes
            // another level.
            Logging.LogSection(LogSection.HYPERV_SCAN, logLevel, ex, message);
        }
        #endregion
        #endregion

    }
}
