using System;
using System.Data;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Logging;

/// <summary>
/// Records the licence the service starts with in the database log, so that the console shows
/// which licence each scan server ran under.
/// </summary>
internal static class DbLicenseLogging
{
    public static void LogToDb(IScanConfig scanConfig, IDbConnection connection)
    {
        try
        {
            ILicense license = scanConfig.LicenseCache?.License;
            if (license == null)
            {
                DbLogging.LogToDB(ScanningErrorType.Info, "No licence loaded", scanConfig.ThisServer);
                return;
            }

            DbLogging.LogToDB(ScanningErrorType.Info,
                $"Licence: {license.Type}, status {license.Status}, scan servers allowed {license.GetScanServerLimit()}" +
                (license.IsOverAssetLimit(connection) ? ", over the asset limit" : string.Empty),
                scanConfig.ThisServer);
        }
        catch (Exception ex)
        {
            Logging.DBG(ex, "Error logging the licence to the database");
        }
    }
}
