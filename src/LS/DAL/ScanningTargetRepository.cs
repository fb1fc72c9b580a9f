using System;
using System.Collections.Generic;
using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads and writes the cloud scanning targets. Each kind has its own table, named as the scanning
    /// service's EF maps name it (the cloud sync writes them there); the columns are read under the model's
    /// property names. Their schedules are rows of ScanSchedules, their credentials are mapped in the table the
    /// cloud sync maps them in.
    /// </summary>
    public class ScanningTargetRepository
    {
        // The names the columns are read under, in order; declared before the targets below,
        // whose constructors use them.
        private static readonly string[] Aliases = { "Id", "Enabled", "LastScanned", "ScanNow", "ErrorText", "ServerName", "ScheduleId", "Description", "CloudId", "Code", "Name", "RegionId" };

        public static readonly ScanningTargetRepository AwsRegions = new ScanningTargetRepository(
            "dbo.AWSScanningRegions t LEFT OUTER JOIN dbo.AwsRegion r ON r.ID = t.Region_Id",
            "t.Id, t.Enabled, t.LastScan, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleID, t.Description, t.CloudId, r.Code, r.Name, t.Region_Id", "t.ServerName", "r.Name",
            "dbo.CredentialXAwsScanningSources", "CredID", "ComputerRegionID");

        public static readonly ScanningTargetRepository Office365 = new ScanningTargetRepository("tecit.tblSSOffice365 t",
            "t.Id, t.Enabled, t.LastScanned, t.ScanNow, t.ErrorText, t.ServerName, t.SchedID, t.Description, t.CloudId", "t.ServerName", "t.Description",
            "dbo.Office365Credential", "Credid", "ScanningTargetId");

        public static readonly ScanningTargetRepository Azure = new ScanningTargetRepository("dbo.AzureScanningTargets t",
            "t.Id, t.Enabled, t.LastScan, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleID, t.Description, t.CloudId, NULL, t.Name", "t.ServerName", "t.Name",
            "dbo.CustomCredentialXAzure", "Credid", "ScanningTargetId");

        public static readonly ScanningTargetRepository Intune = new ScanningTargetRepository("dbo.IntuneScanningTarget t",
            "t.ID, t.Enabled, t.Lastscanned, t.ScanNow, t.Errortext, t.ServerName, t.scheduleId, t.Description, t.cloudId", "t.ServerName", "t.Description",
            "dbo.IntuneCredential", "Credid", "ScanningTargetId");

        public static readonly ScanningTargetRepository AirWatch = new ScanningTargetRepository("EZC3.lscs_ScanningTargetAirWatch t",
            "t.ID_32164e6d, t.OPT_5a80d6e8, t.DTE_3a44a0aa, t.FLA_2e57e595, t.DES_29af021d, t.PTR_342afb8c, t.PTR_4340a317, t.CDT_240fa8ba, t.CDT_380819a6", "t.PTR_342afb8c", "t.CDT_240fa8ba",
            "dbo.CustomCredentialXAirWatch", "Credid", "ScanningTargetId");

        public static readonly ScanningTargetRepository ChromeOs = new ScanningTargetRepository("qtpluginLc_d.Yk t",
            "t.Id, t.Enabled, t.LastScanned, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleId, t.Description, t.CloudId", "t.ServerName", "t.Description",
            "dbo.ChromeOsCredential", "Credid", "ScanningTargetId");

        public static readonly ScanningTargetRepository Sccm = new ScanningTargetRepository("Sccm.ScanningTargets t",
            "t.ScanningTargetId, t.Enabled, t.LastScanned, t.ScanNow, t.ErrorText, t.ServerName, t.ScheduleId, t.Description, t.CloudId, NULL, t.Name", "t.ServerName", "t.Name",
            "dbo.SccmCredential", "Credid", "ScanningTargetId");

        /// <summary>
        /// The kinds of cloud scanning target.
        /// </summary>
        public static readonly ScanningTargetRepository[] Cloud = { AwsRegions, Office365, Azure, Intune, AirWatch, ChromeOs, Sccm };

        private readonly string _from;
        private readonly string _select;
        private readonly string _serverColumn;
        private readonly string _orderColumn;
        private readonly string _idColumn;
        private readonly Dictionary<string, string> _columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly string _credentials;
        private readonly string _credentialColumn;
        private readonly string _credentialTargetColumn;

        /// <summary>
        /// The scan queue (tsysScanQueue): the assets, ranges and hosts that a scanning server is
        /// asked to scan (or wake) at once; a target's id is its Scantarget.
        /// </summary>
        public ScanningTargetRepository() : this("tsysScanQueue t", "t.Scantarget", "t.servername", "t.Scantarget")
        {
        }

        private ScanningTargetRepository(string from, string columns, string serverColumn, string orderColumn, string credentials = null,
            string credentialColumn = null, string credentialTargetColumn = null)
        {
            _from = from;
            _credentials = credentials;
            _credentialColumn = credentialColumn;
            _credentialTargetColumn = credentialTargetColumn;
            _serverColumn = serverColumn;
            _orderColumn = orderColumn;
            string[] parts = columns.Split(',');
            _idColumn = parts[0].Trim();
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Trim().StartsWith("t."))
                {
                    _columns[Aliases[i]] = parts[i].Trim().Substring(2);
                }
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
        /// The table the targets are stored in.
        /// </summary>
        public string Table
        {
            get { return _from.Split(' ')[0]; }
        }

        /// <summary>
        /// The column of the target's table that is read under the model's property name (Id, Enabled, ScanNow,
        /// ServerName, ScheduleId, Description, Name...).
        /// </summary>
        public string Column(string property)
        {
            return _columns[property];
        }

        /// <summary>
        /// The id of the schedule (ScanSchedules) of the target with this id.
        /// </summary>
        public int GetScheduleId(int id)
        {
            return Convert.ToInt32(DB.ExecuteScalarNoErrorHandling("SELECT " + Column("ScheduleId") + " FROM " + Table + " WHERE " + Column("Id") + " = @id",
                DB.NewDBParameter("@id", id)));
        }

        /// <summary>
        /// The credentials mapped to the targets (TargetId, CredentialId, Priority, Credname, Credtype), of the
        /// target with this id only when it is above 0.
        /// </summary>
        public DataTable GetCredentials(int id = 0)
        {
            return DB.ExecuteDataset("SELECT m." + _credentialTargetColumn + " AS TargetId, m." + _credentialColumn + " AS CredentialId, m.Priority, c.Credname, c.Credtype FROM "
                + _credentials + " m INNER JOIN tsysCredentials c ON c.CredID = m." + _credentialColumn + " WHERE @id <= 0 OR m." + _credentialTargetColumn + " = @id ORDER BY m.Priority",
                DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Maps a credential to the target with this id (after the credentials it has), unless it is mapped already.
        /// </summary>
        public void MapCredential(int id, int credentialId)
        {
            DB.ExecuteScalarNoErrorHandling("INSERT INTO " + _credentials + " (" + _credentialColumn + ", " + _credentialTargetColumn + @", Priority)
SELECT @credential, @id, (SELECT COUNT(*) FROM " + _credentials + " WHERE " + _credentialTargetColumn + @" = @id)
WHERE NOT EXISTS (SELECT 1 FROM " + _credentials + " WHERE " + _credentialColumn + " = @credential AND " + _credentialTargetColumn + " = @id)",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@credential", credentialId));
        }

        /// <summary>
        /// Removes the credentials mapped to the target with this id, or the mappings of the credential with this id.
        /// </summary>
        public void UnmapCredentials(int id, bool ofCredential = false)
        {
            DB.ExecuteScalarNoErrorHandling("DELETE FROM " + _credentials + " WHERE " + (ofCredential ? _credentialColumn : _credentialTargetColumn) + " = @id",
                DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Removes one credential from the target with this id.
        /// </summary>
        public void UnmapCredential(int id, int credentialId)
        {
            DB.ExecuteScalarNoErrorHandling("DELETE FROM " + _credentials + " WHERE " + _credentialTargetColumn + " = @id AND " + _credentialColumn + " = @credential",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@credential", credentialId));
        }

        /// <summary>
        /// The priority (0 first) of a credential mapped to the target with this id.
        /// </summary>
        public void SetPriority(int id, int credentialId, int priority)
        {
            DB.ExecuteScalarNoErrorHandling("UPDATE " + _credentials + " SET Priority = @priority WHERE " + _credentialTargetColumn + " = @id AND " + _credentialColumn + " = @credential",
                DB.NewDBParameter("@priority", priority), DB.NewDBParameter("@id", id), DB.NewDBParameter("@credential", credentialId));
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
