/*
 * Gathers the SQL that a scan service runs against its database. It reads configuration and server
 * rows, registers and refreshes this service's server row, and tracks package executions, Active
 * Directory objects and tickets. It also applies schema patches that can be run again without
 * changing anything. Most methods run one or two statements through the IDB passed in, on a
 * caller-supplied connection that they neither open nor close. Timestamps come from
 * GetCurrentDateSql, a SQL expression pasted into the statement text, so a subclass can change the
 * date source for most writes at once. Most server-name lookups lower-case both sides.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Principal;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;

namespace PrineMex.DL.Infrastructure;

/// <summary>
/// Holds no fields, so one instance can serve every caller. All members except the two truncate
/// methods are virtual, so a subclass can replace any single statement.
/// </summary>
public class SqlRepository : ISqlRepository
{
    public SqlRepository()
    {
    }

    /// <summary>
    /// The text is concatenated straight into SQL by the insert and update methods, so an override
    /// must return a complete scalar expression, not a value.
    /// </summary>
    public virtual string GetCurrentDateSql { get { return "dbo.fn_getCurrentDate()"; } }

    /// <summary>
    /// Shifts the date expression by a day count. For example, 3 gives '( dbo.fn_getCurrentDate() +
    /// 3  )', and -2 gives '( dbo.fn_getCurrentDate()   -2 )' because the minus sign comes from the
    /// number itself. 0 returns the bare expression without parentheses.
    /// </summary>
    public virtual string GetCurrentDateCondition(int numberOfDaysOffset)
    {
        if (numberOfDaysOffset == 0) return GetCurrentDateSql;
        return numberOfDaysOffset >= 0
            ? string.Format("( {0} + {1}  )", GetCurrentDateSql, numberOfDaysOffset)
            : string.Format("( {0}   {1} )", GetCurrentDateSql, numberOfDaysOffset);
    }

    /// <summary>
    /// Finds an asset by its unique string and hands the scalar to Utils.FixDbNullInt. TOP 1 has no
    /// ORDER BY, so if several rows match, whichever the server returns first is used.
    /// </summary>
    public virtual int GetAssetIdForAssetUnique(IDB db, string assetUnique)
    {
        return Utils.FixDbNullInt(db.ExecuteScalar(
            @"SELECT TOP 1 ID FROM dbo.Tassets WHERE AssetUnique = @assetUnique;",
            db.NewDBParameter("@assetUnique", assetUnique)));
    }

    /// <summary>
    /// Load data from the ScanConfig table
    /// </summary>
    public virtual DataTable GetTsysConfigData(IDB db, IDbConnection connection)
    {
        return db.ExecuteDataset(connection, "SELECT * FROM dbo.TScanConfig;");
    }

    public virtual InstallationMode GetInstallationMode(IDB db, IDbConnection connection)
    {
        // Takes installationMode from the first row and casts the parsed integer to the enum. An
        // integer outside the enum's members is cast without error. A DBNull scalar would become
        // an empty string, which Int32.Parse rejects with FormatException.
        return (InstallationMode)Int32.Parse(
            db.ExecuteScalar(connection, "SELECT TOP 1 installationMode FROM dbo.TscanConfig").ToString());
    }

    public virtual void UpdateInstallationMode(IDB db, IDbConnection connection, InstallationMode installationMode)
    {
        // Has no WHERE clause, so every TScanConfig row gets the new mode, while
        // GetInstallationMode reads back only the first row.
        db.ExecuteNonQuery(connection, "UPDATE TScanConfig SET installationMode = @installationMode",
            db.NewDBParameter("@installationMode", (int)installationMode));
    }

    public virtual int GetCloudConfigurationCount(IDB db, IDbConnection connection)
    {
        // Same read-and-parse pattern as GetInstallationMode, applied to the
        // cloudConfigurationCount column of the first row.
        return Int32.Parse(
            db.ExecuteScalar(connection, "SELECT TOP 1 cloudConfigurationCount FROM dbo.TScanConfig").ToString());
    }

    public virtual DataTable GetTsysUpdateData(IDB db, IDbConnection connection)
    {
        return db.ExecuteDataset(connection, "SELECT * FROM dbo.TsysUpdate;");
    }

    public virtual object GetFirstTsysWarranty(IDB db, IDbConnection connection)
    {
        return db.ExecuteScalar(connection, "SELECT TOP 1 warranty FROM dbo.Tsysky;");
    }

    public virtual DataTable GetTsysAsServers(IDB db, IDbConnection connection)
    {
        return db.ExecuteDataset(connection, "SELECT * FROM dbo.TsysasServer");
    }

    public virtual DataTable GetTsysAsServer(IDB db, IDbConnection connection, string server)
    {
        // Compares case-insensitively by lower-casing the column in SQL and the argument in .NET.
        // A null server throws NullReferenceException from ToLowerInvariant before any query runs.
        return db.ExecuteDataset(connection,
            "SELECT * FROM dbo.TsysasServer WHERE lower(server) = @server",
            db.NewDBParameter("@server", server.ToLowerInvariant()));
    }

    public virtual DataTable GetMailServer(IDB db, IDbConnection connection)
    {
        return db.ExecuteDataset(connection, @"SELECT * FROM dbo.vMailServer");
    }

    public virtual int GetNumberOfServers(IDB db, IDbConnection connection)
    {
        // count(id) always yields exactly one row, so TOP 1 does not change the result. NOLOCK
        // lets the count read without waiting on locks.
        return Utils.FixDbNullInt(
            db
                .ExecuteScalar(connection, "SELECT TOP 1 count(id) FROM TsysASserver (nolock);"));
    }

    public virtual object GetFirstSeen(IDB db, IDbConnection connection)
    {
        // Returns the oldest firstSeen across all assets as the raw scalar, leaving the
        // empty-table case to the caller.
        return db.ExecuteScalar(connection, "SELECT TOP 1 firstSeen FROM dbo.Tassets ORDER BY firstSeen ASC;");
    }

    public virtual object GetFirstTicketDate(IDB db, IDbConnection connection)
    {
        return db.ExecuteScalar(connection, "SELECT TOP 1 startDate FROM dbo.Ttickets ORDER BY startDate ASC;");
    }

    public virtual DataTable GetTicket(IDB db, int ticketId)
    {
        // Besides every column from *, returns a computed longDescr cut to 4000 characters with
        // &lt; and &gt; turned back into < and >, so '&lt;b&gt;' comes back as '<b>'. The result
        // therefore carries a longDescr column twice.
        return db.ExecuteDataset(
            @"SELECT *, replace(replace(left(longDescr,4000),'&lt;','<'),'&gt;','>') as longDescr FROM dbo.Ttickets WHERE id = @ticketId;",
            db.NewDBParameter("@ticketId", ticketId));
    }

    public virtual int GetHistIdForTicket(IDB db, IDbConnection connection, int ticketId)
    {
        return Utils.FixDbNullInt(db.ExecuteScalar(connection,
            @"SELECT TOP 1 histid FROM TticketsHistory WHERE ticketId = @ticketId;",
            db.NewDBParameter("@ticketId", ticketId)));
    }

    public virtual DataTable GetDataForTicket(IDB db, int ticketId)
    {
        // Same projection as GetTicket, limited to one row by TOP 1.
        return db.ExecuteDataset(
            @"SELECT TOP 1 *, replace(replace(left(longDescr,4000),'&lt;','<'),'&gt;','>') as longDescr
			FROM dbo.Ttickets WHERE id = @ticketId;",
            db.NewDBParameter("@ticketId", ticketId));
    }

    public virtual DataTable GetHistoryForTicket(IDB db, IDbConnection connection, int ticketId)
    {
        // Despite the name, returns the TticketsRelation rows whose ticketTo is this ticket.
        return db.ExecuteDataset(connection, "SELECT * FROM dbo.TticketsRelation WHERE ticketTo = @ticketId;",
            db.NewDBParameter("@ticketId", ticketId));
    }

    public virtual int GetNoteIdForTicket(IDB db, IDbConnection connection, int ticketId)
    {
        // ORDER BY ID DESC makes TOP 1 the highest note ID for the ticket; for example, notes 5, 9
        // and 12 give 12. The parameter is built by DB.Instance rather than db.
        return Utils.FixDbNullInt(db.ExecuteScalar(connection,
            "SELECT TOP 1 ID FROM TticketsNotes WHERE ticketId = @ticketId ORDER BY ID DESC;",
            DB.Instance.NewDBParameter("@ticketId", ticketId)));
    }

    public virtual int GetAgentId(IDB db, IDbConnection connection, string query, IDbDataParameter[] dbParamsLoad)
    {
        // The query text is placed between 'WHERE ' and ' = 1', so a query of 'enabled' yields
        // '... WHERE enabled = 1'. Any parameters it references must arrive in dbParamsLoad. The
        // statement runs through DB.Instance, not the db argument.
        return Utils.FixDbNullInt(
            DB.Instance.ExecuteScalar(connection, "SELECT TOP 1 ID FROM dbo.Tagents WHERE " + query + " = 1",
                dbParamsLoad));
    }

    public virtual DataTable GetPackageScheduleIds(IDB db, IDbConnection connection, string server)
    {
        // Returns pending schedules for this deploy server: status 0 and a startDate no later than
        // the current UTC time. The server name must match exactly. GETUTCDATE() is written
        // directly, so an override of GetCurrentDateSql does not affect this filter.
        return db.ExecuteDataset(connection,
            @"SELECT ID FROM TpackageSchedule WHERE status=@status AND deployServer = @deployServer AND startDate <= GETUTCDATE()",
            db.NewDBParameter("@status", 0),
            db.NewDBParameter("@deployServer", server));
    }

    public virtual DataTable GetPackageExecutionIds(IDB db, IDbConnection connection, string server)
    {
        // Same filter for executions. Rows created by InsertPackageExecutionForPackageSchedule
        // start at status 0 and match once their start date has passed, until
        // UpdatePackageExecution sets status to 1.
        return db.ExecuteDataset(connection,
            @"SELECT ID FROM TpackageExecution WHERE status=@status AND deployServer = @deployServer AND startDate <= GETUTCDATE()",
            db.NewDBParameter("@status", 0),
            db.NewDBParameter("@deployServer", server));
    }

    public virtual DataTable GetAdObjectRelations(IDB db, IDbConnection connection, int id)
    {
        // Lists the direct children of an AD object through the parentId column.
        return db.ExecuteDataset(connection, @"SELECT * FROM TsysADrelation WHERE parentId = @id",
            DB.Instance.NewDBParameter("@id", id));
    }

    public virtual DataTable GetAdObject(IDB db, IDbConnection connection, int id)
    {
        return db.ExecuteDataset(connection, @"SELECT * FROM TsysADobject WHERE ID = @id",
            db.NewDBParameter("@id", id));
    }

    public virtual int GetAdObjectId(IDB db, IDbConnection connection, string sAMAccountName, string domain)
    {
        // Lower-cases both the account name and the domain on each side, so 'Admin' in 'LAB'
        // matches a stored 'admin' in 'lab'. A null argument throws from ToLowerInvariant before
        // the query.
        return Utils.FixDbNullInt(db.ExecuteScalar(connection,
            "SELECT TOP 1 ID FROM TsysADobject WHERE lower(sAMAccountName) = @sAMAccountName AND lower(domain) = @domain",
            db.NewDBParameter("@sAMAccountName", sAMAccountName.ToLowerInvariant()),
            db.NewDBParameter("@domain", domain.ToLowerInvariant())));
    }

    public virtual int GetEmailAddressCount(IDB db, IDbConnection connection, string email)
    {
        // Counts users whose lower-cased email equals the argument as passed. The argument is not
        // lower-cased here, so a match needs it already in lower case.
        return Utils.FixDbNullInt(db.ExecuteScalar(connection,
            "SELECT TOP 1 count(*) FROM Tusers WHERE lower(email) = @email",
            DB.Instance.NewDBParameter("@email", email)));
    }

    /// <summary>
    /// Update the TsysAsServer table, set the supplied server as mail server,
    /// and set all other servers as non-mail server.
    /// </summary>
    /// <param name="server">Servername (dns) of the server that will be the new mail server.</param>
    public virtual void SetAsMailServer(IDB db, IDbConnection connection, string server)
    {
        // A single statement rewrites every row: rows matching the lower-cased name get
        // isMailServer 1 and all others get 0. If no row matches, every server ends up unflagged.
        db.ExecuteNonQuery(connection,
            "UPDATE dbo.TsysAsServer SET isMailServer = CASE WHEN lower(server) = @server THEN 1 ELSE 0 END",
            db.NewDBParameter("@server", server.ToLowerInvariant()));
    }

    public virtual void InsertInitialNetworkInterface(IDB db, IDbConnection connection,
        SystemInitialNetworkInterface sini, bool enabledForAssetRadar)
    {
        // Writes one row per detected interface. The enabled column comes from
        // enabledForAssetRadar, and every other column comes from the matching member of sini.
        db.ExecuteNonQuery(
            @"INSERT INTO TsysInitialNetworkInterfaces (subnetName, description, IPstart, IPend, subnetMask, machineIP, systemInterfaceId, macAddress, enabled, scanServer)
				VALUES (@subnetName, @description, @IPstart, @IPend, @subnetMask, @machineIP, @systemInterfaceId, @macAddress, @enabled, @scanServer);",
            db.NewDBParameter("@subnetName", sini.Name), // subnetName
            db.NewDBParameter("@description", sini.Description), // description
            db.NewDBParameter("@IPstart", sini.IpStart), // IPstart
            db.NewDBParameter("@IPend", sini.IpEnd), // IPend
            db.NewDBParameter("@subnetMask", sini.IpSubnet), // subnetMask
            db.NewDBParameter("@machineIP", sini.IpMachine), // machineIP
            db.NewDBParameter("@systemInterfaceId", sini.SystemInterfaceId), // systemInterfaceID
            db.NewDBParameter("@macAddress", sini.MacAddress), // macAddress
            db.NewDBParameter("@enabled", enabledForAssetRadar), // enabled
            db.NewDBParameter("@scanServer", sini.ScanServer) // scanServer
        );
    }

    public virtual void UpdateAsServer(IDB db, IDbConnection connection, string server, bool isDomain,
        string currentUser, string currentDomain, string currentDnsDomain, string startIp, string endIp,
        string serviceVersion)
    {
        // Marks this server's row as running and stamps lastStart and lastResponse with the
        // GetCurrentDateSql expression. The row is found by lower-cased name, so nothing changes
        // if the server was never inserted. scheduledAdUsername records the Windows account of the
        // running process and is64BitOs the host OS bitness, both read at call time.
        db.ExecuteNonQuery(connection,
            @"UPDATE TsysasServer
				SET 
				serviceRunning = 1, 
				lastStart = " + GetCurrentDateSql + @", 
				lastResponse = " +
            GetCurrentDateSql + @",
				isDomain = @isDomain, 
				IPstart = @startIp, 
				IPend = @endIp, 
				currentUser=@currentUser, 
				currentDomain=@currentDomain, 
				currentDnsDomain=@currentDnsDomain,
				serviceVersion=@serviceVersion,
				maxInstance=0,
                scheduledAdUsername=@scheduledAdUsername,
                is64BitOs=@is64BitOs
				WHERE
				lower(server) = @server",
            db.NewDBParameter("@server", server.ToLowerInvariant()), // server
            db.NewDBParameter("@isDomain", isDomain), // isDomain
            db.NewDBParameter("@currentUser", currentUser), // currentUser
            db.NewDBParameter("@currentDomain", currentDomain), // currentDomain
            db.NewDBParameter("@currentDnsDomain", currentDnsDomain), // currentDnsDomain
            db.NewDBParameter("@startIp", startIp), // startIp
            db.NewDBParameter("@endIp", endIp), // endIp
            db.NewDBParameter("@serviceVersion", serviceVersion), // serviceVersion
            db.NewDBParameter("@maxInstance", 0), // maxInstance
            db.NewDBParameter("@scheduledAdUsername", WindowsIdentity.GetCurrent().Name),
            db.NewDBParameter("@is64BitOs", Environment.Is64BitOperatingSystem) // is64BitOs
        );
    }

    public virtual void InsertAsServer(IDB db, IDbConnection connection, string server, string serviceVersion,
        int concurrentThreads, int ipScanThreads, int maxDeploymentThreads, bool isMailServer,
        AssetRadarMode assetRadarMode)
    {
        // Registers a new server row as enabled and running, with both timestamps from
        // GetCurrentDateSql. The name is stored exactly as given, while most lookups above compare
        // lower-cased names.
        db.ExecuteNonQuery(connection,
            @"INSERT INTO TsysasServer (server, enabled, serviceRunning,serviceVersion,scheduledAdUsername, lastResponse, concurrentThreads,ipScanThreads, maxDeploymentThreads, lastStart,isMailServer,assetRadarMode)
				VALUES (@server, 1, 1, @serviceVersion,@scheduledAdUsername, " + GetCurrentDateSql + @", @concurrentThreads,@ipScanThreads, @maxDeploymentThreads, " +
            GetCurrentDateSql + @", @isMailServer, @assetRadarMode)",
            db.NewDBParameter("@server", server),
            db.NewDBParameter("@serviceVersion", serviceVersion),
            db.NewDBParameter("@scheduledAdUsername", WindowsIdentity.GetCurrent().Name),
            db.NewDBParameter("@concurrentThreads", concurrentThreads),
            db.NewDBParameter("@ipScanThreads", ipScanThreads),
            db.NewDBParameter("@maxDeploymentThreads", maxDeploymentThreads),
            db.NewDBParameter("@isMailServer", isMailServer),
            db.NewDBParameter("@assetRadarMode", (int)assetRadarMode));
    }

    public virtual void InsertAsServer(IDB db, IDbConnection connection, string server, string serviceVersion,
        int concurrentThreads, int ipScanThreads, bool isDomain, string currentUser, string currentDomain,
        string currentDnsDomain, string startIp, string endIp, AssetRadarMode assetRadarMode,
        bool enableAssetRecognition)
    {
        // Alternative registration that also stores domain, user and IP range details but not
        // serviceVersion or maxDeploymentThreads. It stamps times with getdate() rather than
        // GetCurrentDateSql, so an override of that property does not reach these two columns.
        db.ExecuteNonQuery(connection,
            @"INSERT INTO TsysasServer (server, enabled, serviceRunning, isDomain, currentUser, currentDomain, currentDnsDomain, IPstart, IPend, lastResponse, lastStart,concurrentThreads,ipScanThreads,is64BitOs,assetRadarMode,enableAssetRecognition)
			VALUES (@server, 1, 1, @isDomain, @currentUser, @currentDomain, @currentDnsDomain, @startIp, @endIp, getdate(), getdate(), @concurrentThreads,@ipScanThreads,@is64BitOs,@assetRadarMode,@enableAssetRecognition)",
            db.NewDBParameter("@server", server), // server
            db.NewDBParameter("@isDomain", isDomain), // isDomain
            db.NewDBParameter("@currentUser", currentUser), // currentUser
            db.NewDBParameter("@currentDomain", currentDomain), // currentDomain
            db.NewDBParameter("@currentDnsDomain", currentDnsDomain), // currentDnsDomain
            db.NewDBParameter("@startIp", startIp), // startIp
            db.NewDBParameter("@endIp", endIp), // endIp
            db.NewDBParameter("@concurrentThreads", concurrentThreads), // concurrentThreads
            db.NewDBParameter("@ipScanThreads", ipScanThreads), // ipScanThreads
            db.NewDBParameter("@is64BitOs", Environment.Is64BitOperatingSystem), // is64BitOs
            db.NewDBParameter("@assetRadarMode", (int)assetRadarMode),
            db.NewDBParameter("@enableAssetRecognition", enableAssetRecognition));
    }

    /// <summary>
    /// Insert a default IP range for the given location.
    /// </summary>
    public virtual void InsertDefaultIpLocation(IDB db, IDbConnection connection, string startIp, string endIp,
        string location)
    {
        // IPtoIPnumeric converts each address for the numeric range columns, and a null result is
        // sent as DBNull so the column is stored as NULL. rangeName is assembled in SQL, so start
        // 'A' and end 'B' give 'A - B'. allowDhcpAssetCreation starts at 0 and enabled at 1.
        db.ExecuteNonQuery(connection,
            @"INSERT INTO TipLocation (IPstartNum, IPendNum, location, rangeName, rangeDescription, allowDhcpAssetCreation, enabled)
				VALUES (@IPstartNum, @IPendNum, @location, @startIp + ' - ' + @endIp, ': -)', 0,1);",
            db.NewDBParameter("@IPstartNum", (object)IpTools.IPtoIPnumeric(startIp) ?? DBNull.Value),
            db.NewDBParameter("@IPendNum", (object)IpTools.IPtoIPnumeric(endIp) ?? DBNull.Value),
            db.NewDBParameter("@location", location),
            db.NewDBParameter("@startIp", startIp),
            db.NewDBParameter("@endIp", endIp));
    }

    public virtual void InsertDefaultMailConfig(IDB db, IDbConnection connection, string server)
    {
        // Seeds one mail configuration row for the given server on port 25. It has empty
        // credentials, no outgoing authentication, an empty scanServer, and all three alert levels
        // switched off.
        db.ExecuteNonQuery(connection,
            @"INSERT INTO TsysEmailConfig (server, username, port, fromAddress, fromName, authOutgoing, password, scanServer,alertCritical,alertHigh,alertMedium)
				VALUES (@server, @username, @port, @fromAddress, @fromName, @authOutgoing, @password, @scanServer,@alertCritical,@alertHigh,@alertMedium);",
            db.NewDBParameter("@server", server),
            db.NewDBParameter("@username", string.Empty),
            db.NewDBParameter("@port", 25),
            db.NewDBParameter("@fromAddress", @"monitor@scanner.example"),
            db.NewDBParameter("@fromName", @"Ralvorix Service"),
            db.NewDBParameter("@authOutgoing", 0),
            db.NewDBParameter("@password", string.Empty),
            db.NewDBParameter("@scanServer", string.Empty),
            db.NewDBParameter("@alertCritical", 0),
            db.NewDBParameter("@alertHigh", 0),
            db.NewDBParameter("@alertMedium", 0));
    }

    public virtual void RenameServer(IDB db, IDbConnection connection, string oldName, string newName)
    {
        // Renames in TsysASserver first and then in Tagents, as two separate commands. Both match
        // the old name exactly, without lower-casing, so a stored name in different case is left
        // unchanged.
        db.ExecuteNonQuery(connection, "UPDATE TsysASserver SET server = @newName WHERE server = @oldName",
            db.NewDBParameter("@newName", newName),
            db.NewDBParameter("@oldName", oldName));
        db.ExecuteNonQuery(connection, "UPDATE Tagents SET server = @newName WHERE server = @oldName",
            db.NewDBParameter("@newName", newName),
            db.NewDBParameter("@oldName", oldName));
    }

    public virtual void InsertPackageExecutionForPackageSchedule(IDB db, IDbConnection connection,
        int packageScheduleId, string server)
    {
        // Starts an execution for a schedule. startDate uses GetCurrentDateSql, and status false
        // is stored as 0, the pending state that GetPackageExecutionIds looks for.
        db.ExecuteNonQuery(connection,
            @"INSERT INTO TpackageExecution (packageScheduleId, deployServer, startDate, status) 
				VALUES (@packageScheduleId, @deployServer, " + GetCurrentDateSql + @", @status);",
            db.NewDBParameter("@packageScheduleId", packageScheduleId),
            db.NewDBParameter("@deployServer", server),
            db.NewDBParameter("@status", false));
    }

    public virtual void UpdatePackageExecution(IDB db, IDbConnection connection, int executionId, string server)
    {
        // Completes an execution by id: status becomes 1 and endDate the current date expression,
        // the two columns DeleteOldPackageExecutions filters on.
        db.ExecuteNonQuery(connection,
            @"UPDATE TpackageExecution
				SET status = @status, endDate = " + GetCurrentDateSql +
            @" WHERE id = @executionId;",
            db.NewDBParameter("@executionId", executionId),
            db.NewDBParameter("@status", true));
    }

    public virtual void DeleteOldPackageExecutions(IDB db, IDbConnection connection)
    {
        // Removes finished executions whose endDate lies more than 14 day boundaries before
        // dbo.fn_getCurrentDate(). One that ended 15 days ago is deleted; one that ended 14 days
        // ago is kept. The function is written literally, so an override of GetCurrentDateSql does
        // not apply here.
        db.ExecuteNonQuery(connection,
            @"DELETE FROM TpackageExecution WHERE status = 1 AND dateDiff(dd,endDate,dbo.fn_getCurrentDate()) > 14");
    }

    public virtual void InsertTsysUpdate(IDB db, IDbConnection connection)
    {
        // Each call adds another TsysUpdate row with installationMode 0.
        db.ExecuteNonQuery(connection, @"INSERT INTO TsysUpdate(installationMode) VALUES (0)");
    }

    public virtual void UpdateTsysUpdate(IDB db, IDbConnection connection, string columnName, object value)
    {
        // The column name travels as a parameter and becomes an identifier inside SQL: QUOTENAME
        // brackets columnName plus 'Version', so 'agent' targets [agentVersion]. The value goes to
        // sp_executesql as a string. There is no WHERE clause, so every TsysUpdate row changes. A
        // null value throws NullReferenceException from ToString before the command runs.
        db.ExecuteNonQuery(connection,
            @"DECLARE @sql nvarchar(max) = N'UPDATE TsysUpdate SET ' + QUOTENAME(@columnName + 'Version') + N' = @version';
				EXEC sp_executesql @sql, N'@version nvarchar(max)', @version = @version;",
            db.NewDBParameter("@columnName", columnName),
            db.NewDBParameter("@version", value.ToString()));
    }

    /// <summary>
    /// Update an exising ScanConfig record.
    /// </summary>
    public virtual void UpdateTsysConfig(IDB db, IDbConnection connection, string server, int schemaVersion,
        string lspushversion)
    {
        // Runs four key/value updates in one batch. The server gets a 'tcp:' prefix, so 'sql01'
        // becomes 'tcp:sql01', and that same string is written to both sqlLogServer and isLsPush.
        // A key with no existing row is not created, since only UPDATEs run.
        db.ExecuteNonQuery(connection,
            @"UPDATE TscanConfig SET [value] = @server WHERE [key] = 'sqlLogServer';
				UPDATE TscanConfig SET [value] = @schemaVersion WHERE [key]= 'lastSchemaUpdate';
                UPDATE TscanConfig SET [value] = @isLsPush_email WHERE [key] = 'isLsPush';
                UPDATE TscanConfig SET [value] = @lspushversion WHERE [key]= 'lastPushclientVersion';",
            db.NewDBParameter("@server", @"tcp:" + server),
            db.NewDBParameter("@schemaVersion", schemaVersion),
            db.NewDBParameter("@isLsPush_email", @"tcp:" + server),
            db.NewDBParameter("@lspushversion", lspushversion));
    }

    public virtual void UpdateServiceOnlyTsysConfig(IDB db, IDbConnection connection, string server, int schemaVersion,
        string lspushversion, string licenseKey)
    {
        // Runs the same four updates as UpdateTsysConfig plus the licenseKey key, all in one
        // batch.
        db.ExecuteNonQuery(connection,
            @"UPDATE TscanConfig SET [value] = @server WHERE [key] = 'sqlLogServer';
				UPDATE TscanConfig SET [value] = @schemaVersion WHERE [key]= 'lastSchemaUpdate';
                UPDATE TscanConfig SET [value] = @isLsPush_email WHERE [key] = 'isLsPush';
                UPDATE TscanConfig SET [value] = @lspushversion WHERE [key]= 'lastPushclientVersion';
				UPDATE TscanConfig SET [value] = @licenseKey WHERE [key] = 'licenseKey';",
            db.NewDBParameter("@server", @"tcp:" + server),
            db.NewDBParameter("@schemaVersion", schemaVersion),
            db.NewDBParameter("@isLsPush_email", @"tcp:" + server),
            db.NewDBParameter("@lspushversion", lspushversion),
            db.NewDBParameter("@licenseKey", licenseKey));
    }

    public virtual void UpdateActionPath(IDB db, IDbConnection connection, string server)
    {
        // Writes 'tcp:' followed by the server name into the actionPath key.
        db.ExecuteNonQuery(connection,
            @"UPDATE TscanConfig SET [value] = @actionPath WHERE [key]= 'actionPath';",
            db.NewDBParameter("@actionPath", @"tcp:" + server));
    }

    public virtual void UpdateDefaultPackageShare(IDB db, IDbConnection connection, string server)
    {
        // Writes the 'tcp:'-prefixed server name into defaultPackageShare only. It reuses
        // UpdateTsysConfig's parameter name but touches no other key.
        db.ExecuteNonQuery(connection,
            @"UPDATE TscanConfig SET [value] = @isLsPush_email WHERE [key]= 'defaultPackageShare';",
            db.NewDBParameter("@isLsPush_email", @"tcp:" + server));
    }

    public virtual void UpdateTsysConfigUpdateDate(IDB db, IDbConnection connection)
    {
        // Has no WHERE clause, so every row's lastUpdate is set to the current date expression;
        // the same holds for UpdateAsServersUpdateDate.
        db.ExecuteNonQuery(connection,
            @"UPDATE TsysConfigUpdate SET lastUpdate = " + GetCurrentDateSql);
    }

    public virtual void UpdateAsServersUpdateDate(IDB db, IDbConnection connection)
    {
        db.ExecuteNonQuery(connection,
            @"UPDATE TsysAsServersUpdate SET lastUpdate = " + GetCurrentDateSql);
    }

    public virtual void ClearQueueForServer(IDB db, IDbConnection connection, string server)
    {
        // Clears scanServer on matching rows of both scan queue tables as two separate commands,
        // comparing the ralvoRix column exactly with the server name.
        db.ExecuteNonQuery(connection,
            @"UPDATE TscanQueue SET scanServer = NULL WHERE ralvoRix = @server;",
            db.NewDBParameter("@server", server));
        db.ExecuteNonQuery(connection,
            @"UPDATE TscanQueueADComputer SET scanServer = NULL WHERE ralvoRix = @server;",
            db.NewDBParameter("@server", server));
    }

    /// <summary>
    /// Check to see if the saduser column still exists in the tblAssetCustom table.
    /// </summary>
    public virtual object GetSadduserColumn(IDB db, IDbConnection connection)
    {
        // If the sadUser column no longer exists, this SELECT fails at the database instead of
        // returning a value.
        return db.ExecuteScalar(connection, "SELECT TOP 1 sadUser FROM dbo.tblAssetCustom;");
    }

    public virtual DataTable GetAdUserByEmail(IDB db, string email)
    {
        // Returns AD user objects whose lower-cased emailAddress equals the argument as passed.
        // The argument is not lower-cased here.
        return db.ExecuteDataset(
            @"SELECT * FROM TsysADobject WHERE type = 'USER' AND lower(emailAddress) = @email;",
            db.NewDBParameter("@email", email));
    }

    public virtual void AddMissingTSysASServersDisabledADColumns(IDB db, IDbConnection connection)
    {
        // Each block adds its column only when COL_LENGTH returns NULL, meaning the column is
        // absent, so repeated runs leave an up-to-date table unchanged. All four columns are
        // nullable, so existing rows need no values.
        db.ExecuteNonQuery(connection,
            @"IF COL_LENGTH('TsysAsServer', 'adWarningSent') IS NULL
			BEGIN
			   ALTER TABLE [TsysAsServer]
			   ADD [adWarningSent] [bit] NULL
			END
			IF COL_LENGTH('TsysAsServer', 'adWarningSentDate') IS NULL
			BEGIN
			   ALTER TABLE [TsysAsServer]
			   ADD [adWarningSentDate] [datetime] NULL
			END
			IF COL_LENGTH('TsysAsServer', 'appUpTimeWarningSent') IS NULL
			BEGIN
			   ALTER TABLE [TsysAsServer]
			   ADD [appUpTimeWarningSent] [bit] NULL
			END
			IF COL_LENGTH('TsysAsServer', 'appUpTimeWarningSentDate') IS NULL
			BEGIN
			   ALTER TABLE [TsysAsServer]
			   ADD [appUpTimeWarningSentDate] [datetime] NULL
			END");
    }

    public virtual void InsertMissingDefaultGroups(IDB db, IDbConnection connection)
    {
        // Adds the administrator menu entry only when that exact group and menuitem pair is
        // missing, so rerunning creates no duplicate.
        db.ExecuteNonQuery(connection,
            @"IF NOT EXISTS (SELECT TOP 1 ID FROM TgrpMenuitems WHERE groupname = 'administrator' AND menuitem = 'service&mode=status')
				BEGIN
					INSERT INTO [TgrpMenuitems]([groupname], [menuitem], [orderno])
					VALUES ('administrator', 'service&mode=status', '14')
				END");
    }

    public virtual void InsertMissingTblAssetCustom(IDB db, IDbConnection connection)
    {
        // First deletes tblAssetCustom rows whose assetid has no Tassets row. It then adds uptime
        // to both tables and licenseMode and userSID to tblAssetCustom, each only if missing. The
        // delete runs on every call; each ALTER runs only while its column is absent.
        db.ExecuteNonQuery(connection,
            @"delete tblAssetCustom where assetid not in (select id from tassets (nolock));
            IF NOT EXISTS (
                SELECT * 
                FROM sys.columns 
                WHERE 
                object_id = OBJECT_ID('tblAssetCustom') 
                AND 
                name = 'uptime'
            )
            BEGIN
                ALTER TABLE tblAssetCustom ADD [uptime] [int] NULL;
            END
            IF NOT EXISTS (
                SELECT * 
                FROM sys.columns 
                WHERE 
                object_id = OBJECT_ID('Tassets') 
                AND 
                name = 'uptime'
            )
            BEGIN
                ALTER TABLE Tassets ADD [uptime] [int] NULL;
            END
            IF NOT EXISTS (
                SELECT * 
                FROM sys.columns 
                WHERE 
                object_id = OBJECT_ID('tblAssetCustom') 
                AND 
                name = 'licenseMode'
            )
            BEGIN
                ALTER TABLE tblAssetCustom ADD [licenseMode] [varchar](15) NULL;
            END
            IF COL_LENGTH('tblassetcustom', 'userSID') IS NULL
            BEGIN
                ALTER TABLE tblassetcustom ADD userSID varchar(250) NULL;
            END");
    }

    public virtual void DeleteEmptyOUUsers(IDB db, IDbConnection connection)
    {
        // Removes AD user objects that have no sAMaccountName.
        db.ExecuteNonQuery(connection,
            @"DELETE FROM TsysADobject WHERE type = 'USER' AND sAMaccountName Is null");
    }

    public virtual void RemoveOldCurrentScans(IDB db, IDbConnection connection, string server)
    {
        // Drops all of this server's entries from TscanCurrentList, matching the name exactly.
        db.ExecuteNonQuery(connection,
            @"DELETE FROM TscanCurrentList WHERE scanServer = @scanServer",
            db.NewDBParameter("@scanServer", server));
    }

    public virtual void WriteServiceStatus(IDB db, string server, long totalProcessed)
    {
        // Heartbeat update on this server's row, found by lower-cased name. It sets lastResponse
        // from GetCurrentDateSql, serviceRunning to 1, and totalScans to the count, which is sent
        // as a double.
        db.ExecuteNonQuery(@"UPDATE TsysAsServer
	                         SET lastResponse = " + GetCurrentDateSql +
                           @", 
	            			 serviceRunning = 1 ,
                             totalScans = @totalProcessed
	            			 WHERE LOWER(server) = @server;",
            db.NewDBParameter("@server", server.ToLowerInvariant()),
            db.NewDBParameter("@totalProcessed", (double)totalProcessed));
    }

    public virtual bool IsServerDown(IDB db, string server)
    {
        var response = db.ExecuteScalar(
            @"SELECT lastResponse FROM TsysAsServer WHERE LOWER(server) = @server;",
            db.NewDBParameter("@server", server.ToLowerInvariant()));

        // Reports down only when the scalar is null or DBNull. Any recorded lastResponse, however
        // old, makes the result false.
        return (response == null || DBNull.Value == response);
    }

    public virtual void UpdateAdObjectLastScanned(IDB db, IDbConnection connection, int id)
    {
        // Stamps lastScanned for one AD object; the id parameter is built by DB.Instance.
        db.ExecuteNonQuery(connection,
            @"UPDATE TsysADobject
	            SET lastScanned = " + GetCurrentDateSql +
            @" WHERE id = @id",
            DB.Instance.NewDBParameter("@id", id));
    }

    public virtual void UpdateAdObjectId(IDB db, IDbConnection connection, int id, string userName, string domain)
    {
        // Despite the name, sets sAMaccountName, domain and lastScanned on the AD object with this
        // id; the id itself is not changed.
        db.ExecuteNonQuery(connection,
            @"UPDATE TsysADobject
	            SET lastScanned = " + GetCurrentDateSql +
            @", sAMaccountName = @sAMAccountName, domain=@domain
	            WHERE id = @id;",
            db.NewDBParameter("@id", id),
            db.NewDBParameter("@sAMAccountName", userName),
            db.NewDBParameter("@domain", domain));
    }

    public virtual void DeleteAdObjectRelation(IDB db, IDbConnection connection, int parentId, int childId)
    {
        db.ExecuteNonQuery(connection,
            "DELETE FROM TsysADrelation WHERE childId = @childId AND parentId = @parentId",
            DB.Instance.NewDBParameter("@childId", childId),
            DB.Instance.NewDBParameter("@parentId", parentId));
    }

    public virtual void InsertAdObjectRelation(IDB db, IDbConnection connection, int parentId, int childId)
    {
        // Adds a parent/child link without checking for an existing one. DeleteAdObjectRelation
        // removes links by the same pair.
        db.ExecuteNonQuery(connection,
            @"INSERT INTO TsysADrelation (parentId, childId) VALUES(@parentId, @childId);",
            DB.Instance.NewDBParameter("@childId", childId),
            DB.Instance.NewDBParameter("@parentId", parentId));
    }

    public virtual void SetAdObjectForAdComputer(IDB db, IDbConnection connection, int objectId, int assetId)
    {
        // Links an AD object to an asset in three places in one batch. It sets adObjectId on
        // TsysASassets and on Tassets, and inserts a tassetsADComputer row on every call, even
        // when that link already exists.
        db.ExecuteNonQuery(connection,
            @"UPDATE TsysASassets SET adObjectId = @adObjectId WHERE assetid = @assetId;
				UPDATE Tassets SET adObjectId = @adObjectId WHERE id = @assetId;
                INSERT INTO tassetsADComputer(assetId,adObjectId) values(@assetId,@adObjectId)",
            db.NewDBParameter("@adObjectId", objectId),
            db.NewDBParameter("@assetId", assetId));
    }

    public virtual void SetEmailForUser(IDB db, IDbConnection connection, string email, int userId)
    {
        // Overwrites the email of the user with this userid.
        db.ExecuteNonQuery(connection,
            @"UPDATE TUsers SET email = @email WHERE userid = @userid;",
            db.NewDBParameter("@email", email),
            db.NewDBParameter("@userid", userId));
    }

    public void TruncateDeviceRecognition(IDB db, IDbConnection connection)
    {
        // Empties TdeviceRecognition completely. Unlike the other members, this method is not
        // virtual.
        db.ExecuteNonQuery(connection, "TRUNCATE TABLE dbo.TdeviceRecognition");
    }

    public void TruncateRecognitionQueue(IDB db, IDbConnection connection)
    {
        // Empties TscanQueueRecognition completely and is also not virtual.
        db.ExecuteNonQuery(connection, "TRUNCATE TABLE dbo.TscanQueueRecognition");
    }
}
