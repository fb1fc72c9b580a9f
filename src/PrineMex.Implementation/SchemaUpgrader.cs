/*
 * Brings a SQL Server database schema up to the newest known version by running numbered SQL
 * scripts embedded as resources, plus C# data migrations tied to particular versions. RunUpgrade
 * reads the stored schema version and builds a fresh schema when the database is empty. When
 * several scan servers share the database, it first takes a row lock in TsysConfig.
 * ExecuteUpgradeScriptsSqlServerBreakingNetwork then ensures the ralvorixuser schema exists, frees
 * log space when needed, and runs every script above the current version in ascending order,
 * re-reading the version before each one. The lock is released in a finally block, and
 * change-tracking triggers are rebuilt only when a cloud configuration exists.
 */
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Mailing.Sanitizer;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.vCenter;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Vmware;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Sql;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

internal static class SchemaUpgrader
{
    #region Variable declaration

    /// <summary>
    /// Resource-name prefix of the upgrade scripts, fixed once when the type is initialised from
    /// the configured database kind; GetUpgradeVersionList and the log messages both depend on it.
    /// </summary>
    private static readonly string FILENAME_UPGRADESCRIPT = ServiceStarter.ScanConfig.IsSqlServer ? "upgradescript" : "CEupgradescript";

    #endregion

    #region Public Methods

    /// <summary>
    /// Entry point that decides whether an upgrade is needed and what it starts from. Every error
    /// in the schema-building steps is logged and the upgrade goes on, so a partial failure does
    /// not stop the later scripts.
    /// </summary>
    public static void RunUpgrade(IDbConnection conn)
    {
        // Only SQL Server databases are upgraded here; for any other kind the method returns
        // before opening the connection.
        if (!ServiceStarter.ScanConfig.IsSqlServer)
        {
            return;
        }

        DB.Instance.OpenConnBreakingNetwork(conn);

        // GetCurrentSchemaVersion returns int.MaxValue when the version could not be read, 0 for
        // an empty database, or the stored value.
        int currentDbVersion = GetCurrentSchemaVersion(conn);
        if (currentDbVersion == int.MaxValue)
        {
            return;
        }

        // 295 is the highest script version this code applies; a database already at or above it
        // needs nothing.
        if (currentDbVersion >= 295)
        {
            return;
        }

        var serverCount = Utils.FixDbNullInt(DB.Instance.ExecuteScalarBreakingNetwork(conn, @"SELECT COUNT(1) FROM tsysASServers", true));
        // The cross-server lock is taken only when the schema is past 133 and more than one server
        // is registered in tsysASServers. With a single server, or a version of 133 or lower, the
        // scripts run without it.
        bool lockDatabaseForUpgrade = currentDbVersion > 133
                                      && ServiceStarter.ScanConfig.IsSqlServer
                                      && serverCount > 1
                                      && currentDbVersion < 295;
        if (lockDatabaseForUpgrade)
        {
            // Makes the loop sleep only between attempts, so the first claim of the lock is made
            // at once.
            bool firstRun = true;
            int myRows;
            do
            {
                if (!firstRun)
                {

#pragma warning disable HAA0601
                    Thread.Sleep(5000);
#pragma warning restore HAA0601
                }
                firstRun = false;
                // Claims the lock by writing this server's name where the column is empty or
                // already holds this server. A result of zero rows means another server holds it,
                // and the loop retries every 5 seconds with no limit.
                myRows = DB.Instance.ExecuteNonQueryBreakingNetwork(conn, @"UPDATE TsysConfig SET ServerCurrentlyUpdating=@ServerCurrentlyUpdating WHERE ServerCurrentlyUpdating IS NULL OR ServerCurrentlyUpdating=@ServerCurrentlyUpdating", DB.Instance.NewDBParameter("@ServerCurrentlyUpdating", ServiceStarter.ScanConfig.ThisServer));
            } while (myRows <= 0);

        }

        //if empty database -> 0
        bool createEntireDatabase = false;
        // An empty database gets the full table, view, procedure and seed-data scripts in that
        // order. Each runs in its own try block, so one failing step is logged and the next is
        // still attempted.
        if (currentDbVersion == 0)
        {
            createEntireDatabase = true;
            // If DB_NAME() returns no row the database cannot be identified, and the method
            // returns without building or upgrading anything.
            if (DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT DB_NAME()").Rows.Count > 0)
            {
                try
                {
                    // After these four steps the version is treated as 20, so only scripts
                    // numbered above 20 run afterwards.
                    ExecuteUpgradeQueries(OrderKeys.GetResourceManager().GetObject("tables"), "Create Tables", conn);
                }
                catch (Exception ex)
                {
                    Logging.Error(ex.GetInnermostExceptionMessage("Error creating tables"), ex);
                }

                try
                {
                    ExecuteUpgradeQueries(OrderKeys.GetResourceManager().GetObject("views"), "Create Views", conn);
                }
                catch (Exception ex)
                {
                    Logging.Error(ex.GetInnermostExceptionMessage("Error creating views"), ex);
                }

                try
                {
                    ExecuteUpgradeQueries(OrderKeys.GetResourceManager().GetObject("procedures"), "Add Procedures", conn);
                }
                catch (Exception ex)
                {
                    Logging.Error(ex.GetInnermostExceptionMessage("Error creating procedures"), ex);
                }

                try
                {
                    ExecuteUpgradeQueries(OrderKeys.GetResourceManager().GetObject("populatedata"), "Populate Data", conn);
                }
                catch (Exception ex)
                {
                    Logging.Error(ex.GetInnermostExceptionMessage("Error populating data"), ex);
                }
                //end empty database -->
                currentDbVersion = 20;
            }
            else
            {
                Logging.Info("Could not get the current database name. Skipping upgrade.");
                return;
            }
        }

        //now upgrade!!!
        ExecuteUpgradeScriptsSqlServerBreakingNetwork(currentDbVersion, 295, lockDatabaseForUpgrade, conn, createEntireDatabase);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Runs the selected scripts in ascending version order, with each script's extra C# migration
    /// right after it. The finally block releases the lock even when a step throws. The trigger
    /// rebuild runs only when the try block finishes normally, so the early returns for "no
    /// scripts" or "schema not validated" skip it.
    /// </summary>
    private static void 
        ExecuteUpgradeScriptsSqlServerBreakingNetwork(int currentDbVersion, int maxUpgradeVersion, bool lockedDuringUpgrade, IDbConnection conn, bool createEntireDatabase)
    {
        try
        {
            //Order version scripts in a sorted dictionary
            var versions = GetUpgradeVersionList(currentDbVersion, maxUpgradeVersion);
            // An empty list means no resource matched the version range (current, 295], so nothing
            // runs. Because the return is inside the try, the finally block still releases the
            // lock.
            if (versions.Count == 0)
            {
                Logging.Info("Could not find any upgrade script.");
                return;
            }

            try
            {
                // The SQL batch reports 1 when the ralvorixuser schema already exists and 2 after
                // creating it, so the result tells which branch ran.
                var schemaAction = Utils.FixDbNullInt(DB.Instance.ExecuteScalarBreakingNetwork(conn,
                @"IF EXISTS (SELECT * FROM sys.schemas WHERE name = 'ralvorixuser')
	                                            BEGIN
	                                            SELECT 1
	                                            END
                                            ELSE
	                                            BEGIN
	                                            EXEC('CREATE SCHEMA ralvorixuser')
	                                            SELECT 2
	                                            END", false));

                switch (schemaAction)
                {
                    case 1:
                        Logging.Info("Schema 'ralvorixuser' already exists, skipping creation.");
                        break;
                    case 2:
                        Logging.Info("Schema 'ralvorixuser' did not exist and is created.");
                        break;
                    // Any other result ends the whole upgrade. An exception here, by contrast, is
                    // only logged and the upgrade goes on.
                    default:
                        Logging.Info("Could not validate schema 'ralvorixuser'.");
                        return;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(ex.GetInnermostExceptionMessage("Unexpected Error during evaluation of ralvorixuser schema."), ex);
            }

            // TruncateDataBase clears log tables only when the database is close to its edition's
            // size limit; otherwise this step changes nothing.
            Logging.Info("Start truncating database during upgrade.");
            TruncateDataBase(conn);
            Logging.Info("End truncating database during upgrade.");

            // SortedDictionary enumerates keys in ascending order, so scripts run oldest first,
            // e.g. 21, 22, … 295.
            foreach (KeyValuePair<int, object> entry in versions)
            {
                int keyValue = entry.Key;
                // The version is re-read before every script, so a script is skipped once the
                // stored version has already reached its number. This value also feeds the
                // version-129 check below.
                currentDbVersion = GetCurrentSchemaVersion(conn);
                if (keyValue > currentDbVersion)
                {
                    // For version 20, primary keys on the asset-relation and license tables are
                    // removed before the script and added again after it.
                    if (keyValue == 20) { 
                        RemovePrimaryKey.RemovePrimaryKeyTblAssetRelationAndTblAssetsRelationSoftware(conn, up: true);
                        RemovePrimaryKey.RemovePrimaryKeyLicenseInformation(conn, up: true);
                    }

                    //do regular tasks
                    try
                    {
                        // A failing script is logged and the loop continues. Because the version
                        // is re-read each time, a later script runs only if its number is above
                        // the version stored at that point.
                        ExecuteUpgradeQueries(entry.Value, FILENAME_UPGRADESCRIPT + keyValue.ToString(), conn);
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex.GetInnermostExceptionMessage(string.Format("Error executing upgrade script {0}{1}.", FILENAME_UPGRADESCRIPT, keyValue)), ex);
                    }

                    if (keyValue == 20) { 
                        RemovePrimaryKey.AddPrimaryKeyLicenseInformation(conn, up: true);
                        RemovePrimaryKey.AddPrimaryKeyLicenseInformation(conn, up: true);
                    }

                    //handle 'extra' tasks
                    try
                    {
                        // Data migrations tied to particular versions. They run in one shared try
                        // block after their script, so an exception in one skips the rest for that
                        // version only.
                        if (keyValue == 75)
                        {
                            CopyDonotScanTable(conn);
                        }
                        if (keyValue == 110)
                        {
                            CopyASServersTable(conn);
                            CopySendAlertReports(conn);
                        }
                        if (keyValue == 126)
                        {
                            CopyRolesAndPermissions(conn);
                        }
                        if (keyValue == 129)
                        {
                            if (currentDbVersion >= 126 || currentDbVersion <= 128)
                            {
                                CorrectRolesAndPermissions(conn);
                            }
                        }
                        if (keyValue == 144)
                        {
                            CopyKbAndMessageHtml(conn);
                        }
                        if (keyValue == 154)
                        {
                            CopyEmailAccountsAliases(conn);
                        }
                        if (keyValue == 161)
                        {
                            UpgradeOidToVmware(conn);
                        }
                        // Version 201 adds the BitLocker permissions through the role manager,
                        // using a context bound to the upgrade connection.
                        if (keyValue == 201)
                        {
                            var roleManager = PrineMex.DiContainer.GetInstance<IRoleManager>();
                            using (var databaseContext = new DatabaseContext(conn))
                            {
                                roleManager.AddBitlockerPermissions(databaseContext);
                            }
                        }
                        // Dashboard "new feature" items are created only when upgrading an
                        // existing database. A freshly built one skips them, and
                        // CreateNoviceDashboardItem acts only on 231 and 290.
                        if (!createEntireDatabase && keyValue > 229)
                        {
                            CreateNoviceDashboardItem(keyValue, conn);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex.GetInnermostExceptionMessage(string.Format("Error executing extra upgrade script {0}{1}.", FILENAME_UPGRADESCRIPT, keyValue)), ex);
                    }
                }
            }
        }
        finally
        {
            //unlock tables
            if (lockedDuringUpgrade)
            {
                // Clearing the column lets the retry loop of any other server waiting in
                // RunUpgrade claim the lock.
                DB.Instance.ExecuteNonQuery(@"UPDATE TsysConfig SET ServerCurrentlyUpdating=NULL");
            }
        }

        //recreate database triggers after upgrades are finished
        try
        {
            Logging.Info("Verifying whether there is already a cloud configuration.");
            // This block runs only after the upgrade try/finally completes without an early
            // return. Errors here are logged and not rethrown.
            var cloudConfigurationRepository = PrineMex.DiContainer.GetInstance<ICloudConfigurationRepository>();

            CloudConfiguration cloudConfiguration;
            using (var dbContext = new DatabaseContext())
            {
                cloudConfiguration = cloudConfigurationRepository.FirstOrDefault(dbContext);
            }
            // Without a cloud configuration the triggers are not rebuilt.
            if (cloudConfiguration == null)
            {
                Logging.Info("No cloud configuration found.");
                return; 
            } 

            Logging.Info("Recreating the database triggers because the Service has been upgraded.");
            var databaseSqlServerManager = PrineMex.DiContainer.GetInstance<IDatabaseSqlServerManager>();
            databaseSqlServerManager.CreateChangeTrackingTriggers(DB.Instance.ConnectionString);
        }
        catch (Exception ex)
        {
            Logging.Error(ex.GetInnermostExceptionMessage("Something went wrong during the recreate of the database triggers."), ex);
        }
    }


    /// <summary>
    /// Empties the event-log tables only when the server reports engine edition 4 and used space is
    /// within 300 of the edition's maximum. Any error while measuring is logged and leaves
    /// freeSpaceNeeded false, so nothing is truncated.
    /// </summary>
    private static void TruncateDataBase(IDbConnection conn)
    {
        bool freeSpaceNeeded = false;
        try
        {
            // Returns the engine edition and a maxsize picked from the version string for edition
            // 4. maxsize is NULL when no listed version matches, and -1 for other editions.
            var dt = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT d.engine_edition , maxsize = CASE WHEN engine_edition = 4 THEN CASE WHEN d.sversion_name LIKE '%2014%' THEN 10 WHEN d.sversion_name LIKE '%2012%' THEN 10 WHEN d.sversion_name LIKE '%2008 R2%' THEN 10 WHEN d.sversion_name LIKE '%2008%' THEN 4 WHEN d.sversion_name LIKE '%2005%' THEN 4 END ELSE -1 END FROM (SELECT sversion_name = SUBSTRING(v.ver, 0, CHARINDEX('-', v.ver) - 1) , engine_edition = SERVERPROPERTY('EngineEdition') , edition = SERVERPROPERTY('Edition') , server_name = SERVERPROPERTY('ServerName') FROM (SELECT ver = @@VERSION) v ) d");

            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["engine_edition"].ToString() == "4")
                {
                    // maxsize is scaled by 1024 to match the file sizes below, which are size/128,
                    // i.e. megabytes of 8 KB pages. A NULL maxsize becomes 0 and a -1 becomes
                    // negative, and both skip the check.
                    long value = (dt.Rows[0]["maxsize"] as int? ?? 0) * 1024;

                    if (value > 0)
                    {
                        var dtFiles = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT name AS 'File Name' , physical_name AS 'Physical Name' , size/128 AS 'Size',size/128.0 - CAST(FILEPROPERTY(name, 'SpaceUsed') AS int)/128.0 AS 'Available'FROM sys.database_files;");

                        long totalSize = 0;
                        // totalSize adds up each file's size minus its free space, giving used
                        // space.
                        foreach (DataRow row in dtFiles.Rows)
                        {
                            totalSize = totalSize + Convert.ToInt32(row["Size"].ToString());
                            totalSize = totalSize - Convert.ToInt32(Math.Truncate((decimal)row["Available"]));
                        }

                        // Example: maxsize 10 gives value 10240. Files totalling 10000 with 100
                        // available give totalSize 9900, and 10240 − 9900 = 340 > 300, so no
                        // truncation. At 9950 used the gap is 290 and truncation happens.
                        if ((value - totalSize) <= 300)
                        {
                            freeSpaceNeeded = true;
                        }
                    }
                }
            }
        }
        catch (Exception exception)
        {
            Logging.Error("Error during make free space in database", exception);
        }

        if (!freeSpaceNeeded)
            return;

        // The three child log tables are emptied first, since they reference tblNtlogMessage.
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "TRUNCATE TABLE [tblNtlog]");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "TRUNCATE TABLE [tblWindowsClusterLog]");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "TRUNCATE TABLE [tblHyperVLog]");
        // TRUNCATE TABLE is refused on a table referenced by a foreign key, so the three
        // constraints are dropped before tblntlogmessage is truncated.
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblNtlog] DROP CONSTRAINT [FK_tblntlog_tblntlogmessage]");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblWindowsClusterLog] DROP CONSTRAINT [FK_tblWindowsClusterLog_tblNtlogMessage]");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblHyperVLog] DROP CONSTRAINT [FK_tblHyperVLog_tblNtlogMessage]");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "TRUNCATE TABLE tblntlogmessage");
        // The constraints are recreated WITH NOCHECK, so existing rows are not validated, and then
        // re-enabled with CHECK CONSTRAINT.
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblNtlog] WITH NOCHECK ADD CONSTRAINT [FK_tblntlog_tblntlogmessage] FOREIGN KEY([MessageID]) REFERENCES [tblNtlogMessage] ([MessageID]) NOT FOR REPLICATION");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblNtlog] CHECK CONSTRAINT [FK_tblntlog_tblntlogmessage]");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblWindowsClusterLog] WITH NOCHECK ADD CONSTRAINT [FK_tblWindowsClusterLog_tblNtlogMessage] FOREIGN KEY([EventMessageId]) REFERENCES [tblNtlogMessage] ([MessageID]) NOT FOR REPLICATION");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblWindowsClusterLog] CHECK CONSTRAINT [FK_tblWindowsClusterLog_tblNtlogMessage]");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblHyperVLog] WITH NOCHECK ADD CONSTRAINT [FK_tblHyperVLog_tblNtlogMessage] FOREIGN KEY([EventMessageId]) REFERENCES [tblNtlogMessage] ([MessageID]) NOT FOR REPLICATION");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "ALTER TABLE [tblHyperVLog] CHECK CONSTRAINT [FK_tblHyperVLog_tblNtlogMessage]");
    }

    ///<summary>
    ///Gets current schema version from database. Returns '0' when database is empty, or 'int.MaxValue' when unable to connect
    ///</summary>
    private static int GetCurrentSchemaVersion(IDbConnection conn)
    {
        // retVal stays at the scalar result on success; the catch block replaces it depending on
        // the reported error code.
        int retVal = 0;
        int myError = 0;
        try
        {
            // myError is the error code the scalar call reports through its out parameter; the
            // catch block uses it to pick a return value.
            retVal = Utils.FixDbNullInt(DB.Instance.ExecuteScalarBreakingNetwork(conn, "SELECT Schemaversion FROM TsysConfig", out myError, true));
        }
        catch (Exception ex)
        {
            // This particular error code is mapped to 0, which RunUpgrade treats as an empty
            // database that needs the full build.
            if (myError == -2146232060)
            {
                retVal = 0;
            }
            else if (myError == 0)
            {
                //if we can access the TsysConfig table, an approximate schema version is correct enough
                retVal = 20;
            }
            else
            {
                // Any other error code yields int.MaxValue, which makes RunUpgrade stop without
                // upgrading.
                Logging.Error(ex.GetInnermostExceptionMessage("Could not get the current schema version of the database."), ex);
                retVal = int.MaxValue;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Splits a script on lines that contain only "GO" (any case, surrounding spaces ignored) and
    /// runs each batch. Text after the last GO line is never run, so a script's final batch needs a
    /// closing GO. A null script is skipped.
    /// </summary>
    private static void ExecuteUpgradeQueries(object upgradeScripts, string descr, IDbConnection conn)
    {
        if (upgradeScripts == null)
        {
            return;
        }

        var sb = new System.Text.StringBuilder();
        Logging.Info("Starting update: " + descr);

        // Comments are stripped before splitting, so a GO inside a comment does not end a batch.
        using (var reader = new StringReader(SqlUtils.RemoveComments(upgradeScripts.ToString(), false, false)))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (string.Equals(line.Trim(), "GO", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Empty batches, such as two GO lines in a row, are not sent to the server.
                    var sqlPart = sb.ToString().Trim();
                    if (sqlPart.Length > 0)
                    {
                        DB.Instance.ExecuteUpgradeQueryBreakingNetwork(conn, sqlPart);
                    }

                    sb.Clear();
                }
                else
                {
                    sb.AppendLine(line);
                }
            }
        }
    }

    /// <summary>
    /// Collects script resources whose name is the prefix followed by an integer in the range
    /// (fromVersion, toVersion]. Example: from 20 to 295 takes "upgradescript21" through
    /// "upgradescript295" but not "upgradescript20".
    /// </summary>
    private static SortedDictionary<int, object> GetUpgradeVersionList(int fromVersion, int toVersion)
    {
        var retVal = new SortedDictionary<int, object>();
        // The resource set is loaded for the current UI culture with fallback to parent cultures
        // allowed.
        var resourceSet = OrderKeys.GetResourceManager().GetResourceSet(CultureInfo.CurrentUICulture, true, true);
        //get version into collection
        foreach (DictionaryEntry entry in resourceSet)
        {
            string resScript = entry.Key.ToString();
            if (resScript.StartsWith(FILENAME_UPGRADESCRIPT))
            {
                int scriptVersion;
                // Names whose remainder is not an integer are ignored. Two names parsing to the
                // same number would make Add throw.
                if (int.TryParse(resScript.Replace(FILENAME_UPGRADESCRIPT, "").Trim(), out scriptVersion) && scriptVersion > fromVersion && scriptVersion <= toVersion)
                {
                    retVal.Add(scriptVersion, entry.Value);
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Copies every TsysDonotscan entry to all servers in tsysASServers. Each asset name's rows are
    /// deleted and then re-inserted once per server with the original comment.
    /// </summary>
    private static void CopyDonotScanTable(IDbConnection conn)
    {
        var dt = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT * FROM TsysDonotscan");
        try
        {
            foreach (DataRow row in dt.Rows)
            {
                // The delete removes every row with this asset name before the per-server rows are
                // inserted.
                DB.Instance.ExecuteNonQuery(conn, "DELETE FROM TsysDonotscan WHERE Assetname=@Assetname", DB.Instance.NewDBParameter("@Assetname", row["Assetname"]));

                // The server list is queried again for each row.
                using (var servers = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT Servername FROM tsysASServers"))
                {
                    foreach (DataRow server in servers.Rows)
                    {
                        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO TsysDonotscan (ServerName, Assetname, Comment) values (@ServerName,@Assetname,@Comment)",
                            DB.Instance.NewDBParameter("@ServerName", server["ServerName"]),
                            DB.Instance.NewDBParameter("@Assetname", row["Assetname"]),
                            DB.Instance.NewDBParameter("@Comment", row["Comment"]));
                    }
                }
            }
        }
        finally
        {
            if (dt != null)
            {
                ((IDisposable)dt).Dispose();
            }
        }
    }

    /// <summary>
    /// Copies mail settings from tsysASServers into one tsysMailConfig row. It prefers the first
    /// server with alert reports or event alerts enabled and otherwise uses the first server. An
    /// empty table inserts nothing.
    /// </summary>
    private static void CopyASServersTable(IDbConnection conn)
    {
        var dt = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT * FROM tsysASServers");
        try
        {
            DataRow firstRow;
            bool haveMainRow = false;

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // The flags are compared as text, and a boolean column converts to "True" or
                    // "False".
                    if (row["SendAlertreports"].ToString() == "True" || row["SendEventAlerts"].ToString() == "True")
                    {
                        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO tsysMailConfig (ServerName, SMTPserver, SMTPport, SMTPFrom, SMTPFromDisplay, SMTPAuthenticate, SMTPUsername, SMTPPassword, SendAlertReports, SendEventAlerts, SMTPUseSSL)  VALUES (@ServerName,@SMTPserver, @SMTPport, @SMTPFrom, @SMTPFromDisplay, @SMTPAuthenticate, @SMTPUsername, @SMTPPassword, @SendAlertReports, @SendEventAlerts, @SMTPUseSSL)",
                            DB.Instance.NewDBParameter("@ServerName", row["ServerName"]),
                            DB.Instance.NewDBParameter("@SMTPserver", row["SMTPserver"]),
                            DB.Instance.NewDBParameter("@SMTPport", row["SMTPport"]),
                            DB.Instance.NewDBParameter("@SMTPFrom", row["SMTPFrom"]),
                            DB.Instance.NewDBParameter("@SMTPFromDisplay", row["SMTPFromDisplay"]),
                            DB.Instance.NewDBParameter("@SMTPAuthenticate", row["SMTPAuthenticate"]),
                            DB.Instance.NewDBParameter("@SMTPUsername", row["SMTPUsername"]),
                            DB.Instance.NewDBParameter("@SMTPPassword", row["SMTPPassword"]),
                            DB.Instance.NewDBParameter("@SendAlertReports", row["SendAlertReports"]),
                            DB.Instance.NewDBParameter("@SendEventAlerts", row["SendEventAlerts"]),
                            DB.Instance.NewDBParameter("@SMTPUseSSL", row["SMTPUseSSL"]));
                        haveMainRow = true;
                        break;
                    }
                }

                // Reached only when no server had alerts enabled, since haveMainRow forces the
                // return below.
                firstRow = dt.Rows[0];
                if (haveMainRow == true)
                {
                    return;
                }

                DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "INSERT INTO tsysMailConfig (ServerName,SMTPserver,SMTPport, SMTPFrom,SMTPFromDisplay,SMTPAuthenticate,SMTPUsername,SMTPPassword,SendAlertReports,SendEventAlerts, SMTPUseSSL)  VALUES (@ServerName,@SMTPserver, @SMTPport, @SMTPFrom, @SMTPFromDisplay, @SMTPAuthenticate, @SMTPUsername, @SMTPPassword, @SendAlertReports, @SendEventAlerts, @SMTPUseSSL)",
                    DB.Instance.NewDBParameter("@ServerName", firstRow["ServerName"]),
                    DB.Instance.NewDBParameter("@SMTPserver", firstRow["SMTPserver"]),
                    DB.Instance.NewDBParameter("@SMTPport", firstRow["SMTPport"]),
                    DB.Instance.NewDBParameter("@SMTPFrom", firstRow["SMTPFrom"]),
                    DB.Instance.NewDBParameter("@SMTPFromDisplay", firstRow["SMTPFromDisplay"]),
                    DB.Instance.NewDBParameter("@SMTPAuthenticate", firstRow["SMTPAuthenticate"]),
                    DB.Instance.NewDBParameter("@SMTPUsername", firstRow["SMTPUsername"]),
                    DB.Instance.NewDBParameter("@SMTPPassword", firstRow["SMTPPassword"]),
                    DB.Instance.NewDBParameter("@SendAlertReports", firstRow["SendAlertReports"]),
                    DB.Instance.NewDBParameter("@SendEventAlerts", firstRow["SendEventAlerts"]),
                    DB.Instance.NewDBParameter("@SMTPUseSSL", firstRow["SMTPUseSSL"]));
            }
        }
        finally
        {
            if (dt != null)
            {
                ((IDisposable)dt).Dispose();
            }
        }
    }

    /// <summary>
    /// Stores true in MultipleServersUseDefaultEncryptionKey when at most one scan server is
    /// registered. Example: 0 or 1 servers give true, 3 give false.
    /// </summary>
    private static void CopySendAlertReports(IDbConnection conn)
    {
        int serverCount = Utils.FixDbNullInt(DB.Instance.ExecuteScalarBreakingNetwork(conn,
            @"SELECT COUNT(1) FROM tsysASServers", true));

        DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
            @"UPDATE TsysConfig SET MultipleServersUseDefaultEncryptionKey = @MultipleServersUseDefaultEncryptionKey",
            DB.Instance.NewDBParameter("@MultipleServersUseDefaultEncryptionKey", (serverCount <= 1)));
    }

    /// <summary>
    /// Converts tsysWebRoles into tsysRoles, tsysRolePermissions and tsysRoleMembers. It also
    /// creates an "Asset Management 5.x" role for all web users. Nothing happens unless at least
    /// one web role has a non-blank AuthMembers list.
    /// </summary>
    private static void CopyRolesAndPermissions(IDbConnection conn)
    {
        var dt = DB.Instance.ExecuteDataTableBreakingNetwork(conn,
                @"SELECT AuthID, AuthMembers, AuthDescription FROM tsysWebRoles");

        bool haveCustomMembers = false;
        foreach (DataRow r in dt.Rows)
        {
            if (!string.IsNullOrWhiteSpace(Utils.FixDbNull<string>(r["AuthMembers"])))
            {
                haveCustomMembers = true;
                break;
            }
        }

        if (!haveCustomMembers)
        {
            return;
        }

        // Permission ID sets. Each converted role gets the asset set plus the set for its AuthID.
        int[] permissionsAsset = {19, 20, 21, 23, 24, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 46, 49};
        int[] permissionsAdmin = {1, 8};
        int[] permissionsAdd = {1, 9};
        int[] permissionsAnd = {1, 11};
        int[] permissionsAddscan = {1, 7};
        int[] permissionsScheduling = {1, 15};
        int[] permissionsDeployment = {1, 12};
        int[] permissionsAddDoc = {1, 13};
        int[] permissionsEditAssetDetails = {1, 2, 3, 4, 5};
        int[] permissionsGuest = {1, 14, 44};
        int[] permissionsModifyTabs = {1, 10};
        int[] permissionsRest = {1, 2, 3, 4, 5, 6};
        int[] permissionsModifyGlobalTabs = {1, 17};
        int[] permissionsDeleteGlobalTabs = {1, 16};
        int[] permissionsScanBitlockerUpdate = {1, 47};

        // Default members are all web users except the two unauthenticated placeholder names, with
        // blank names dropped.
        var dtUsers = DB.Instance.ExecuteDataTableBreakingNetwork(conn,
            @"SELECT Username FROM tsysWebUsers WHERE username <> '.\Unauthenticated' AND username <> '..\Unauthenticated'");

        var defaultRoleMembers = new List<string>();
        foreach (DataRow r in dtUsers.Rows)
        {
            string username = Utils.FixDbNull<string>(r["Username"]);
            if (!string.IsNullOrWhiteSpace(username))
            {
                defaultRoleMembers.Add(username);
            }
        }

        // Roles with an empty comma-separated AuthMembers list get all default members instead.
        foreach (DataRow r in dt.Rows)
        {
            //if no custom member list was created, assign defaultroles with default members to the role
            var members = (Utils.FixDbNull<string>(r["AuthMembers"]) ?? "").Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (members.Length == 0)
            {
                members = defaultRoleMembers.ToArray();
            }

            int authId = Utils.FixDbNullInt(r["AuthID"]);
            string description = Utils.FixDbNull<string>(r["AuthDescription"]);

            // Example: AuthID 3 gets the 24 asset permissions plus {1, 9}, giving 26 rows in
            // tsysRolePermissions.
            var permissions = new List<int>(permissionsAsset);

            switch (authId)
            {
                case 2:
                    permissions.AddRange(permissionsAdmin);
                    break;
                case 3:
                    permissions.AddRange(permissionsAdd);
                    break;
                case 4:
                    permissions.AddRange(permissionsAnd);
                    break;
                case 5:
                    permissions.AddRange(permissionsAddscan);
                    break;
                case 6:
                    permissions.AddRange(permissionsScheduling);
                    break;
                case 7:
                    permissions.AddRange(permissionsDeployment);
                    break;
                case 8:
                    permissions.AddRange(permissionsAddDoc);
                    break;
                case 9:
                    permissions.AddRange(permissionsEditAssetDetails);
                    break;
                case 10:
                    permissions.AddRange(permissionsGuest);
                    break;
                case 11:
                    permissions.AddRange(permissionsModifyTabs);
                    break;
                case 12:
                    permissions.AddRange(permissionsRest);
                    break;
                case 16:
                    permissions.AddRange(permissionsModifyGlobalTabs);
                    break;
                case 17:
                    permissions.AddRange(permissionsDeleteGlobalTabs);
                    break;
                // AuthID 1, 13, 14, 15 and any ID above 17 are skipped entirely: no role,
                // permissions or members are created for them.
                case 1:
                    continue; //do not assign asset rights to admin role
                default:
                    continue; //do not automatically assign default (custom) role rights
            }

            // The role key is obtained from a select and an insert statement keyed on the role's
            // description.
            int roleId = DB.Instance.GetUniqueKeyBreakingNetwork(conn,
                "SELECT * FROM tsysRoles WHERE Name=@n",
                "INSERT INTO tsysRoles (Name) VALUES (@n)",
                DB.Instance.NewDBParameter("@n", description));

            foreach (int permID in permissions)
            {
                DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                    @"INSERT INTO tsysRolePermissions (RoleID, PermissionID) VALUES (@RoleID, @PermissionID)",
                    DB.Instance.NewDBParameter("@RoleID", roleId),
                    DB.Instance.NewDBParameter("@PermissionID", permID));
            }

            // Member names are trimmed and blank entries are skipped.
            foreach (string thisMember in members)
            {
                if (!string.IsNullOrWhiteSpace(thisMember))
                {
                    DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                        @"INSERT INTO tsysRoleMembers (RoleID, Member) VALUES (@RoleID, @Member)",
                        DB.Instance.NewDBParameter("@RoleID", roleId),
                        DB.Instance.NewDBParameter("@Member", thisMember.Trim()));
                }
            }
        }

        int fullAccessRoleId = DB.Instance.GetUniqueKeyBreakingNetwork(conn,
            "SELECT * FROM tsysRoles WHERE Name=@n",
            "INSERT INTO tsysRoles (Name) VALUES (@n)",
            DB.Instance.NewDBParameter("@n", "Asset Management 5.x"));

        // The key for "Asset Management 5.x" is requested before the member count check, so that
        // check only skips adding its permissions and members. The role gets the asset set plus
        // {1, 47}.
        var allpermissions = new List<int>(permissionsAsset);
        allpermissions.AddRange(permissionsScanBitlockerUpdate);


        //Assign to the default members the Asset visibility permissions as well
        if (defaultRoleMembers.Count <= 0)
        {
            return;
        }


        foreach (int permID in allpermissions)
        {
            DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                @"INSERT INTO tsysRolePermissions (RoleID, PermissionID) VALUES (@RoleID, @PermissionID)",
                DB.Instance.NewDBParameter("@RoleID", fullAccessRoleId),
                DB.Instance.NewDBParameter("@PermissionID", permID));
        }

        foreach (string thisMember in defaultRoleMembers)
        {
            if (!string.IsNullOrWhiteSpace(thisMember))
            {
                DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                    @"INSERT INTO tsysRoleMembers (RoleID, Member) VALUES (@RoleID, @Member)",
                    DB.Instance.NewDBParameter("@RoleID", fullAccessRoleId),
                    DB.Instance.NewDBParameter("@Member", thisMember.Trim()));

                // Each default member's htblusers row is also pointed at this role by name.
                DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                    @"UPDATE htblusers SET Roleid=@Roleid WHERE name=@name",
                    DB.Instance.NewDBParameter("@Roleid", fullAccessRoleId),
                    DB.Instance.NewDBParameter("@name", thisMember.Trim()));
            }
        }
    }

    /// <summary>
    /// Remaps permission IDs inside the roles named Deployment (12→17), Add docs (9→13) and
    /// GlobalTabs (12→16).
    /// </summary>
    private static void CorrectRolesAndPermissions(IDbConnection conn)
    {
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
            @"UPDATE tsysRolePermissions SET PermissionID = 17 WHERE PermissionID = 12 AND RoleID IN (SELECT RoleID FROM tsysRoles WHERE Name = 'Deployment')");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
            @"UPDATE tsysRolePermissions SET PermissionID = 13 WHERE PermissionID = 9 AND RoleID IN (SELECT RoleID FROM tsysRoles WHERE Name = 'Add docs')");
        DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
            @"UPDATE tsysRolePermissions SET PermissionID = 16 WHERE PermissionID = 12 AND RoleID IN (SELECT RoleID FROM tsysRoles WHERE Name = 'GlobalTabs')");
    }

    /// <summary>
    /// Rewrites every knowledge-base message with its HTML passed through HtmlSanitizer, one UPDATE
    /// per row.
    /// </summary>
    private static void CopyKbAndMessageHtml(IDbConnection conn)
    {
        var firstRow = DB.Instance.ExecuteDataTableBreakingNetwork(conn, @"SELECT kbid, message FROM htblknowledgebase");

        foreach (DataRow row in firstRow.Rows)
        {
            DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                @"UPDATE htblknowledgebase SET message = @message WHERE kbid = @kbid",
                DB.Instance.NewDBParameter("@message", HtmlSanitizer.SanitizeHtml(row["message"].ToString())),
                DB.Instance.NewDBParameter("@kbid", row["kbid"]));
        }
    }

    /// <summary>
    /// Splits each email account's semicolon-separated aliases into separate
    /// htblemailaccountaliases rows that carry the account's display name. Example: two aliases
    /// with an empty entry between them give two rows.
    /// </summary>
    private static void CopyEmailAccountsAliases(IDbConnection conn)
    {
        var firstRow = DB.Instance.ExecuteDataTableBreakingNetwork(conn, @"SELECT accountid, aliases, displayname FROM htblemailaccounts");

        foreach (DataRow row in firstRow.Rows)
        {
            var emails = row["aliases"].ToString().Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var email in emails)
            {
                DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                    @"INSERT htblemailaccountaliases (accountid, email, displayname) VALUES (@accountid, @email, @displayname)",
                    DB.Instance.NewDBParameter("@accountid", row["accountid"]),
                    DB.Instance.NewDBParameter("@email", email),
                    DB.Instance.NewDBParameter("@displayname", row["displayname"]));
            }
        }
    }

    /// <summary>
    /// For assets of Assettype 18 that have a tblVmwareInfo row without "vcenter" in the version,
    /// moves their network and disk data under the host and converts their guests. It then
    /// upper-cases all guest MAC addresses. One try block covers everything, so an error stops the
    /// remaining work and is logged.
    /// </summary>
    private static void UpgradeOidToVmware(IDbConnection conn)
    {
        try
        {
            var dtAssets = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT AssetID, lastchanged, lasttried FROM tblAssets WHERE Assettype = 18");
            foreach (DataRow assetsDr in dtAssets.Rows)
            {
                var assetId = Utils.FixDbNullInt(assetsDr["AssetID"]);
                var dtVmwareInfo = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT VmwareID, Version FROM tblVmwareInfo WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetId));
                // Assets without a tblVmwareInfo row are left as they are, and only the first such
                // row is used.
                if (dtVmwareInfo.Rows.Count == 0)
                {
                    continue;
                }

                var version = Utils.FixDbNull<string>(dtVmwareInfo.Rows[0]["Version"]);
                // The version text is compared case-insensitively, so vCenter entries in any
                // casing are skipped.
                if (!string.IsNullOrWhiteSpace(version) && version.ToLowerInvariant().Contains("vcenter"))
                {
                    continue;
                }

                var hostId = Utils.FixDbNullInt(dtVmwareInfo.Rows[0]["VmwareID"]);
                // The asset's networks are detached from the asset and attached to the host as
                // host-type networks.
                DB.Instance.ExecuteNonQueryBreakingNetwork(conn,
                    "UPDATE tblVmwareNetwork SET AssetId = null, HostID=@HostID, NetworkType=@NetworkType WHERE AssetID=@AssetID",
                    DB.Instance.NewDBParameter("@AssetID", assetId),
                    DB.Instance.NewDBParameter("@NetworkType", NetworkType.Host),
                    DB.Instance.NewDBParameter("@HostID", hostId));

                var dtDiskInfo = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT DiskID FROM tblVmwareDisk WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetId));
                foreach (DataRow dr in dtDiskInfo.Rows)
                {
                    // A new datastore row is created for each disk, and the disk is moved from the
                    // asset to that datastore.
                    var dsId = DB.Instance.ExecuteInsertBreakingNetwork(conn, "INSERT INTO tblVmwareDatastores(HostID, Accessible) VALUES (@HostID, 1)", DB.Instance.NewDBParameter("@HostID", hostId));
                    DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareDisk SET DatastoreID=@DatastoreID, AssetID=null WHERE DiskID=@DiskID", DB.Instance.NewDBParameter("@DatastoreID", dsId), DB.Instance.NewDBParameter("@DiskID", dr["DiskID"]));
                }

                DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareInfo SET AssetType=@AssetType WHERE VmwareID=@VmwareID", DB.Instance.NewDBParameter("@AssetType", AssetTypes.VMWareHost), DB.Instance.NewDBParameter("@VmwareID", hostId));
                // The dates of the host asset become the seen and tried dates of any new guest
                // assets.
                UpgradeGuests(Utils.FixDbNullDateTime(assetsDr["lastchanged"]), Utils.FixDbNullDateTime(assetsDr["lasttried"]), hostId, assetId, conn);
            }

            //update mac addresses to capital case
            var dtAssetMac = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT GuestNetworkID, MacAddress FROM tblVmwareGuestNetwork");
            // No guest network rows means there are no MAC addresses to normalise.
            if (dtAssetMac.Rows.Count <= 0)
            {
                return;
            }


            foreach (DataRow dr in dtAssetMac.Rows)
            {
                var macAddress = dr["MacAddress"].ToString();
                if (string.IsNullOrWhiteSpace(macAddress))
                {
                    continue;
                }

                // MAC addresses are trimmed and upper-cased. Blank ones are left unchanged.
                DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareGuestNetwork SET MacAddress=@MacAddress WHERE GuestNetworkID=@GuestNetworkID", DB.Instance.NewDBParameter("@MacAddress", macAddress.Trim().ToUpperInvariant()), DB.Instance.NewDBParameter("@GuestNetworkID", dr["GuestNetworkID"]));
            }
        }
        catch (Exception ex)
        {
            Logging.Error("Error during upgrade oid vmware data: " + ex.GetInnermostExceptionMessage(""), ex);
        }
    }

    private static IDbDataParameter[] CreateMacParameters(DataTable macTable)
    {
        return macTable.AsEnumerable()
            .Select((row, index) => (IDbDataParameter)DB.Instance.NewDBParameter("@Mac" + index, row.Field<string>("MacAddress") ?? string.Empty))
            .ToArray();
    }

    /// <summary>
    /// Converts each guest of the host asset. A guest whose MAC matches an existing asset is linked
    /// to it, and a guest with no MAC rows is deleted. Otherwise a new guest asset is created in
    /// asset group 0. Errors for one guest are logged at Info level and the loop moves on.
    /// </summary>
    private static void UpgradeGuests(DateTime assetChangeTime, DateTime assetLastTried, int vmwareHostId, int vmwareHostAssetId, IDbConnection conn)
    {
        var dtGuests = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT GuestID, Name, lastchanged, Memory FROM tblVmwareGuest WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", vmwareHostAssetId));
        if (dtGuests.Rows.Count == 0)
        {
            return;
        }

        // All repositories and the guest manager share this context on the upgrade connection.
        using (var dbContext = new DatabaseContext(conn))
        {
            var assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();
            var assetGroupRepository = RepositoryBuilder.GetRepository<IAssetGroupRepository>();
            var guestRepository = RepositoryBuilder.GetRepository<IVmwareGuestRepository>();
            var agrMain = assetGroupRepository.GetAssetGroupById(0, dbContext);
            
            var vmManager = new PrineMex.BL.Vmware.VmwareGuestManager(ServiceStarter.ScanConfig, guestRepository, new TsysIPLocationsCache());

            foreach (DataRow drGuest in dtGuests.Rows)
            {
                try
                {
                    var macDt = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT MacAddress FROM tblVmwareGuestNetwork WHERE GuestID = @GuestID", DB.Instance.NewDBParameter("@GuestID", drGuest["GuestID"]));

                    bool delete = false;
                    if (macDt.Rows.Count > 0)
                    {
                        var macParameters = CreateMacParameters(macDt);
                        // Looks for an existing asset with any of the guest's MACs; the first
                        // matching row wins.
                        var dtAsset = DB.Instance.ExecuteDataTableBreakingNetwork(conn, @"SELECT tblAssetMacAddress.AssetID AS AssetID, tblAssets.Assettype AS Assettype FROM tblAssetMacAddress 
                                                                    INNER JOIN tblAssets ON tblAssetMacAddress.AssetID = tblAssets.AssetID 
                                                                    WHERE tblAssetMacAddress.Mac IN (" + string.Join(", ", macParameters.Select(p => p.ParameterName)) + ")", macParameters);

                        if (dtAsset.Rows.Count > 0)
                        {
                            var assetId = Utils.FixDbNullInt(dtAsset.Rows[0]["AssetID"]);
                            var dtNewAssetInfo = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT Assettype FROM tblAssets WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetId));
                            // The matched asset's type is kept unless it is empty, in which case
                            // VMWareGuest is used. The guest's first MAC is stored upper-cased.
                            DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "UPDATE tblVmwareGuest SET AssetID=@AssetID, HostID=@HostID, MacAddress=@MacAddress, AssetType=@AssetType WHERE GuestID=@GuestID", DB.Instance.NewDBParameter("@AssetID", assetId), DB.Instance.NewDBParameter("@HostID", vmwareHostId), DB.Instance.NewDBParameter("@MacAddress", macDt.Rows[0]["MacAddress"].ToString().Trim().ToUpperInvariant()), DB.Instance.NewDBParameter("@AssetType", string.IsNullOrEmpty(dtNewAssetInfo.Rows[0]["Assettype"].ToString()) ? AssetTypes.VMWareGuest : dtNewAssetInfo.Rows[0]["Assettype"]), DB.Instance.NewDBParameter("@GuestID", drGuest["GuestID"]));
                            delete = true;
                        }
                    }
                    else
                    {
                        // A guest without any network row is removed rather than converted.
                        delete = true;
                        DB.Instance.ExecuteNonQueryBreakingNetwork(conn, "DELETE FROM tblVmwareGuest WHERE GuestID=@GuestID", DB.Instance.NewDBParameter("@GuestID", drGuest["GuestID"]));
                    }

                    // The delete flag is set whenever the guest was already linked or removed, so
                    // asset creation is skipped. Only guests with MACs and no matching asset reach
                    // the code below.
                    if (delete)
                    {
                        continue;
                    }

                    var guest = new VirtualMachine();
                    var guestMacs = new List<VmwareGuestNetwork>();

                    if (macDt.Rows.Count > 0)
                    {
                        var assetMacParameters = CreateMacParameters(macDt);
                        // Assets whose Mac is among the guest's MACs are fetched so their
                        // AssetUnique values can be compared below.
                        var assetsWithMac = DB.Instance.ExecuteDataTableBreakingNetwork(conn, "SELECT AssetUnique FROM tblAssets WHERE Mac IN (" + string.Join(", ", assetMacParameters.Select(p => p.ParameterName)) + ")", assetMacParameters);
                        foreach (DataRow macDr in macDt.Rows)
                        {
                            // A MAC equal (ignoring case) to an existing asset's AssetUnique is
                            // left out of the guest's network devices.
                            if (assetsWithMac.Rows.Count > 0 && assetsWithMac.AsEnumerable().Any(row => string.Equals(row.Field<string>("AssetUnique"), macDr["MacAddress"] as string, StringComparison.OrdinalIgnoreCase)))
                            {
                                continue;
                            }

                            var mac = Utils.FixDbNull<string>(macDr["MacAddress"]);
                            if (!string.IsNullOrWhiteSpace(mac))
                            {
                                guestMacs.Add(new VmwareGuestNetwork { Mac = mac.ToUpperInvariant() });
                                // guest.MacAddress ends up holding the last accepted MAC in row
                                // order.
                                guest.MacAddress = mac.ToUpperInvariant();
                            }
                        }

                        guest.NetworkDevices = guestMacs;
                    }

                    // The new asset is also added to agrMain's asset list inside
                    // CreateNewVmWareAsset.
                    var asset = CreateNewVmWareAsset(drGuest, agrMain, assetChangeTime, assetLastTried, guest);

                    guest.Asset = asset;
                    vmManager.UpdateVmMacAddresses(guest, dbContext);

                    // The group is saved before the asset, and then the asset's ID is read back
                    // from AddOrUpdateAndSave.
                    assetGroupRepository.UpdateAndSave(agrMain, dbContext);

                    var newAssetId = assetRepository.AddOrUpdateAndSave(asset, dbContext).Id;

                    // The guest row is pointed at the new asset, with an empty string stored when
                    // the asset has no MAC.
                    DB.Instance.ExecuteNonQuery(conn, "UPDATE tblVmwareGuest SET AssetID=@AssetID, HostID=@HostID, MacAddress=@MacAddress, AssetType=@AssetType WHERE GuestID=@GuestID", DB.Instance.NewDBParameter("@AssetID", newAssetId), DB.Instance.NewDBParameter("@HostID", vmwareHostId), DB.Instance.NewDBParameter("@MacAddress", asset.Mac ?? string.Empty), DB.Instance.NewDBParameter("@AssetType", AssetTypes.VMWareGuest), DB.Instance.NewDBParameter("@GuestID", drGuest["GuestID"]));
                }
                catch (Exception ex)
                {
                    Logging.Info("Upgrade - VM: " + ex.Message + " " + ex.StackTrace);
                }
            }
        }
    }

    /// <summary>
    /// Builds a VMWareGuest asset from the guest row and the host's dates, and adds it to the given
    /// group. AssetUnique is the upper-cased guest MAC or, when there is none, "upgrade" followed
    /// by a new GUID, so each guest without a MAC still gets a distinct value.
    /// </summary>
    private static Asset CreateNewVmWareAsset(DataRow drGuest, AssetGroup agrMain, DateTime assetChangeTime, DateTime assetLastTried, VirtualMachine guest)
    {
        var asset = new Asset
        {
            Assettype = AssetTypes.VMWareGuest,
            AssetTypeLock = false,
            Scanserver = ServiceStarter.ScanConfig.ThisServer,
            ServiceVersion = ServiceStarter.ScanConfig.ServiceVersion,
            Lastseen = assetChangeTime,
            Firstseen = assetChangeTime,
            Lasttried = assetLastTried,
            AssetName = Utils.FixDbNull<string>(drGuest["Name"]),
            AssetCustom = new List<AssetCustom>
                {
                    new AssetCustom()
                },
            ManualMAC = false,
            Mac = guest.GetMacAddress,
            LastChanged = Utils.FixDbNullDateTime(drGuest["lastchanged"]),
            LocationID = -1,
            Memory = Utils.FixDbNull<decimal>(drGuest["Memory"]),
            AssetUnique = !string.IsNullOrWhiteSpace(guest.GetMacAddress) ? guest.GetMacAddress.ToUpperInvariant() : "upgrade" + Guid.NewGuid()
        };

        agrMain.Assets.Add(asset);
        return asset;
    }

    /// <summary>
    /// Adds the "new feature" dashboard rows for versions 231 (IDs 1 to 3) and 290 (ID 4). Other
    /// versions do nothing. On any exception it waits 5 minutes and retries with no limit, so a
    /// lasting failure keeps the upgrade waiting.
    /// </summary>
    private static void CreateNoviceDashboardItem(int version, IDbConnection conn)
    {
        bool done = false;
        do
        {
            try
            {
                INewFeatureRepository newFeatureRepository = RepositoryBuilder.GetRepository<INewFeatureRepository>();
                using (var databaseContext = new DatabaseContext(conn))
                {
                    switch (version)
                    {
                        case 231:
                            //Create everything on first create
                            newFeatureRepository.AddAndSave(new NewFeature { Id = 1, Name = "Silent Ralvorix Install", Icon = "Silent-Install-Icon.png", Link = "https://docs.example/knowledgebase/silent-install/", Version = "8.0", IsGated = false }, databaseContext);
                            newFeatureRepository.AddAndSave(new NewFeature { Id = 2, Name = "MIB Browser", Icon = "MIB-Browser-Icon.png", Link = "https://docs.example/knowledgebase/mib-browser/", Version = "8.0", IsGated = true }, databaseContext);
                            newFeatureRepository.AddAndSave(new NewFeature { Id = 3, Name = "Asset Radar", Icon = "Asset-Radar-Icon.png", Link = "https://docs.example/knowledgebase/asset-radar/", Version = "8.0", IsGated = true }, databaseContext);
                            break;
                        case 290:
                            newFeatureRepository.AddAndSave(new NewFeature { Id = 4, Name = "Credential-free Device Recognition", Icon = "Asset-Recognition-Icon.png", Link = "https://docs.example/knowledgebase/credential-free-device-recognition/", Version = "8.2", IsGated = true, PermissionId = 2 }, databaseContext);
                            break;
                    }
                }

                // Set only after the switch and the context disposal succeed, which ends the retry
                // loop.
                done = true;
            }
            catch (Exception ex)
            {
                Logging.Error("Could not connect to the database, retrying in 5 minutes.", ex);
                Thread.Sleep(TimeSpan.FromMinutes(5));
            }

        } while (!done);
    }

    #endregion
}
