using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace LS
{
    /// <summary>
    /// Where a scanning server's option lives: a column of its AsServers row, which the
    /// scanning service reads (PrineMex.DL's AsServerMap). The server options page names options
    /// by its own names; those the service stores under another column name are mapped here, the
    /// others are columns of the same name. Options of the whole installation live in the one
    /// row of tsysconfig, where the service reads them.
    /// </summary>
    internal static class ServerConfigColumns
    {
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ScanADDisabled", "SaddComp" },
            { "ScanADDisabledUser", "SaddUser" },
            { "ScanADLastLogon", "ScanLastLogon" },
            { "MakeNonActiveActive", "Makeactive" },
            { "SetNonActiveIfNotSeenInLastXDays", "NaCompDays" },
            { "DelAssetsNotADFoundInLastXDays", "DelCompDays" },
            { "DelAssetsNotADFoundInLastXDays_AssetRadar", "DelAssetRadarDays" },
            { "SetNonActiveIfNotSeenInLastXDays_AssetRadar", "NonActiveAssetRadarCompDays" },
            { "SetNonActiveIfNotSeenInLastXDays_AssetRadar_UnknownOnly", "NonActiveAssetRadarCompUnknownOnlyDays" },
            { "DelAssetsNotADFoundInLastXDays_AssetRadar_UnknownOnly", "DelAssetRadarCompUnknownOnlyDays" },
            { "ScanADRMOADCOMP", "RmadComp" },
            { "ScanADNAADCOMP", "NaadComp" },
            { "ScanADRMOADCOMPDIS", "RmdiComp" },
            { "ScanADNAOADCOMPDIS", "NadiComp" },
            { "ScanADRAADCOMP", "RefRadComp" },
            { "ScanADDELSCCM", "DelSccmComp" },
            { "SCCMAssetsNotSCCMScanedInDays", "DelSccmDataDays" },
            { "ScanADRMOADUSER", "RmadUser" },
            { "ScanADRMOADUSERDIS", "RmdiUser" },
            { "ScanADRAADUSER", "RefRadUsers" },
            { "DelHistoryInDays", "DelHistDays" },
            { "DelEventsInDays", "DelEventDays" },
            { "DelSyslogInDays", "DelSysLogDays" },
            { "DellogonInfoInDays", "DelLogonInfo" },
            { "DelUptimeInDays", "DelUptimeDays" },
            { "DelDeploymentLogInDays", "DelDeploymentLogDays" },
            { "DelAssetRadarLogsDays", "DelAssetRadarLogDays" },
            { "ProxyInUse", "EnableProxy" },
            { "ProxyServer", "ProxyName" },
            { "UseProxyAuthentication", "EnableProxyAuth" },
            { "ProxyUsername", "ProxyLogin" },
            { "ScanWarranty", "EnableWarrantyScanning" },
            { "ScanNEvents_Warning", "EvWarning" },
            { "ScanNEvents_Information", "EvInfo" },
            { "ScanNEvents_SuccessAudit", "EvSuccess" },
            { "ScanNEvents_FailureAudit", "EvFailure" },
            { "ListenPort", "Listenport" },
            { "Threads", "ConcurrentThreads" },
            { "IPThreads", "IpScanThreads" },
            { "ScanRenamedComputerDetection", "RenamedComputerDetection" },
            { "EnableFallbackScanning", "DoFallbackScanning" },
            { "KeepScanLogsDays", "ScanHistoryDays" }
        };

        private static readonly Dictionary<string, string> InstallationColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "UseFileEncyption", "UseFileEncryption" }
        };

        private static readonly Regex Identifier = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>
        /// The query of the option's value for the server @servername.
        /// </summary>
        public static string Select(string option)
        {
            string column;
            return InstallationColumns.TryGetValue(option ?? "", out column)
                ? "SELECT [" + column + "] FROM tsysconfig"
                : "SELECT [" + For(option) + "] FROM AsServers WHERE Servername = @servername";
        }

        /// <summary>
        /// The statement that stores @value as the option of the server @servername.
        /// </summary>
        public static string Update(string option)
        {
            string column;
            return InstallationColumns.TryGetValue(option ?? "", out column)
                ? "UPDATE tsysconfig SET [" + column + "] = @value"
                : "UPDATE AsServers SET [" + For(option) + "] = @value WHERE Servername = @servername";
        }

        private static string For(string option)
        {
            string column;
            if (!Columns.TryGetValue(option ?? "", out column))
            {
                column = option ?? "";
            }
            if (!Identifier.IsMatch(column))
            {
                throw new ArgumentException("Not a server option: " + option);
            }
            return column;
        }
    }
}
