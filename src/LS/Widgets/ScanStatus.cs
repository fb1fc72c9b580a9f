using System;
using System.Data;
using System.Globalization;

namespace LS.Widgets
{
    /// <summary>
    /// The scan status widget: per scanning server the assets (scans by name) and IP addresses
    /// being scanned and waiting in its queue, and the database's size against the size limit of
    /// an Express edition (10 GB): a bar of 140 pixels, red above 90 %.
    /// </summary>
    public static class ScanStatus
    {
        private const long ExpressLimitMb = 10240;

        public static void Load(object sender, EventArgs e, ref bool Serverdown, ref long Totalsize, ref long Used, ref long Free, ref long Barsize, ref string Barcolor,
            ref DataTable DsScanqueue, ref bool AssetRecommedation, ref bool ShowSizeWarning)
        {
            DsScanqueue = DB.ExecuteDataset(@"SELECT s.Servername AS servername,
    (SELECT COUNT(*) FROM tsysCurrentScans c WHERE c.Scanserver = s.Servername AND ISNULL(c.IPAddress, '') = '') AS cpuInprocess,
    (SELECT COUNT(*) FROM tsysScanQueue q WHERE q.servername = s.Servername AND q.Type IN (1, 2)) AS cpuinqueue,
    (SELECT COUNT(*) FROM tsysCurrentScans c WHERE c.Scanserver = s.Servername AND ISNULL(c.IPAddress, '') <> '') AS IPInprocess,
    (SELECT COUNT(*) FROM tsysScanQueue q WHERE q.servername = s.Servername AND q.Type IN (3, 4)) AS IPInqueue
FROM tsysASServers s ORDER BY s.Servername");
            Serverdown = !General.ScanServerAvailable();

            object used = DB.ExecuteScalar("SELECT SUM(CAST(size AS bigint)) * 8 / 1024 FROM sys.database_files WHERE type = 0");
            Used = used == null || used == DBNull.Value ? 0 : Convert.ToInt64(used, CultureInfo.InvariantCulture);
            object edition = DB.ExecuteScalar("SELECT CAST(SERVERPROPERTY('Edition') AS nvarchar(128))");
            bool express = edition != null && edition != DBNull.Value && edition.ToString().IndexOf("Express", StringComparison.OrdinalIgnoreCase) >= 0;
            Totalsize = express ? ExpressLimitMb : 0;
            Free = Totalsize > 0 ? Math.Max(0, Totalsize - Used) : 0;
            Barsize = Totalsize > 0 ? Math.Min(140, Used * 140 / Totalsize) : 0;
            ShowSizeWarning = Totalsize > 0 && Used * 100 > Totalsize * 90;
            Barcolor = ShowSizeWarning ? "diskred" : "diskblue";
            AssetRecommedation = express && WS.Reportaspx.GetActiveAssetCount() > 1000;
        }
    }
}
