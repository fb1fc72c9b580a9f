using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the cloud scanning targets. Each kind has its own table, named as the scanning
    /// service's EF maps name it; the columns are read under the model's property names.
    /// </summary>
    public class ScanningTargetRepository
    {
        // The names the columns are read under, in order; declared before the targets below,
        // whose constructors use them.
        private static readonly string[] Aliases = { "Id", "Enabled", "LastScanned", "ScanNow", "ErrorText", "ServerName", "ScheduleId", "Description", "CloudId", "Code", "Name", "RegionId" };

        public static readonly ScanningTargetRepository AwsRegions = new ScanningTargetRepository(
            "dbo.AWSScanningRegions t LEFT OUTER JOIN dbo.AwsRegion r ON r.ID = t.Region_Id",
            "t.Id, t.Enabled, t.LastScan, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleID, t.Description, t.CloudId, r.Code, r.Name, t.Region_Id", "t.ServerName", "r.Name");

        public static readonly ScanningTargetRepository Office365 = new ScanningTargetRepository("tecit.tblSSOffice365 t",
            "t.Id, t.Enabled, t.LastScanned, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleId, t.Description, t.CloudId", "t.ServerName", "t.Description");

        public static readonly ScanningTargetRepository Azure = new ScanningTargetRepository("dbo.AzureScanningTargets t",
            "t.Id, t.Enabled, t.LastScan, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleID, t.Description, t.CloudId, t.Name", "t.ServerName", "t.Name");

        public static readonly ScanningTargetRepository Intune = new ScanningTargetRepository("dbo.IntuneScanningTarget t",
            "t.ID, t.Enabled, t.Lastscanned, t.ScanNow, t.Errortext, t.ServerName, t.scheduleId, t.Description, t.cloudId", "t.ServerName", "t.Description");

        public static readonly ScanningTargetRepository AirWatch = new ScanningTargetRepository("EZC3.lscs_ScanningTargetAirWatch t",
            "t.ID_32164e6d, t.OPT_5a80d6e8, t.DTE_3a44a0aa, t.FLA_2e57e595, t.DES_29af021d, t.PTR_342afb8c, t.PTR_4340a317, t.CDT_240fa8ba, t.CDT_380819a6", "t.PTR_342afb8c", "t.CDT_240fa8ba");

        public static readonly ScanningTargetRepository ChromeOs = new ScanningTargetRepository("qtpluginLc_d.Yk t",
            "t.Id, t.Enabled, t.LastScanned, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleId, t.Description, t.CloudId", "t.ServerName", "t.Description");

        public static readonly ScanningTargetRepository Sccm = new ScanningTargetRepository("Sccm.ScanningTargets t",
            "t.Id, t.Enabled, t.LastScanned, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleId, t.Description, t.CloudId, t.Name", "t.ServerName", "t.Name");

        private readonly string _from;
        private readonly string _select;
        private readonly string _serverColumn;
        private readonly string _orderColumn;
        private readonly string _idColumn;

        /// <summary>
        /// The scan queue (tsysScanQueue): the assets, ranges and hosts that a scanning server is
        /// asked to scan (or wake) at once; a target's id is its Scantarget.
        /// </summary>
        public ScanningTargetRepository() : this("tsysScanQueue t", "t.Scantarget", "t.servername", "t.Scantarget")
        {
        }

        private ScanningTargetRepository(string from, string columns, string serverColumn, string orderColumn)
        {
            _from = from;
            _serverColumn = serverColumn;
            _orderColumn = orderColumn;
            string[] parts = columns.Split(',');
            _idColumn = parts[0].Trim();
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = parts[i].Trim() + " AS " + Aliases[i];
            }
            _select = string.Join(", ", parts);
        }

        /// <summary>
        /// The targets scanned by the given scanning server; all targets when server is empty.
        /// </summary>
        public DataTable GetTargets(string server)
        {
            return DB.ExecuteDataset("SELECT " + _select + " FROM " + _from + " WHERE @server = '' OR " + _serverColumn + " = @server ORDER BY " + _orderColumn,
                DB.NewDBParameter("@server", server ?? ""));
        }

        /// <summary>
        /// The target with this id (no row when there is none).
        /// </summary>
        public DataTable GetTarget(int id)
        {
            return DB.ExecuteDataset("SELECT " + _select + " FROM " + _from + " WHERE " + _idColumn + " = @id", DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Asks a scanning server (any server when empty) to handle a target: type 1 rescan an
        /// asset, 2 fully rescan an asset, 5 wake an asset on LAN (the scanning service's queue
        /// types).
        /// </summary>
        public void QueueScan(string server, int type, string target)
        {
            DB.ExecuteNonQuery("INSERT INTO tsysScanQueue (Servername, Type, Scantarget) VALUES (@server, @type, @target)",
                DB.NewDBParameter("@server", server ?? ""), DB.NewDBParameter("@type", type), DB.NewDBParameter("@target", target));
        }
    }
}
