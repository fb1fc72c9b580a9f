/*
 * Inserts one row per scan into tblScanHistory through the IDB helper, on a connection supplied by
 * the caller. Both overloads skip the insert when this server's ScanHistoryDays is negative. The
 * first takes data from an IAsset and the service's database time and logs failures. The second
 * takes explicit values and ignores failures without logging.
 */
using System;
using System.Data;
using Ralvorix.Scanning;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL
{
    public class ScanHistory : IScanHistory
    {
        private readonly IDB _db;
        private readonly IScanConfig _scanConfig;
        private readonly IDateTimeService _dateTimeService;

        public ScanHistory(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void LogScan(IAsset asset, IDbConnection conn)
        {
            // A negative ScanHistoryDays turns history off; zero still records.
            if (_scanConfig.TsysAsServersCache.ThisServer.ScanHistoryDays < 0)
                return;
            try
            {
                // The server number comes from _scanConfig.ThisServer, while the on/off check
                // reads the cached server record. The description goes through Left(500) before
                // insert.
                _db.ExecuteNonQuery(conn,
                    "INSERT INTO tblScanHistory(AssetId, LsServerNo, ScanType, ScanTypeDescription, ScanDate) VALUES(@AssetID, @ThisServer, @ScanMethod, @ScanMethodDescription, @CurrentDbDatetime)",
                    _db.NewDBParameter("@AssetID", asset.AssetID), _db.NewDBParameter("@ThisServer", _scanConfig.ThisServer),
                    _db.NewDBParameter("@ScanMethod", (int) asset.ScanMethod),
                    _db.NewDBParameter("@ScanMethodDescription", asset.ScanMethodDescription.Left(500)), _db.NewDBParameter("@CurrentDbDatetime", _dateTimeService.GetDatabaseDateTime()));
            }
            catch (Exception ex)
            {
                // Insert failures are logged with the asset and never reach the caller, so a scan
                // is not failed by its history row.
                Logging.Info(asset, ex);
            }
        }

        /// <summary>
        /// The caller supplies the timestamp, so several rows can share one database time. Any
        /// exception is ignored without logging.
        /// </summary>
        public void LogScan(int assetId, ScanMethod scanMethod, string scanMethodDescription, DateTime currentDbDateTime, IDbConnection conn)
        {
            if (_scanConfig.TsysAsServersCache.ThisServer.ScanHistoryDays < 0)
                return;
            try
            {
                _db.ExecuteNonQuery(conn,
                    "INSERT INTO tblScanHistory(AssetId, LsServerNo, ScanType, ScanTypeDescription, ScanDate) VALUES(@AssetID, @ThisServer, @ScanMethod, @ScanMethodDescription, @CurrentDbDatetime)",
                    _db.NewDBParameter("@AssetID", assetId), _db.NewDBParameter("@ThisServer", _scanConfig.ThisServer),
                    _db.NewDBParameter("@ScanMethod", (int) scanMethod),
                    _db.NewDBParameter("@ScanMethodDescription", scanMethodDescription.Left(500)),
                    _db.NewDBParameter("@CurrentDbDatetime", currentDbDateTime));
            }
            catch (Exception)
            {
            }
        }
    }
}
