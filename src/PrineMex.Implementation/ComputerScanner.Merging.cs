/*
 * Merges duplicate asset records in the database during a computer scan. CheckRenamedComputer and
 * CheckAndMergeHyperVGuestVmIntoWindowsAsset look up stored rows that share the scanned asset's
 * MAC address and hardware identity. For each match they add an audit comment, call MergeAssets to
 * move custom fields, comments, relations, performance-counter links and scan timestamps onto the
 * surviving AssetID, and then delete the other row by AssetUnique. With exactly one match the
 * stored row survives and takes over the scanned name; with several matches the scanned asset
 * survives and absorbs them all. CheckNewerScan uses the same MAC, serial and model identity to
 * tell whether a scan at least as recent is already stored, and every query runs on the connection
 * the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.IBL.HyperV;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using Asset = PrineMex.BaseClasses.Asset;

/// <summary>
/// Part of computer scan
/// </summary>
internal sealed partial class ComputerScanner : IComputerScanning
{

    /// <summary>
    /// Make the asset that is currently being inspected active
    /// </summary>
    /// <param name="a">Asset</param>
    /// <param name="con">Database connection</param>
    public void MakeAssetActive(IAsset a, IDbConnection con)
    {
        // Only a tblAssetCustom row whose State is currently 2 is switched to 1 and stamped with
        // the database server's time. An asset in any other state, or with no custom row, is left
        // unchanged and no error is raised.
        this.database.ExecuteNonQuery(
            con,
            "UPDATE tblAssetCustom SET State = 1, Lastchanged = GETDATE() WHERE AssetID = @AssetID AND State=2",
            new[] { this.database.NewDBParameter("@AssetID", a.AssetIdNumeric) });
    }

    /// <summary>
    /// Fills the 'Assetid' field of the asset with the Assetid from the db
    /// </summary>
    /// <param name="a">Asset</param>
    /// <param name="con">Database connection</param>
    public void GetAssetIDFromAssetUnique(IAsset a, IDbConnection con)
    {
        // Looks up the id by AssetUnique; when more than one row matches, the first row returned
        // wins.
        using (DataTable dt = this.database.ExecuteDataset(
            con,
            "select AssetID from tblAssets where AssetUnique=@AssetUnique",
            new[] { this.database.NewDBParameter("@AssetUnique", a.AssetUnique) }))
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                // The numeric database id is stored on the asset as its string form.
                a.AssetID = dt.Rows[0]["AssetID"].ToString();
            }
            else
            {
                // When nothing matches, AssetID keeps whatever value it already had and the miss
                // is only logged.
                Logging.Info(a.AssetUnique + ": Could not retrieve AssetID from Assetunique");
            }
        }
    }

    /// <summary>
    /// Merges Hyper-V guest records in the db into the asset that is being scanned.
    /// <para>Hyper-V guests with the same mac address, manufacturer and model (or with the mac address as assetunique) are looked up.</para>
    /// <para>A comment field will be added to the asset to indicate the merge.</para>
    /// </summary>
    /// <param name="a">Asset</param>
    /// <param name="con">Database connection</param>
    public void CheckAndMergeHyperVGuestVmIntoWindowsAsset(Asset a, IDbConnection con)
    {
        // Both MAC and serial number must be non-blank and the current server must allow
        // renamed-computer detection; otherwise no lookup or merge happens. The serial number is
        // required here even though the lookup query below does not match on it.
        if (
            string.IsNullOrWhiteSpace(a.Mac)
            || string.IsNullOrWhiteSpace(a.SerialNumber)
            || !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
        {
            return;
        }

        // Any failure in the lookup, merge, delete or update steps is caught and logged, so
        // statements that already ran stay applied and the scan goes on.
        try
        {
            if (string.IsNullOrWhiteSpace(a.AssetID))
            {
                // An asset without an id gets it from the database by AssetUnique. ExecuteScalar
                // gives null when no row matches, which becomes an empty string, so AssetID stays
                // blank for an asset that is not stored yet.
                a.AssetID =
                    (this.database.ExecuteScalar(
                        con,
                        "SELECT AssetId FROM tblAssets WHERE AssetUnique=@unique",
                        new[] { this.database.NewDBParameter("@unique", a.AssetUnique) })
                    ?? string.Empty).ToString();
                // Logs only when the lookup actually produced an id.
                if (!string.IsNullOrWhiteSpace(a.AssetID))
                {
                    Logging.LogSection(
                        LogSection.FullScan,
                        LogLevel.Debug,
                        "AssetID was empty... set AssetID with '" + a.AssetID
                        + "' based on db lookup for " + a.AssetUnique);
                }
            }

            // Finds Hyper-V guest rows that either match the scanned MAC, manufacturer and model
            // under a different AssetUnique, or whose AssetUnique is the scanned MAC itself.
            // Because of the join with tblAssetMacAddress, a guest with several matching MAC rows
            // can appear once per matching row.
            using (DataTable dt = this.database.ExecuteDataset(
                con,
                @"SELECT a.AssetID, a.AssetUnique, m.Mac, c.Manufacturer, c.Serialnumber, c.Model, a.Assettype
                                FROM tblAssets a JOIN tblAssetCustom c ON a.AssetID = c.AssetID JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID 
                                WHERE (m.Mac=@mac AND 
                                Manufacturer=@manufacturer AND c.Model=@model AND a.AssetUnique <> @assetUnique AND a.AssetType=@typehypervguest)
                                OR (AssetUnique=@mac AND AssetType=@typehypervguest)",
                new[]
                    {
                        this.database.NewDBParameter("@mac", a.Mac),
                        this.database.NewDBParameter("@manufacturer", a.Manufacturer),
                        this.database.NewDBParameter("@model", a.Model),
                        this.database.NewDBParameter("@assetUnique", a.AssetUnique),
                        this.database.NewDBParameter("@typehypervguest", AssetTypes.HyperVGuest)
                    }))
            {
                if (dt.Rows.Count > 0)
                {
                    // Exactly one match: the scanned asset is folded into the stored guest, which
                    // survives and takes on the scanned identity.
                    if (dt.Rows.Count == 1)
                    {
                        Logging.LogSection(LogSection.FullScan, LogLevel.Debug, "Hyper-V guest computer check: found 1 record with same mac address as " + a.AssetUnique);
                        LogAssetDetails(a, dt.Rows[0]);
                        var assetId = Utils.FixDbNullInt(dt.Rows[0]["AssetID"]);
                        var assetUnique = Utils.FixDbNull<string>(dt.Rows[0]["AssetUnique"]);
                        //Add comments and rename the asset so merge can do the correct update
                        if (this.database.ExecuteNonQuery(
                            con,
                            "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Ralvorix')",
                            new[]
                                {
                                    this.database.NewDBParameter("@AssetId", assetId),
                                    this.database.NewDBParameter("@comment", "Renamed Hyper-V guest " + assetUnique + " to " + a.AssetUnique)
                                }) > 0)
                        {
                            Logging.Info("[MERGE] Hyper-V guest computer check: merging " + a.AssetUnique + " into " + assetUnique);
                            // The scanned asset is the deleted side and the guest the surviving
                            // side, so blank custom fields on the guest are filled from the
                            // scanned asset and its comments and relations move to the guest. If
                            // the scanned asset has no numeric id above 0, MergeAssets returns
                            // without changing anything.
                            this.MergeAssets(a.AssetIdNumeric, Utils.FixDbNullInt(assetId), con);
                            Logging.Info("Hyper-V guest computer check: deleting " + a.AssetUnique + ", renaming " + assetUnique + " to " + a.AssetUnique);
                            // Removes the scanned asset's own row by its AssetUnique. This has to
                            // run before the update below gives the guest that same AssetUnique,
                            // otherwise the delete would also remove the surviving row.
                            var rowsaffected = this.database.ExecuteNonQuery(con, "DELETE FROM tblAssets WHERE AssetUnique=@AssetUnique", new[] { this.database.NewDBParameter("@AssetUnique", a.AssetUnique) });
                            Logging.Info($"Hyper-V guest computer check: affected rows: {rowsaffected}");
                            // Logs the scanned asset type that the guest row is about to be given.
                            Logging.LogSection(LogSection.FullScan, LogLevel.Debug, $"Converting the Hyper-V guest record in the db to a directly scanned asset of type {a.AssetType}");
                            // Overwrites the guest row with the scanned name, network identity,
                            // user, OS code, description and asset type, so it is no longer of the
                            // Hyper-V guest type and stops matching this query on later scans.
                            this.database.ExecuteNonQuery(
                                con,
                                @"UPDATE tblAssets SET AssetUnique=@assetUnique, AssetName=@assetName, FQDN = @fqdn, Domain=@domain, Mac = @mac, 
                                        AssetType = @assettype, IPAddress = @ipaddress, 
                                        Username = @username, Userdomain = @userdomain, 
                                        OScode = @oscode, Description = @description
                                        WHERE AssetID=@assetId",
                                new[]
                                    {
                                        this.database.NewDBParameter("@assetUnique", a.AssetUnique),
                                        this.database.NewDBParameter("@assetName", a.AssetName),
                                        this.database.NewDBParameter("@fqdn", a.FQDN),
                                        this.database.NewDBParameter("@domain", a.Domain),
                                        this.database.NewDBParameter("@mac", a.Mac),
                                        this.database.NewDBParameter("@assettype", a.AssetType),
                                        this.database.NewDBParameter("@ipaddress", a.IpAddress),
                                        this.database.NewDBParameter("@username", a.UserName),
                                        this.database.NewDBParameter("@userdomain", a.UserDomain),
                                        this.database.NewDBParameter("@oscode", a.OScode),
                                        this.database.NewDBParameter("@description", a.Description),
                                        this.database.NewDBParameter("@assetId", assetId)
                                    });

                            // also update the guestasset associated with this hyperv host asset
                            using (var context = new DatabaseContext(con))
                            {
                                // Passes the scanned asset's id and the surviving guest id so the
                                // host's guest link points at the row that remains.
                                hyperVGuestManager.UpdateGuestAssetId(a.AssetIdNumeric, assetId, context);
                            }

                            // The in-memory asset now refers to the surviving row, so later scan
                            // steps write to it, and its last-scanned times are reloaded from the
                            // merged data.
                            a.AssetID = assetId.ToString();
                            a.FillLastScannedTimes(con);
                        }
                    }
                    else
                    {
                        // Several matches: here the scanned asset survives, and each guest row is
                        // merged into it and deleted in turn.
                        Logging.LogSection(LogSection.FullScan, LogLevel.Debug, "Hyper-V guest computer check: found multiple records with same mac address as " + a.AssetUnique);
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            LogAssetDetails(a, dt.Rows[i]);
                            // Values stay raw column objects; assetUnique serves both as comment
                            // text and as the delete key.
                            var assetId = dt.Rows[i]["AssetID"];
                            var assetUnique = dt.Rows[i]["AssetUnique"];
                            var mac = dt.Rows[i]["Mac"];
                            //Add comments and rename the asset so merge can do the correct update
                            if (this.database.ExecuteNonQuery(
                                con,
                                "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Ralvorix')",
                                new[]
                                    {
                                        this.database.NewDBParameter("@AssetId", a.AssetIdNumeric),
                                        this.database.NewDBParameter("@comment", "Merged Hyper-V guest " + assetUnique + " into " + a.AssetUnique),
                                    }) > 0)
                            {
                                Logging.Info("[MERGE] Renamed Hyper-V guest check: merging " + assetUnique + " into " + a.AssetUnique);
                                // Argument order is reversed compared with the single-match
                                // branch: the guest is the deleted side and the scanned asset the
                                // surviving one, so each guest's comments, relations and custom
                                // values move onto the scanned asset one after another.
                                this.MergeAssets(Utils.FixDbNullInt(assetId), a.AssetIdNumeric, con);
                                // Progress is logged as position and total, for example 'deleting
                                // 2/3' for the second of three rows.
                                Logging.Info("Renamed Hyper-V guest check: deleting " + (i + 1) + "/" + dt.Rows.Count + " " + assetUnique + " " + mac);
                                // Deletes every row with the guest's AssetUnique. When one guest
                                // appears in several result rows, later iterations for it find
                                // nothing left to merge or delete and report zero affected rows.
                                var rowsaffected = this.database.ExecuteNonQuery(con, "DELETE FROM tblAssets WHERE AssetUnique=@AssetUnique", new[] { this.database.NewDBParameter("@AssetUnique", assetUnique) });
                                Logging.Info($"Renamed Hyper-V guest check: affected rows: {rowsaffected}");
                            }
                        }

                        // Reloads last-scanned times once after all merges, because MergeAssets
                        // has combined the timestamps into the scanned asset's row.
                        a.FillLastScannedTimes(con);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged at info level against the asset and are not rethrown.
            Logging.Info(a, ex, "Error when checking for renamed Hyper-V guest");
        }
    }

    /// <summary>
    /// Writes one log entry that places the scanned asset next to a matching database row, so each
    /// merge decision can be traced.
    /// </summary>
    private static void LogAssetDetails(IAsset a, DataRow row)
    {
        // Column names read from the row; the asset type name uses the lower-case 't' spelling
        // that both queries select.
        const string AssetUnique = "AssetUnique";
        const string AssetID = "AssetID";
        const string AssetName = "AssetName";
        const string Mac = "Mac";
        const string Manufacturer = "Manufacturer";
        const string Serialnumber = "Serialnumber";
        const string Model = "Model";
        const string AssetType = "Assettype";
        string logMessage = string.Empty;
        // A null asset or row writes no log entry.
        if (a != null && row != null)
        {
            // Columns the query did not select, such as AssetName in both merge queries or
            // Manufacturer in the renamed-computer query, are logged as empty. A DBNull value is
            // not null, so it passes the ?? and formats as an empty string anyway.
            object assetUnique = row.Table.Columns.Contains(AssetUnique)
                ? row[AssetUnique] ?? string.Empty
                : string.Empty;
            object assetID = row.Table.Columns.Contains(AssetID) ? row[AssetID] ?? string.Empty : string.Empty;
            object assetName = row.Table.Columns.Contains(AssetName) ? row[AssetName] ?? string.Empty : string.Empty;
            object mac = row.Table.Columns.Contains(Mac) ? row[Mac] ?? string.Empty : string.Empty;
            object manufacturer = row.Table.Columns.Contains(Manufacturer)
                ? row[Manufacturer] ?? string.Empty
                : string.Empty;
            object serialNumber = row.Table.Columns.Contains(Serialnumber)
                ? row[Serialnumber] ?? string.Empty
                : string.Empty;
            object model = row.Table.Columns.Contains(Model) ? row[Model] ?? string.Empty : string.Empty;
            object assetType = row.Table.Columns.Contains(AssetType) ? row[AssetType] ?? string.Empty : string.Empty;

            logMessage = string.Empty;
            // The scanned-asset block replaces null string fields with empty strings; AssetType is
            // passed as it is.
            var assetBeingProcessedLog = string.Format(@"[MERGE] Asset being scanned:
                                    AssetId:{0}
                                    AssetName:{1}
                                    AssetUnique:{2}
                                    Mac:{3}
                                    Manufacturer:{4}
                                    Serial:{5}
                                    Model:{6}                                                    
                                    AssetType:{7}", a.AssetID ?? string.Empty, a.AssetName ?? string.Empty, a.AssetUnique ?? string.Empty, a.Mac ?? string.Empty, a.Manufacturer ?? string.Empty, a.SerialNumber ?? string.Empty, a.Model ?? string.Empty, a.AssetType);
            // The database block lists the values read from the row in the same order, so the two
            // blocks line up field by field.
            var assetInDbLog = string.Format(@"[MERGE] Asset In DB:
                                    AssetId:{0}
                                    AssetName:{1}
                                    AssetUnique:{2}
                                    Mac:{3}
                                    Manufacturer:{4}
                                    Serial:{5}
                                    Model:{6}                                                    
                                    AssetType:{7}", assetID, assetName, assetUnique, mac, manufacturer, serialNumber, model, assetType);
            // The leading newline makes both blocks start on their own line after the log prefix.
            logMessage += Environment.NewLine + assetBeingProcessedLog + Environment.NewLine + assetInDbLog;
            Logging.Info(logMessage);
        }

        return;
    }

    /// <summary>
    /// If a computer is renamed, and did not get a SCCM id, it will not get detected in the normal way. This function will take care of such cases.
    /// <para>If mac address, serial and model are equal to an existing asset (but assetunique is not), we assume the scanned assetunique is wrong and we update it.</para>
    /// <para>A comment field will be added to the asset to indicate the renaming.</para>
    /// </summary>
    /// <param name="a">Asset</param>
    /// <param name="con">Database connection</param>
    public void CheckRenamedComputer(Asset a, IDbConnection con)
    {
        // Same gate as the Hyper-V check: a MAC, a serial number and the renamed-computer setting
        // are all required.
        if (
            string.IsNullOrWhiteSpace(a.Mac)
            || string.IsNullOrWhiteSpace(a.SerialNumber)
            || !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
        {
            return;
        }

        try
        {
            // Fills a missing AssetID by AssetUnique in the same way as the Hyper-V check, but
            // without logging the result.
            if (string.IsNullOrWhiteSpace(a.AssetID))
            {
                a.AssetID =
                    (this.database.ExecuteScalar(
                        con,
                        "SELECT AssetId FROM tblAssets WHERE AssetUnique=@unique",
                        new[] { this.database.NewDBParameter("@unique", a.AssetUnique) })
                    ?? string.Empty).ToString();
            }

            // Matches only remote-scanned assets with the same MAC, serial number and model under
            // a different AssetUnique, which is how a renamed computer is recognised.
            using (DataTable dt = this.database.ExecuteDataset(
                con,
                "SELECT a.AssetID, AssetUnique, m.Mac, Serialnumber, Model, Assettype FROM tblAssets a JOIN tblAssetCustom c ON a.AssetID = c.AssetID JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID WHERE m.Mac=@mac AND Serialnumber=@serial AND Model=@model AND AssetUnique <> @assetUnique AND AssetType=@type",
                new[]
                    {
                        this.database.NewDBParameter("@mac", a.Mac),
                        this.database.NewDBParameter("@serial", a.SerialNumber),
                        this.database.NewDBParameter("@model", a.Model),
                        this.database.NewDBParameter("@assetUnique", a.AssetUnique),
                        this.database.NewDBParameter("@type", AssetTypes.RemoteScanned)
                    }))
            {
                // One match: the stored record survives and takes over the scanned name. Unlike
                // the Hyper-V branch, the result of the comment insert does not decide whether the
                // merge runs.
                if (dt.Rows.Count == 1)
                {
                    Logging.Info("[MERGE] Renamed computer check: deleting " + a.AssetUnique + ", renaming " + dt.Rows[0]["AssetUnique"] + " to " + a.AssetUnique);
                    LogAssetDetails(a, dt.Rows[0]);
                    // The comment is attached to the stored asset, which is the one that remains.
                    this.database.ExecuteNonQuery(
                        con,
                        "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Ralvorix')",
                        new[]
                                    {
                                        this.database.NewDBParameter("@AssetId", Utils.FixDbNullInt(dt.Rows[0]["AssetID"])),
                                        this.database.NewDBParameter("@comment", "Renamed " + dt.Rows[0]["AssetUnique"] + " to " + a.AssetUnique)
                                    });
                    // Moves the scanned asset's values into blank custom fields of the stored
                    // asset, and moves its relations and comments there; scan timestamps are
                    // combined across both.
                    this.MergeAssets(a.AssetIdNumeric, Utils.FixDbNullInt(dt.Rows[0]["AssetID"]), con);
                    // Removes the scanned row by its AssetUnique before the update below hands
                    // that AssetUnique to the stored row.
                    int rowsaffected = this.database.ExecuteNonQuery(con, "DELETE FROM tblAssets WHERE AssetUnique=@AssetUnique", new[] { this.database.NewDBParameter("@AssetUnique", a.AssetUnique) });
                    Logging.Info($"Renamed computer check: affected rows: {rowsaffected}");
                    // Renames the stored row to the scanned name, FQDN and domain and sets its Mac
                    // column to NULL; its asset type stays as stored.
                    this.database.ExecuteNonQuery(
                        con,
                        "UPDATE tblAssets SET AssetUnique=@assetUnique, AssetName=@AssetName, fqdn=@fqdn, domain=@domain, mac = NULL WHERE AssetID=@assetId",
                        new[]
                            {
                                this.database.NewDBParameter("@assetUnique", a.AssetUnique),
                                this.database.NewDBParameter("@AssetName", a.AssetName),
                                this.database.NewDBParameter("@fqdn", a.FQDN),
                                this.database.NewDBParameter("@domain", a.Domain),
                                this.database.NewDBParameter("@assetId", Utils.FixDbNullInt(dt.Rows[0]["AssetID"].ToString()))
                            });
                    // Points the in-memory asset at the surviving row and reloads its scan times.
                    a.AssetID = dt.Rows[0]["AssetID"].ToString();
                    a.FillLastScannedTimes(con);
                }
                else if (dt.Rows.Count != 0)
                {
                    // Several matches: each stored record is merged into the scanned asset and
                    // then deleted, in row order.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Logging.Info("[MERGE] Renamed computer check: found multiple assets to merge into " + a.AssetUnique);
                        LogAssetDetails(a, dt.Rows[i]);
                        // The comment goes on the scanned asset, which survives in this branch.
                        this.database.ExecuteNonQuery(
                            con,
                            "INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@AssetId, @comment, 'Ralvorix')",
                            new[]
                                {
                                    this.database.NewDBParameter("@AssetId", a.AssetIdNumeric),
                                    this.database.NewDBParameter("@comment", string.Format("Merged {0} into {1}", dt.Rows[i]["AssetUnique"], a.AssetUnique))
                                });
                        Logging.Info(string.Format("Renamed computer check: deleting {0}/{1} {2} {3} {4}", i + 1, dt.Rows.Count, dt.Rows[i]["AssetUnique"], dt.Rows[i]["Serialnumber"], dt.Rows[i]["Mac"]));
                        // The stored asset is the deleted side and the scanned asset the surviving
                        // one, the reverse of the single-match case.
                        this.MergeAssets(Utils.FixDbNullInt(dt.Rows[i]["AssetID"]), a.AssetIdNumeric, con);
                        // Deletes by the stored AssetUnique only after the merge, so its relations
                        // and comments have already moved.
                        var rowsaffected = this.database.ExecuteNonQuery(
                            con,
                            "DELETE FROM tblAssets WHERE AssetUnique=@AssetUnique",
                            new[] { this.database.NewDBParameter("@AssetUnique", dt.Rows[i]["AssetUnique"]) });
                        Logging.Info($"Renamed computer check: affected rows: {rowsaffected}");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(a, ex, "Error when checking for renamed computer");
        }
    }

    /// <summary>
    /// Merge two assets into one.
    /// </summary>
    /// <param name="deletedAssetId">AssetIDNum - The asset that will get deleted</param>
    /// <param name="remainingAssetId">AssetIDNum - The asset that will remain after a merge</param>
    /// <param name="con">Database connection</param>
    public void MergeAssets(int deletedAssetId, int remainingAssetId, IDbConnection con)
    {
        // An id below 1 means an asset with no database id, and then nothing is merged. Example: a
        // scanned asset not yet stored has id 0, so the call returns at once.
        if (deletedAssetId < 1 || remainingAssetId < 1)
        {
            return;
        }

        string query;

        // get attributes from current asset (the merge result asset)
        DataRow healthy;

        // Custom columns whose values are carried over from the deleted asset, each paired with
        // the SQL type it is cast to when compared and assigned. Custom1 to Custom20 are added
        // below, giving 37 columns in all.
        List<Tuple<string, string>> attributes = new List<Tuple<string, string>>
                                     {
                                         new Tuple<string, string>("PurchaseDate", "DATETIME"),
                                         new Tuple<string, string>("Warrantydate", "DATETIME"),
                                         new Tuple<string, string>("LastPatched", "DATETIME"),
                                         new Tuple<string, string>("LastFullbackup", "DATETIME"),
                                         new Tuple<string, string>("LastFullimage", "DATETIME"),
                                         new Tuple<string, string>("OrderNumber", "NVARCHAR(50)"),
                                         new Tuple<string, string>("Comments", "NVARCHAR(4000)"),
                                         new Tuple<string, string>("Location", "NVARCHAR(300)"),
                                         new Tuple<string, string>("Building", "NVARCHAR(300)"),
                                         new Tuple<string, string>("Department", "NVARCHAR(300)"),
                                         new Tuple<string, string>("Branchoffice", "NVARCHAR(50)"),
                                         new Tuple<string, string>("BarCode", "NVARCHAR(100)"),
                                         new Tuple<string, string>("Manufacturer", "NVARCHAR(200)"),
                                         new Tuple<string, string>("Contact", "NVARCHAR(300)"),
                                         new Tuple<string, string>("Model", "NVARCHAR(200)"),
                                         new Tuple<string, string>("Serialnumber", "NVARCHAR(100)"),
                                         new Tuple<string, string>("SystemSku", "NVARCHAR(200)"),
                                     };
        for (int j = 1; j <= 20; j++)
        {
            attributes.Add(new Tuple<string, string>("Custom" + j, "NVARCHAR(255)"));
        }

        // Reads the deleted asset's values for all listed columns in one row.
        query = "SELECT " + string.Join(",", attributes.Select(x => x.Item1)) + " FROM tblAssetCustom WHERE AssetID=@id";
        List<IDbDataParameter> pars;
        using (var healthyTable = this.database.ExecuteDataset(con, query, new[] { this.database.NewDBParameter("@id", deletedAssetId) }))
        {
            //build an update query to transfer attributes if empty in the new asset but present in the old one
            query = @"UPDATE tblAssetCustom 
 SET 
";
            pars = new List<IDbDataParameter>();
            if (healthyTable != null)
            {
                foreach (Tuple<string, string> kvp in attributes)
                {
                    // Each column gets a CASE that keeps the surviving value unless it is NULL or
                    // casts to an empty string, in which case the deleted asset's value is used.
                    // Example for Model: Model = CASE WHEN Model IS NULL OR CAST(Model AS
                    // NVARCHAR(200)) ='' THEN CAST(@Model AS NVARCHAR(200)) ELSE CAST(Model AS
                    // NVARCHAR(200)) END, then a comma and line break.
                    query += kvp.Item1
                        + " = CASE WHEN " + kvp.Item1 + " IS NULL OR CAST(" + kvp.Item1 + " AS " + kvp.Item2 + ") ='' THEN CAST(@" + kvp.Item1 + " AS " + kvp.Item2
                        + ") ELSE CAST(" + kvp.Item1 + " AS " + kvp.Item2 + ") END, \r\n";
                    // Values come from the first row, so the deleted asset needs a tblAssetCustom
                    // row here. A DBNull value becomes a NULL parameter, which leaves a blank
                    // surviving column NULL.
                    pars.Add(this.database.NewDBParameter("@" + kvp.Item1, healthyTable.Rows[0][kvp.Item1]));
                }
            }
        } // end using

        // remove last comma
        query = query.TrimEnd().TrimEnd(new[] { ',' });

        // The merged values are written only to the surviving asset's custom row.
        query += " WHERE AssetID=@AssetID";
        pars.Add(this.database.NewDBParameter("@AssetID", remainingAssetId));
        this.database.ExecuteNonQuery(con, query, pars.ToArray());

        // update all relations where parent or child was the deleted asset to the new asset
        this.database.ExecuteNonQuery(con, "UPDATE tblAssetDocs SET AssetId=@newID WHERE AssetId=@AssetID", new[] { this.database.NewDBParameter("@AssetID", deletedAssetId), this.database.NewDBParameter("@newID", remainingAssetId) });

        // Comment on the asset - WWW is getting them based on assetid, so they must be updated to the new assetID
        this.database.ExecuteNonQuery(con, "UPDATE tblAssetComments SET AssetId=@newID WHERE AssetId=@AssetID", new[] { this.database.NewDBParameter("@AssetID", deletedAssetId), this.database.NewDBParameter("@newID", remainingAssetId) });

        // transfer the rest of the asset relations
        this.database.ExecuteNonQuery(con, "UPDATE tblAssetRelations SET ParentAssetId=@newID WHERE ParentAssetId=@ParentAssetId", new[] { this.database.NewDBParameter("@ParentAssetId", deletedAssetId), this.database.NewDBParameter("@newID", remainingAssetId) });
        // Child links move too, so a relation between the two merged assets ends up pointing from
        // the surviving asset to itself.
        this.database.ExecuteNonQuery(con, "UPDATE tblAssetRelations SET ChildAssetId=@newID WHERE ChildAssetId=@ChildAssetId", new[] { this.database.NewDBParameter("@ChildAssetId", deletedAssetId), this.database.NewDBParameter("@newID", remainingAssetId) });

        // transfer assetuser relations
        this.database.ExecuteNonQuery(con, "UPDATE tblAssetUserRelations SET AssetId=@newID WHERE AssetId=@AssetId", new[] { this.database.NewDBParameter("@AssetId", deletedAssetId), this.database.NewDBParameter("@newID", remainingAssetId) });

        // Performance counter scan records and counter target assignments follow the surviving id
        // as well.
        this.database.ExecuteNonQuery(con, "UPDATE tblPerformanceCountersScan SET AssetId=@newID WHERE AssetId=@AssetID", new[] { this.database.NewDBParameter("@AssetID", deletedAssetId), this.database.NewDBParameter("@newID", remainingAssetId) });
        this.database.ExecuteNonQuery(con, "UPDATE tsysPerformanceCounterTargetAsset SET AssetId=@newID WHERE AssetId=@AssetID", new[] { this.database.NewDBParameter("@AssetID", deletedAssetId), this.database.NewDBParameter("@newID", remainingAssetId) });

        // transfer data about last scanned and ip
        query = @"SELECT MIN(Firstseen) minSeen, MAX(Lastseen) maxSeen, MAX(Lasttried) maxTried, MAX(Lasttriggered) maxTriggered, MAX(LastScheduled) maxScheduled, MAX(LastActiveScan) maxActive,
                    MAX(LastIPScan) maxIP, MAX(LastLsPush) maxLsPush, MAX(lastWorkgroupScan) maxWorkgroup, MAX(HostTypeId) HostTypeId, MIN(ScannedBy) ScannedBy1, MAX(ScannedBy) ScannedBy2 
                    FROM tblAssets 
                    WHERE AssetID IN (@oldID,@newID)";

        healthy = null;
        // Returns one aggregate row over both assets: the earliest Firstseen, the latest of every
        // other scan timestamp and the higher HostTypeId. MAX and MIN skip NULLs, so a timestamp
        // set on only one asset is kept; when only the surviving asset exists, the aggregates
        // equal its own values.
        using (var healthyTable = this.database.ExecuteDataset(con, query, new[] { this.database.NewDBParameter("@oldID", deletedAssetId), this.database.NewDBParameter("@newID", remainingAssetId) }))
        {
            if (healthyTable != null && healthyTable.Rows.Count > 0)
            {
                healthy = healthyTable.Rows[0];
            }
        } // end using

        // An aggregate query without GROUP BY returns a row even when neither id exists, with all
        // values NULL.
        if (healthy != null && healthy.ItemArray.Length != 0)
        {
            pars = new List<IDbDataParameter>
                           {
                               this.database.NewDBParameter("@Firstseen", healthy["minSeen"]),
                               this.database.NewDBParameter("@Lastseen", healthy["maxSeen"]),
                               this.database.NewDBParameter("@Lasttried", healthy["maxTried"]),
                               this.database.NewDBParameter(
                                   "@Lasttriggered",
                                   healthy["maxTriggered"]),
                               this.database.NewDBParameter("@LastScheduled", healthy["maxScheduled"]),
                               this.database.NewDBParameter("@LastActivescan", healthy["maxActive"]),
                               this.database.NewDBParameter("@LastIPScan", healthy["maxIP"]),
                               this.database.NewDBParameter("@LastLsPush", healthy["maxLsPush"]),
                               this.database.NewDBParameter(
                                   "@lastWorkgroupScan",
                                   healthy["maxWorkgroup"]),
                               this.database.NewDBParameter("@AssetID", remainingAssetId),
                               this.database.NewDBParameter("@HostTypeId", healthy["HostTypeId"])
                           };

            // Writes the combined timestamps and HostTypeId onto the surviving asset only.
            query = @"UPDATE tblassets SET Firstseen = @Firstseen, Lastseen = @Lastseen, Lasttried = @Lasttried, Lasttriggered = @Lasttriggered, LastScheduled = @LastScheduled, LastActivescan = @LastActivescan,
                    LastIPScan = @LastIPScan, LastLsPush = @LastLsPush, lastWorkgroupScan = @lastWorkgroupScan, HostTypeId = @HostTypeId
                    WHERE AssetID = @AssetID";

            this.database.ExecuteNonQuery(
                con,
                query,
                pars.ToArray());
        }
    }

    /// <summary>
    /// Builds one sentence describing a merge, logs it at debug level against the deleted asset and
    /// stores it as an asset comment. Example: with prefix 'Auto' and ids 5 and 9 the comment
    /// starts 'Auto Merged asset 5 with asset unique', and an empty prefix adds no leading space.
    /// </summary>
    public void AddMergeLoggingAndComment(IAsset deletedAsset, IAsset asset, IDbConnection con, string prefix = "", string logPrefix = "")
    {
        var comment = (string.IsNullOrEmpty(prefix) ? "" : prefix + " ") + "Merged asset " + deletedAsset.AssetID + " with asset unique " + deletedAsset.AssetUnique + " and MAC address " + deletedAsset.Mac + " into asset " + asset.AssetID + " with asset unique " + asset.AssetUnique + " and MAC address " + asset.Mac + ".";
        Logging.LogSection(LogSection.FullScan, LogLevel.Debug, deletedAsset, (string.IsNullOrEmpty(logPrefix) ? "" : logPrefix + " ") + comment);
        // The comment is attached to the surviving asset unless its numeric id is 0 or less, in
        // which case it goes to the deleted asset's id.
        var assetAudit = new AssetComment
        {
            AssetId = asset.AssetIdNumeric > 0 ? asset.AssetIdNumeric : deletedAsset.AssetIdNumeric,
            Comment = comment,
            AddedBy = "Ralvorix"
        };
        using (var dbContext = new DatabaseContext(con))
        {
            // The repository comes from the container and saves through a context built on the
            // caller's connection.
            DiContainer.GetInstance<IAssetCommentRepository>().AddAndSave(assetAudit, dbContext);
        }
    }

    /// <summary>
    /// Check if a newer asset is already in db
    /// </summary>
    /// <param name="a">Asset</param>
    /// <param name="d">Date</param>
    /// <param name="con">Database connection</param>
    /// <returns>true when a newer asset item is in the db, based on lastseen records</returns>
    public bool CheckNewerScan(Asset a, DateTime d, IDbConnection con)
    {
        // No MAC addresses, a blank serial number or disabled renamed-computer detection returns
        // false without any query.
        if (!a.MacAddresses.Any()
            || string.IsNullOrWhiteSpace(a.SerialNumber)
            || !scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
        {
            return false;
        }

        // One placeholder per MAC address, each cast to nvarchar(300). Example: two addresses give
        // cast(@mac_0 AS nvarchar(300)),cast(@mac_1 AS nvarchar(300)).
        string macParams = string.Join(",", a.MacAddresses.Select((x, i) => "cast(@mac_" + i + " AS nvarchar(300))"));
        try
        {
            using (var adapter = this.database.NewDbDataAdapter())
            {
                // Looks for any asset that shares one of the MACs, the serial number and the model
                // and was last seen at or after d. The query does not filter out the scanned
                // asset's own AssetID, so its own stored Lastseen is compared as well.
                using (DbCommand cmd = this.database.NewDbCommand("SELECT DISTINCT a.AssetID from tblAssets a JOIN tblAssetCustom c ON a.AssetID = c.AssetID JOIN tblAssetMacAddress m ON a.AssetID = m.AssetID WHERE m.Mac IN (" + macParams + ") AND Serialnumber=@serial AND Model=@model AND Lastseen >= @date", con))
                {
                    adapter.SelectCommand = cmd;
                    adapter.SelectCommand.Parameters.Add(this.database.NewDBParameter("@mac", a.Mac));
                    adapter.SelectCommand.Parameters.Add(this.database.NewDBParameter("@serial", a.SerialNumber));
                    adapter.SelectCommand.Parameters.Add(this.database.NewDBParameter("@model", a.Model));
                    adapter.SelectCommand.Parameters.Add(this.database.NewDBParameter("@date", d));
                    foreach (var kvp in a.MacAddresses.Select((x, i) => new { Index = i, Mac = x }))
                    {
                        // Binds each numbered placeholder to its MAC in list order, matching the
                        // names built above.
                        this.database.AddParameterWithValue(adapter.SelectCommand, "@mac_" + kvp.Index, kvp.Mac);
                    }

                    using (DataTable dt = new DataTable())
                    {
                        adapter.Fill(dt);
                        // Any row at all means a record at least as recent as d exists.
                        return dt.Rows.Count > 0;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and treated as no newer scan, so the caller carries on as if none
            // were stored.
            Logging.Info(a, ex, "Error when checking for newer scan");
            return false;
        }
    }
}
