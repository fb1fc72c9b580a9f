/*
 * Adds a wait-time row for each of a fixed list of scan categories that has none yet, and stamps
 * the update table's wait time with the current date when at least one row was added. EnsureSchema
 * opens the connection and then calls InitTime once per category; each call checks the config
 * lookup, inserts only a missing row and reports whether it inserted. Rows that already exist are
 * left unchanged. The two static helpers are separate from this and turn a DataTable into
 * tab-separated text.
 */
using System;
using System.Data;
using System.Text;
using PrineMex.BL;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;

internal sealed class WaitTimeInitializer : ISchemaSetup
{
    private readonly IScanConfig scanConfig;
    private readonly IDB db;

    public WaitTimeInitializer(IScanConfig scanConfig, IDB db)
    {
        // Both dependencies are required up front, so the methods below can use them without null
        // checks.
        this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        this.db = db ?? throw new ArgumentNullException("db");
    }
    
    /// <summary>
    /// Insert missing wait time entries
    /// </summary>
    public void EnsureSchema(IDbConnection conn)
    {
        bool anyInserted = false;
        // The connection is opened once here and then shared by every InitTime call and by the
        // final update.
        db.OpenConn(conn);

        // The single bar evaluates every InitTime call even after one returns true; with a double
        // bar the chain would stop at the first insert and later missing categories would stay
        // missing. anyInserted starts false and only seeds the chain. When the result is true, the
        // UPDATE has no WHERE clause, so it sets Waittime on every row of tsysupdate to the
        // current-date expression that the SQL repository supplies.
        if (anyInserted |
        InitTime(1, "AUTORUN", false, 30, conn) |
        InitTime(2, "BASEBOARD", false, 32, conn) |
        InitTime(3, "BATTERY", false, 27, conn) |
        InitTime(4, "BIOS", false, 30, conn) |
        InitTime(5, "BOOTCONFIG", false, -1, conn) |
        InitTime(6, "BUS", false, -1, conn) |
        InitTime(7, "CDROM", false, 60, conn) |
        InitTime(8, "CODEC", false, -1, conn) |
        InitTime(9, "COMAPPLICATION", false, -1, conn) |
        InitTime(10, "COMPONENTCAT", false, -1, conn) |
        InitTime(11, "COMPSYSPROD", false, 24, conn) |
        InitTime(12, "COMPSYSTEM", false, 3, conn) |
        InitTime(13, "DCOMAPP", false, -1, conn) |
        InitTime(14, "DESKTOP", false, 22, conn) |
        InitTime(15, "DESKTOPMON", false, 22, conn) |
        InitTime(16, "DISKPARTITION", false, 40, conn) |
        InitTime(17, "DISPLAYCONF", false, 34, conn) |
        InitTime(18, "DISPLAYCONTRCONF", false, 34, conn) |
        InitTime(19, "ENVIRONMENT", false, -1, conn) |
        InitTime(20, "FILES", false, 1, conn) |
        InitTime(21, "FLOPPY", false, 20, conn) |
        InitTime(22, "GROUPS", false, 18, conn) |
        InitTime(23, "HARDDISK", false, 0, conn) |
        InitTime(24, "IDECONTROLLER", false, 30, conn) |
        InitTime(25, "IEACTIVEX", false, 10, conn) |
        InitTime(26, "IEBARS", false, 10, conn) |
        InitTime(27, "IEBHO", false, 10, conn) |
        InitTime(28, "IEEXT", false, 10, conn) |
        InitTime(29, "INFRARED", false, 40, conn) |
        InitTime(30, "KEYBOARD", false, 26, conn) |
        InitTime(31, "MEMORY", true, 10, conn) |
        InitTime(32, "MEMORYARRAY", true, 10, conn) |
        InitTime(33, "NETWORK", false, 3, conn) |
        InitTime(34, "NETWORKCLIENT", false, -1, conn) |
        InitTime(35, "ONBOARDDEVICE", false, -1, conn) |
        InitTime(36, "OS", false, 3, conn) |
        InitTime(37, "OSRECOVERY", false, 8, conn) |
        InitTime(38, "PAGEFILE", false, 20, conn) |
        InitTime(39, "PARALLELPORT", false, 34, conn) |
        InitTime(40, "PCMCIA", false, 35, conn) |
        InitTime(41, "POINTING", false, 28, conn) |
        InitTime(42, "PORTABLEBATTERY", false, 44, conn) |
        InitTime(43, "PORTCONNECTOR", false, 45, conn) |
        InitTime(44, "POTSMODEM", false, 30, conn) |
        InitTime(45, "PRINTERS", false, 10, conn) |
        InitTime(46, "PROCESS", false, -1, conn) |
        InitTime(47, "PROCESSOR", false, 50, conn) |
        InitTime(48, "PROXY", false, -1, conn) |
        InitTime(49, "QUICKFIX", true, 7, conn) |
        InitTime(50, "REGISTRY", false, 1, conn) |
        InitTime(51, "SCSI", false, 7, conn) |
        InitTime(52, "SERIALNUMBER", false, 40, conn) |
        InitTime(53, "SERIALPORT", false, 8, conn) |
        InitTime(54, "SERVICES", false, 6, conn) |
        InitTime(55, "SHARES", false, 7, conn) |
        InitTime(56, "SOFTWARE", true, 1, conn) |
        InitTime(57, "SOUND", false, 20, conn) |
        InitTime(58, "SYSTEMENCLOSURE", false, 20, conn) |
        InitTime(59, "TAPE", false, 20, conn) |
        InitTime(60, "USBCONTROLLER", false, 60, conn) |
        InitTime(61, "USERS", true, 7, conn) |
        InitTime(62, "USERSINGROUP", true, 2, conn) |
        InitTime(63, "VIDEOCONTROLLER", false, 34, conn) |
        InitTime(64, "EVENTLOG", true, 0, conn) |
        InitTime(65, "MONITOR", false, 14, conn) |
        InitTime(66, "MAPPEDDRIVES", false, 4, conn) |
        InitTime(67, "NETWORKADAPTER", false, 7, conn) |
        InitTime(68, "SQLSERVER", false, 3, conn) |
        InitTime(69, "WARRANTY", false, 120, conn) |
        InitTime(70, "WARRANTYRETRY", false, 2, conn) |
        InitTime(71, "UPTIME", false, 0, conn) |
        InitTime(72, "ANTIVIRUS", false, 1, conn) |
        InitTime(73, "ENCRYPTABLEVOLUME", false, 1, conn) |
        InitTime(74, "TPM", false, 1, conn) |
        InitTime(75, "WINSAT", false, 7, conn) |
        InitTime(76, "MSSYSTEMINFORMATION", false, 7, conn) |
        InitTime(77, "VPROAMT", false, -1, conn) |
        InitTime(79, "FEATURES", false, 1, conn) |
        InitTime(80, "USBDEVICES", false, 3, conn) |
        InitTime(81, "VOLUME", false, 0, conn) |
        InitTime(82, "EXCHANGE", false, 0, conn) |
        InitTime(83, "WINDOWSCLUSTERLOG", false, 0, conn) |
        InitTime(84, "WINDOWSCLUSTER", false, 0, conn) |
        InitTime(85, "HYPERV", false, 0, conn) |
        InitTime(86, "HYPERVLOG", false, 0, conn))
        {
            //-------\ updateTsysUpdate /-------
            db.ExecuteNonQuery(conn,
                "UPDATE tsysupdate SET Waittime=" + scanConfig.SqlRepository.GetCurrentDateSql,
                Array.Empty<IDbDataParameter>());
        }
    }

    /// <summary>
    /// Insert a wait time entry when it is missing
    /// </summary>
    private bool InitTime(int CFGcode, string CFGname, bool tracking, int excldays, IDbConnection conn)
    {
        try
        {
            // Whether a row is missing comes from the in-memory TsysWaitTime lookup, not from a
            // query on the table. Existing rows are never overwritten, so edited Waitdays or
            // Trackchanges values survive.
            if (scanConfig.TsysWaitTime.GetData(CFGcode) == null)
            {
                // Values are passed as parameters. excldays goes into Waitdays and tracking into
                // Trackchanges. For example, code 31 inserts ("MEMORY", 10, true).
                db.ExecuteNonQuery(conn, "INSERT INTO TsysWaittime (CFGcode, CFGname, Waitdays, Trackchanges) VALUES (@CFGcode, @CFGname, @Waitdays, @Trackchanges)",
                    db.NewDBParameter("@CFGcode", CFGcode),
                    db.NewDBParameter("@CFGname", CFGname),
                    db.NewDBParameter("@Waitdays", excldays),
                    db.NewDBParameter("@Trackchanges", tracking));
                // The method returns true only when the insert completed without throwing.
                return true;
            }

        }
        catch (Exception e)
        {
            // Any exception from the lookup or the insert is logged and swallowed. The method then
            // returns false, so EnsureSchema goes on with the next category and one bad entry
            // doesn't stop the others.
            Logging.Info(e, "Error during init time");
        }
        // The method returns false both when the row already exists and after a failure; the
        // caller can't tell these apart.
        return false;
    }

    /// <summary>
    /// Each DataRow becomes one line, ending with CRLF. Every value, including the last one, is
    /// followed by a tab. For example, a row (true, "a\tb") becomes "1\tab\t\r\n".
    /// </summary>
    public static string TableToText(DataTable dataTable)
    {
        StringBuilder s = new StringBuilder();

        foreach (DataRow row in dataTable.Rows)
        {
            foreach (DataColumn col in dataTable.Columns)
            {
                if (Type.GetTypeCode(col.DataType) == TypeCode.Boolean)
                {
                    // Boolean columns are written as 1 or 0 rather than True or False; a null value is written empty.
                    s.Append(row.IsNull(col) ? string.Empty : (Convert.ToBoolean(row[col.ColumnName]) ? "1" : "0"));
                }
                else
                {
                    // A DBNull value's ToString gives an empty string. Tabs and CRLF are stripped
                    // so that an embedded separator can't shift columns or split a row.
                    s.Append(StripTabsAndNewlines(row[col.ColumnName].ToString()));
                }
                s.Append("\t");
            }
            s.Append("\r\n");
        }
        return s.ToString();
    }

    /// <summary>
    /// The target must not be null, because Replace is called on it directly.
    /// </summary>
    public static string StripTabsAndNewlines(string target)
    {
        target = target.Replace("\t", string.Empty);
        // Only the two-character CRLF pair is removed. A lone "\r" or "\n" is kept, so "x\ny"
        // comes back unchanged.
        target = target.Replace("\r\n", string.Empty);
        return target;
    }
}
