using System;
using System.Data;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;

namespace Ralvorix.Scanning.Extensions
{
    /// <summary>
    /// The per-section scan bookkeeping of an asset: whether a section is due (TsysWaittime) and
    /// when it was last scanned (TsysLastscan).
    /// </summary>
    public static class AssetExtensions
    {
        /// <summary>
        /// True when the section is enabled and its wait time has passed since its last scan; a
        /// section never scanned is due. An unknown section is not scanned.
        /// </summary>
        public static bool OkToScan(this IAsset asset, string section)
        {
            if (asset.TblWaitTime == null || !asset.TblWaitTime.TryGetValue(section.ToLowerInvariant(), out WaitTimeField waitTime))
            {
                return false;
            }

            if (!waitTime.Enabled)
            {
                return false;
            }

            if (asset.SectionLastScannedTimes == null || !asset.SectionLastScannedTimes.TryGetValue(waitTime.ID, out LastScannedField lastScanned))
            {
                return true;
            }

            return lastScanned.LastScan.AddDays(waitTime.WaitDays) <= DateTime.Now;
        }

        /// <summary>
        /// Records that the section was scanned now, having started at startTime: updates the
        /// asset's TsysLastscan row of the section, or inserts it on the first scan.
        /// </summary>
        public static void UpdateLastScan(this IAsset asset, string section, DateTime startTime, IDbConnection connection, IDB db)
        {
            try
            {
                int id = asset.TblWaitTime[section.ToLowerInvariant()].ID;
                string cmdText = asset.SectionLastScannedTimes.ContainsKey(id)
                    ? "update TsysLastscan set lasttime=@lasttime,scantime=@scantime where AssetID =@AssetID and CFGcode=@cfgcode"
                    : "INSERT INTO TsysLastscan (AssetID, CFGcode, lasttime, Scantime) VALUES (@AssetID, @cfgcode, @lasttime, @scantime)";
                DateTime now = DateTime.Now;
                asset.SectionLastScannedTimes[id] = new LastScannedField(now, now.Subtract(startTime).TotalSeconds);
                db.OpenConn(connection);
                using (var command = db.NewDbCommand(cmdText, connection))
                {
                    db.AddParameterWithValue(command, "@lasttime", now);
                    db.AddParameterWithValue(command, "@AssetID", asset.AssetIdNumeric);
                    db.AddParameterWithValue(command, "@cfgcode", id);
                    db.AddParameterWithValue(command, "@scantime", asset.SectionLastScannedTimes[id].ScanTime);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, "Error updating last scan of section " + section + " for " + asset.LoggingDescription);
            }
        }
    }
}
