/*
 * Reads registry data from remote Windows assets through WMI registry-provider calls on
 * asset.Objregistry and stores it per asset in database tables. Each LS method takes a database
 * timestamp and checks OkToScan. It then loads the asset's stored rows into one DataTable and
 * clones that schema into a second table for fresh results. Both tables go to
 * AssetDataWriter.CacheScanning, then the stored table goes to TableUpdater.UpdateTable, and
 * UpdateLastScan runs last. All calls share the asset's MboParams parameter objects, so each call
 * overwrites the hive, key and value name it needs before invoking. CheckAutorun and the
 * GetRemoteVariable helpers read single values and return a fallback result on failure instead of
 * throwing.
 */
using System;


using System.Collections.Generic;


using System.Data;

using System.Management;

using System.Net.NetworkInformation;



using Ralvorix.Scanning.Extensions;

using PrineMex.BL.DatabaseCache;

using PrineMex.BL.Helper;

using PrineMex.Domain.Enums;

using PrineMex.Utilities.Caching;

using PrineMex.Utilities.Logging;

using PrineMex.Utilities.Strings;

using PrineMex.BaseClasses;

using PrineMex.Interfaces;

/// <summary>
/// The fields hold only injected services, so all per-scan state lives on the Asset passed to each
/// method and in method locals.
/// </summary>
internal sealed class RegistryScanner : IRegistryScanning

{
    /// <summary>
    /// Supplies the configured registry entries that LSRegistry reads through
    /// TsysRegistry.GetData(); no other method here uses it.
    /// </summary>
    private readonly PrineMex.BL.IScanConfig _scanConfig;

    /// <summary>
    /// Creates the data adapters, commands and parameters for the table loads, and is handed to
    /// UpdateLastScan.
    /// </summary>
    private readonly PrineMex.Utilities.Data.IDB _db;

    /// <summary>
    /// Receives exceptions from the load, cache and update steps through HandleConnectionError.
    /// LSRegistry also sends failures for individual entries here.
    /// </summary>
    private readonly IScanningBase _scanningBase;
    /// <summary>
    /// Gives the database-side time captured at the start of each LS method. UpdateLastScan stores
    /// it even when the scan body failed.
    /// </summary>
    private readonly PrineMex.Utilities.IDateTimeService dateTimeService;


    /// <param name="scanConfig">

    ///     XML config file with tables and fields to determine which data should be scanned, where

    ///     the data should be stored and further configuration.

    /// </param>

    /// <param name="db">The DB.</param>

    /// <param name="scanningCore">The scanning core.</param>

    /// <exception cref="System.ArgumentNullException">scanConfig</exception>
    /// <exception cref="System.ArgumentNullException">db</exception>
    /// <exception cref="System.ArgumentNullException">scanningCore</exception>
    public RegistryScanner(PrineMex.BL.IScanConfig scanConfig, PrineMex.Utilities.Data.IDB db, IScanningBase scanningCore, PrineMex.Utilities.IDateTimeService dateTimeService)

    {

        // Arguments are checked in parameter order, so when several are null the first one decides
        // which ArgumentNullException is raised.
        _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");

        _db = db ?? throw new ArgumentNullException("db");

        _scanningBase = scanningCore ?? throw new ArgumentNullException("scanningCore");

        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");

    }



    /// <summary>

    /// Determines whether the specified asset [can autorun].

    /// </summary>

    /// <param name="asset">The asset.</param>

    public bool CheckAutorun(Asset asset)

    {

        // Holds whichever WMI result came last: EnumValues, then GetStringValue if that ran. Only
        // that last object is disposed at the end.
        ManagementBaseObject outRegistry = null;

        // Stays null unless the Startup value is read successfully, and the return expression
        // depends on null being different from string.Empty.
        string autoRunPath = null;

        int iAutorun;

        bool autorunKeyFound = false;

        try

        {

            // Both parameter objects point at the LocalSystem profile (well-known SID S-1-5-18)
            // under HKEY_USERS. MboParamsString is only used if the Startup name turns up in the
            // enumeration below.
            asset.MboParamsString["hDefKey"] = RegHive.HKEY_USERS;

            asset.MboParamsString["sSubKeyName"] = @"S-1-5-18\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";

            asset.MboParamsString["sValueName"] = "Startup";



            asset.MboParamsEnumValues["hDefKey"] = RegHive.HKEY_USERS;

            asset.MboParamsEnumValues["sSubKeyName"] = @"S-1-5-18\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";





            try

            {

                // EnumValues lists the value names under the key. TimeSpan(0, 10, 0) is 0 hours,
                // 10 minutes and 0 seconds, and the same 10-minute limit is passed to every
                // registry call in this class.
                outRegistry = asset.Objregistry.InvokeMethod("EnumValues", asset.MboParamsEnumValues, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                if ((outRegistry != null) && (outRegistry["snames"] != null))

                {

                    // Each name is lower-cased with MyStrings.LCase before comparing, so
                    // "Startup", "STARTUP" and "startup" all match, and the loop stops at the
                    // first hit.
                    for (iAutorun = 0; iAutorun < ((Array)outRegistry["snames"]).Length; iAutorun++)

                    {

                        // A failing element is logged and skipped, so one unreadable name does not
                        // end the search.
                        try

                        {

                            if (MyStrings.LCase(((Array)outRegistry["snames"]).GetValue(iAutorun).ToString()) == "startup")

                            {

                                autorunKeyFound = true;

                                break;

                            }



                        }

                        catch (Exception ex)

                        {

                            Logging.DBG(asset, ex);

                        }

                    }



                }

            }

            catch (Exception ex)

            {

                Logging.DBG(asset, ex);

            }



            if (autorunKeyFound)

            {

                try

                {

                    asset.MboParamsString["sValueName"] = "Startup";

                    // Reads the Startup folder path. If sValue comes back null, ToString throws,
                    // the catch logs it, and autoRunPath stays null.
                    outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                    if (outRegistry != null)

                    {

                        autoRunPath = outRegistry["sValue"].ToString();

                    }

                }

                catch (Exception ex)

                {

                    Logging.DBG(asset, ex);

                }

            }

        }

        catch (Exception ex)

        {

            Logging.DBG(asset, ex);

        }



        if (outRegistry != null)

        {

            outRegistry.Dispose();

        }



        // Returns false only when the Startup name was found and its value read back as exactly
        // string.Empty. Traces: name absent gives true; name found with path "C:\x" gives true;
        // name found but the read failed leaves null, and null != string.Empty gives true.
        return (!autorunKeyFound || (autoRunPath != string.Empty));

    }



    public void LSIEActiveX(Asset asset, string installType, IDbConnection connection)

    {

        DataRow newRow;



        ManagementBaseObject outRegistry = null;

        ManagementBaseObject outKeys;



        // dt receives the asset's current rows from tblIEActiveX. dtTemp is replaced below by a
        // schema-only clone that collects this scan's results.
        DataTable dt = new DataTable();

        DataTable dtTemp = new DataTable();

        // The adapter that fills dt is the same one later passed to UpdateTable, and the using
        // block disposes it.
        using(var da = _db.NewDbDataAdapter())

        {

            string[] resultArray = null;

            // The timestamp is taken before OkToScan and before any registry read, so
            // UpdateLastScan records when the scan started, not when it finished.
            var timestamp = dateTimeService.GetDatabaseDateTime();

            // When OkToScan refuses, nothing is read or written and the last-scan time is not
            // touched.
            if (asset.OkToScan(installType))

            {

                try

                {

                    da.SelectCommand = _db.NewDbCommand("SELECT * FROM tblIEActiveX where AssetID =@AssetID", connection);

                    _db.AddParameterWithValue(da.SelectCommand, "@AssetID", asset.AssetID);

                    da.Fill(dt);

                    // Clone copies columns and constraints but no rows, so dtTemp starts empty
                    // with exactly the stored table's schema.
                    dtTemp = dt.Clone();



                    try

                    {
                        // Both hive entries are set here: MboParamsEnumKey for listing subkeys,
                        // and MboParamsString for the per-control reads in the loop. The loop
                        // changes only sSubKeyName and sValueName.
                        asset.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;
                        asset.MboParamsString["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;

                        // On 64-bit assets only the Wow6432Node path is enumerated, so the native
                        // 64-bit key is not read there.
                        if(asset.Is64Bit)
                        {
                            asset.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Wow6432Node\Microsoft\Code Store Database\Distribution Units";
                        }
                        else
                        {
                            asset.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Microsoft\Code Store Database\Distribution Units";

                        }

                        outKeys = asset.Objregistry.InvokeMethod("EnumKey", asset.MboParamsEnumKey, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                        if (outKeys != null)

                        {

                            // A null sNames casts to a null array. That leaves dtTemp empty, and
                            // the empty table still goes through CacheScanning and UpdateTable.
                            resultArray = (string[])outKeys.Properties["sNames"].Value;

                        }



                    }

                    catch (Exception ex)

                    {

                        // Enumeration failures are only logged, so the method continues with an
                        // empty scratch table instead of calling HandleConnectionError.
                        Logging.DBG(asset, ex);

                    }



                    if ((resultArray) != null)

                    {

                        // Creates one row per distribution-unit subkey name, and the name itself
                        // is stored as Control.
                        foreach (string start in resultArray)

                        {

                            newRow = dtTemp.NewRow();

                            newRow["AssetID"] = asset.AssetID;

                            newRow["Control"] = start;



                            try

                            {
                                if (asset.Is64Bit)
                                {
                                    // Values are read from the unit's DownloadInformation subkey;
                                    // for example, unit X gives ...\Distribution
                                    // Units\X\Downloadinformation.
                                    asset.MboParamsString["sSubKeyName"] =  @"SOFTWARE\Wow6432Node\Microsoft\Code Store Database\Distribution Units\" + start + @"\Downloadinformation";
                                } else
                                {
                                    asset.MboParamsString["sSubKeyName"] = @"SOFTWARE\Microsoft\Code Store Database\Distribution Units\" + start + @"\Downloadinformation";
                                }


                                // Each of the three reads has its own try, so a missing Codebase
                                // does not stop INF or OSD from being read. Any failure stores
                                // string.Empty in that column only.
                                try

                                {

                                    asset.MboParamsString["sValueName"] = "Codebase";

                                    outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                    // sValue is stored as returned, without ToString, so the
                                    // column receives the raw WMI property value.
                                    newRow["Codebase"] = outRegistry["sValue"];

                                }

                                catch
                                {

                                    newRow["Codebase"] = string.Empty;

                                }

                                try

                                {

                                    asset.MboParamsString["sValueName"] = "INF";

                                    outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                    newRow["INF"] = outRegistry["sValue"];

                                }

                                catch
                                {

                                    newRow["INF"] = string.Empty;

                                }

                                try

                                {

                                    asset.MboParamsString["sValueName"] = "OSD";

                                    outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                    newRow["OSD"] = outRegistry["sValue"];

                                }

                                catch
                                {

                                    newRow["OSD"] = string.Empty;

                                }

                            }

                            catch (Exception ex)

                            {

                                Logging.DBG(asset, ex);

                            }

                            // The row is added even when all three reads failed, so a unit without
                            // download details still appears, with empty strings.
                            dtTemp.Rows.Add(newRow);

                        }

                    }



                    // CacheScanning sees both the stored rows (dt) and the fresh rows (dtTemp)
                    // before UpdateTable writes dt through the adapter that loaded it. Keep this
                    // order, or dt is written before CacheScanning has seen the fresh rows.
                    AssetDataWriter.CacheScanning(installType, dt, dtTemp, "tblIEActiveX", asset, connection);
                    TableUpdater.UpdateTable(da, installType, dt, connection);

                }

                catch (Exception ex)

                {

                    // Any failure while loading, caching or updating goes to
                    // HandleConnectionError, and execution still reaches UpdateLastScan
                    // afterwards.
                    _scanningBase.HandleConnectionError(ex, asset, installType, connection);

                }

                // Runs whether or not the try block succeeded, using the timestamp taken before
                // the scan.
                asset.UpdateLastScan(installType, timestamp, connection, _db);

            }



            if (outRegistry != null)

            {

                outRegistry.Dispose();

            }

            dt.Dispose();

            dtTemp.Dispose();

        }

    }



    public void LSIEExtensions(Asset asset, string installType, IDbConnection connection)

    {

        DataRow newRow;



        ManagementBaseObject outRegistry;

        ManagementBaseObject outKeys;



        DataTable dt = new DataTable();

        DataTable dtTemp = new DataTable();

        // This adapter is not in a using block; it is disposed explicitly as the very last
        // statement of the method.
        var da = _db.NewDbDataAdapter();

        outRegistry = null;



        string[] resultArray = null;

        var timestamp = dateTimeService.GetDatabaseDateTime();

        if (asset.OkToScan(installType))

        {

            try

            {

                da.SelectCommand = _db.NewDbCommand("SELECT * FROM tblIEExtensions where AssetID =@AssetID", connection);

                _db.AddParameterWithValue(da.SelectCommand, "@AssetID", asset.AssetID);

                da.Fill(dt);

                dtTemp = dt.Clone();



                try

                {

                    // Extensions are read only from the native HKLM path, with no Wow6432Node
                    // branch for 64-bit assets, unlike the ActiveX and BHO scans.
                    asset.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;

                    asset.MboParamsString["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;

                    asset.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Microsoft\Internet Explorer\Extensions";



                    outKeys = asset.Objregistry.InvokeMethod("EnumKey", asset.MboParamsEnumKey, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                    if (outKeys != null)

                    {

                        resultArray = (string[])outKeys.Properties["sNames"].Value;

                    }

                }

                catch (Exception ex)

                {

                    Logging.DBG(asset, ex);

                }



                if ((resultArray) != null)

                {

                    // Each subkey name under Extensions becomes the Control column, and its four
                    // values are read from that same subkey.
                    foreach (string clsIDExtension in resultArray)

                    {

                        newRow = dtTemp.NewRow();

                        newRow["AssetID"] = asset.AssetID;

                        newRow["Control"] = clsIDExtension;



                        try

                        {

                            // sSubKeyName is set once per extension, and the four reads below
                            // change only sValueName. They rely on the hDefKey set before
                            // enumeration.
                            asset.MboParamsString["sSubKeyName"] = @"SOFTWARE\Microsoft\Internet Explorer\Extensions\" + clsIDExtension;

                            // Every value is read in its own try, so a missing value yields
                            // string.Empty for that column alone while the other three are still
                            // attempted.
                            try

                            {

                                asset.MboParamsString["sValueName"] = "Buttontext";

                                outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                newRow["Buttontext"] = outRegistry["sValue"];

                            }

                            catch
                            {

                                newRow["Buttontext"] = string.Empty;

                            }

                            try

                            {

                                asset.MboParamsString["sValueName"] = "CLSID";

                                outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                newRow["CLSID"] = outRegistry["sValue"];

                            }

                            catch
                            {

                                newRow["CLSID"] = string.Empty;

                            }

                            try

                            {

                                asset.MboParamsString["sValueName"] = "Exec";

                                outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                newRow["Exec"] = outRegistry["sValue"];

                            }

                            catch
                            {

                                newRow["Exec"] = string.Empty;

                            }

                            try

                            {

                                asset.MboParamsString["sValueName"] = "Menutext";

                                outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                newRow["Menutext"] = outRegistry["sValue"];

                            }

                            catch
                            {

                                newRow["Menutext"] = string.Empty;

                            }

                        }

                        catch (Exception ex)

                        {

                            Logging.DBG(asset, ex);

                        }

                        // The row is kept even if all four values were missing.
                        dtTemp.Rows.Add(newRow);

                    }

                }



                // As in the other scans, CacheScanning must run before UpdateTable so both tables
                // are handled before dt is written back.
                AssetDataWriter.CacheScanning(installType, dt, dtTemp, "tblIEExtensions", asset, connection);
                TableUpdater.UpdateTable(da, installType, dt, connection);

            }

            catch (Exception ex)

            {

                _scanningBase.HandleConnectionError(ex, asset, installType, connection);

            }

            asset.UpdateLastScan(installType, timestamp, connection, _db);

        }



        if (outRegistry != null)

        {

            outRegistry.Dispose();

        }

        dt.Dispose();

        dtTemp.Dispose();

        // Disposal here happens only when control reaches the end of the method, after both tables
        // have been disposed.
        da.Dispose();

    }



    public void LSIEBars(Asset asset, string installType, IDbConnection connection)

    {

        DataRow newRow;



        ManagementBaseObject outRegistry;



        var dt = new DataTable();

        var dtTemp = new DataTable();

        using (var da = _db.NewDbDataAdapter())

        {

            string[] resultArray = null;

            var timestamp = dateTimeService.GetDatabaseDateTime();

            if (asset.OkToScan(installType))

            {

                try

                {

                    da.SelectCommand = _db.NewDbCommand("SELECT * FROM tblIEBars where AssetID =@AssetID", connection);

                    _db.AddParameterWithValue(da.SelectCommand, "@AssetID", asset.AssetID);

                    da.Fill(dt);

                    dtTemp = dt.Clone();



                    try

                    {

                        // Only MboParamsEnumKey is prepared because this scan reads subkey names
                        // and no values.
                        asset.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;

                        // Explorer Bars are listed from the native HKLM path only, whatever the
                        // asset's bitness.
                        asset.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Microsoft\Internet Explorer\Explorer Bars";



                        outRegistry = asset.Objregistry.InvokeMethod("EnumKey", asset.MboParamsEnumKey, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                        if (outRegistry != null)

                        {

                            resultArray = (string[])outRegistry.Properties["sNames"].Value;

                        }

                    }

                    catch (Exception ex)

                    {

                        Logging.DBG(asset, ex);

                    }

                    if ((resultArray) != null)

                    {

                        // Each subkey name yields one row with only AssetID and Control set. Other
                        // columns of tblIEBars keep their column defaults in dtTemp.
                        foreach (string clsIDBar in resultArray)

                        {

                            newRow = dtTemp.NewRow();

                            newRow["AssetID"] = asset.AssetID;

                            newRow["Control"] = clsIDBar;

                            dtTemp.Rows.Add(newRow);

                        }

                    }



                    // CacheScanning first, then UpdateTable, following the same order as the other
                    // LS methods.
                    AssetDataWriter.CacheScanning(installType, dt, dtTemp, "tblIEBars", asset, connection);

                    TableUpdater.UpdateTable(da, installType, dt, connection);

                }

                catch (Exception ex)

                {

                    _scanningBase.HandleConnectionError(ex, asset, installType, connection);

                }

                // Stamped even when the load or update failed, as long as OkToScan allowed the
                // scan.
                asset.UpdateLastScan(installType, timestamp, connection, _db);

            }



            dt.Dispose();

            dtTemp.Dispose();

        }

    }



    public void LSIEBHO(Asset asset, string installType, IDbConnection connection)

    {

        DataTable dt = new DataTable();

        DataTable dtTemp = new DataTable();

        DataRow newRow;



        ManagementBaseObject outRegistry;



        using (var da = _db.NewDbDataAdapter())

        {

            string[] resultArray = null;

            var timestamp = dateTimeService.GetDatabaseDateTime();

            if (asset.OkToScan(installType))

            {

                try

                {

                    da.SelectCommand = _db.NewDbCommand("SELECT * FROM tblIEBHO where AssetID =@AssetID", connection);

                    _db.AddParameterWithValue(da.SelectCommand, "@AssetID", asset.AssetID);

                    da.Fill(dt);

                    dtTemp = dt.Clone();



                    try

                    {

                        asset.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_LOCAL_MACHINE;

                        // 64-bit assets are read from the Wow6432Node view only, so the objects
                        // listed there come from the 32-bit registry view.
                        if (asset.Is64Bit)
                        {
                            asset.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
                        }
                        else
                        {
                            asset.MboParamsEnumKey["sSubKeyName"] = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
                        }

                        outRegistry = asset.Objregistry.InvokeMethod("EnumKey", asset.MboParamsEnumKey, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                        if (outRegistry != null)

                        {

                            resultArray = (string[])outRegistry.Properties["sNames"].Value;

                        }

                    }

                    catch (Exception ex)

                    {

                        Logging.DBG(asset, ex);

                    }



                    if ((resultArray) != null)

                    {

                        // One row per BHO subkey name, with the name as Control; no values under
                        // each subkey are read.
                        foreach (string clsIDBho in resultArray)

                        {

                            newRow = dtTemp.NewRow();

                            newRow["AssetID"] = asset.AssetID;

                            newRow["Control"] = clsIDBho;

                            dtTemp.Rows.Add(newRow);

                        }

                    }



                    // The BHO rows go through CacheScanning and then UpdateTable, in the same
                    // order as the other scans.
                    AssetDataWriter.CacheScanning(installType, dt, dtTemp, "tblIEBHO", asset, connection);

                    TableUpdater.UpdateTable(da, installType, dt, connection);

                }

                catch (Exception ex)

                {

                    _scanningBase.HandleConnectionError(ex, asset, installType, connection);

                }

                asset.UpdateLastScan(installType, timestamp, connection, _db);

            }



            dt.Dispose();

            dtTemp.Dispose();

        }
    }



    public void LSMappeddrives(Asset asset, string installType, IDbConnection connection)

    {

        DataTable dt = new DataTable();

        DataTable dtTemp = new DataTable();

        DataRow newRow;



        using (var da = _db.NewDbDataAdapter())

        {

            // Declared inside the using block so the Dispose near the end sees the last RemotePath
            // result.
            ManagementBaseObject outRegistry = null;

            ManagementBaseObject outKeys;

            string[] resultArray = null;

            // The Network key of the logged-on user's hive in HKEY_USERS is enumerated for one
            // subkey per mapped drive. regPath is built even without a SID: an empty or null SID
            // both give "\Network", because null concatenates as empty.
            string regPath = asset.LoggedOnUserSID + @"\Network";

            var timestamp = dateTimeService.GetDatabaseDateTime();

            if (asset.OkToScan(installType))

            {

                try

                {

                    da.SelectCommand = _db.NewDbCommand("SELECT * FROM tblmappeddrives where AssetID =@AssetID", connection);

                    _db.AddParameterWithValue(da.SelectCommand, "@AssetID", asset.AssetID);

                    da.Fill(dt);

                    dtTemp = dt.Clone();



                    try

                    {

                        // Only HKEY_USERS is used, since the drive list lives in a user hive
                        // addressed by SID.
                        asset.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_USERS;

                        asset.MboParamsEnumKey["sSubKeyName"] = regPath;



                        outKeys = asset.Objregistry.InvokeMethod("EnumKey", asset.MboParamsEnumKey, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                        if (outKeys != null)

                        {

                            resultArray = (string[])outKeys.Properties["sNames"].Value;

                        }

                    }

                    catch (Exception ex)

                    {

                        Logging.DBG(asset, ex);

                    }



                    if ((resultArray) != null)

                    {

                        // Subkey names are drive letters without a colon, and the colon is
                        // appended; for example, Z becomes Z:.
                        foreach (string driveLetter in resultArray)

                        {

                            newRow = dtTemp.NewRow();

                            newRow["AssetID"] = asset.AssetID;

                            newRow["Driveletter"] = driveLetter + ":";

                            newRow["Username"] = asset.UserDomain + "\\" + asset.UserName;



                            // hDefKey and sValueName are the same for every drive, and only
                            // sSubKeyName changes, e.g. <SID>\Network\Z.
                            asset.MboParamsString["hDefKey"] = RegHive.HKEY_USERS;

                            asset.MboParamsString["sSubKeyName"] = regPath + "\\" + driveLetter;

                            asset.MboParamsString["sValueName"] = "RemotePath";



                            try

                            {

                                outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                // A null sValue makes ToString throw. The failure is logged,
                                // RemotePath keeps its column default, and the row is still added
                                // below.
                                newRow["RemotePath"] = outRegistry["sValue"].ToString();

                            }

                            catch (Exception ex)

                            {

                                Logging.DBG(asset, ex);

                            }

                            dtTemp.Rows.Add(newRow);

                        }

                    }



                    // The mapped-drive rows go through CacheScanning and then UpdateTable, in that
                    // order, as in the other scans.
                    AssetDataWriter.CacheScanning(installType, dt, dtTemp, "tblmappeddrives", asset, connection);

                    TableUpdater.UpdateTable(da, installType, dt, connection);

                }

                catch (Exception ex)

                {

                    _scanningBase.HandleConnectionError(ex, asset, installType, connection);

                }

                asset.UpdateLastScan(installType, timestamp, connection, _db);

            }



            if (outRegistry != null)

            {

                outRegistry.Dispose();

            }

            dt.Dispose();

            dtTemp.Dispose();

        }
    }



    /// <summary>
    /// Reads one string value with GetStringValue. Any failure, including a null sValue that makes
    /// ToString throw, returns the literal "NOT FOUND", which callers cannot tell apart from a
    /// stored value with that same text.
    /// </summary>
    public string GetRemoteVariable(Asset asset, RegHive registryHive, string subkey, string valueName)

    {

        ManagementBaseObject outRegistry = null;

        string varValue;

        try

        {

            // Overwrites the shared MboParamsString entries, replacing whatever hive, key and
            // value name an earlier call left there.
            asset.MboParamsString["hDefKey"] = registryHive;

            asset.MboParamsString["sSubKeyName"] = subkey;

            asset.MboParamsString["sValueName"] = valueName;



            try

            {

                outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                varValue = outRegistry["sValue"].ToString();

            }

            catch

            {

                varValue = "NOT FOUND";

            }

        }

        catch

        {

            // The outer catch covers failures while setting the parameters and gives the same
            // fallback text.
            varValue = "NOT FOUND";

        }



        // outRegistry stays null if InvokeMethod threw, so the Dispose below runs only after a WMI
        // result came back.
        if (outRegistry != null)

        {

            outRegistry.Dispose();

        }

        return varValue;

    }



    /// <summary>
    /// Reads a DWORD with GetDWORDValue and returns it as decimal text; for example, uValue 1 gives
    /// "1". A missing or unreadable value gives string.Empty. The hive is a raw uint here, and
    /// MboParamsString is reused because GetDWORDValue takes the same hDefKey, sSubKeyName and
    /// sValueName inputs.
    /// </summary>
    public string GetRemoteVariableDWORD(Asset asset, uint registryHive, string subkey, string valueName)

    {

        ManagementBaseObject outRegistry = null;

        string varValue = string.Empty;

        try

        {

            asset.MboParamsString["hDefKey"] = registryHive;

            asset.MboParamsString["sSubKeyName"] = subkey;

            asset.MboParamsString["sValueName"] = valueName;



            try

            {

                outRegistry = asset.Objregistry.InvokeMethod("GetDWORDValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                // A null uValue leaves the initial string.Empty in place instead of throwing.
                if (outRegistry["uValue"] != null)

                {

                    varValue = outRegistry["uValue"].ToString();

                }

            }

            catch

            {

                varValue = string.Empty;

            }

        }

        catch

        {

            varValue = string.Empty;

        }



        if (outRegistry != null)

        {

            outRegistry.Dispose();

        }

        return varValue;

    }



    /// <summary>
    /// Follows the DWORD reader step for step but calls GetQwordValue, returning the 64-bit value
    /// as decimal text or string.Empty.
    /// </summary>
    public string GetRemoteVariableQWORD(Asset asset, uint registryHive, string subkey, string valueName)

    {

        ManagementBaseObject outRegistry = null;

        string varValue = string.Empty;

        try

        {

            asset.MboParamsString["hDefKey"] = registryHive;

            asset.MboParamsString["sSubKeyName"] = subkey;

            asset.MboParamsString["sValueName"] = valueName;



            try

            {

                outRegistry = asset.Objregistry.InvokeMethod("GetQwordValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));

                if (outRegistry["uValue"] != null)

                {

                    varValue = outRegistry["uValue"].ToString();

                }

            }

            catch (Exception)

            {

                varValue = string.Empty;

            }

        }

        catch

        {

            varValue = string.Empty;

        }



        if (outRegistry != null)

        {

            outRegistry.Dispose();

        }

        return varValue;

    }



    public void LSRegistry(Asset asset, string installType, IDbConnection connection)

    {

        DataRow newRow;



        ManagementBaseObject outRegistry;

        // The registry type code found for the current entry; 0 means none was found and the entry
        // is skipped.
        int valType;

        // The SID segment put in front of the configured path when HKEY_CURRENT_USER is redirected
        // to HKEY_USERS.
        string valuePrefix;

        RegHive usedhive;



        var dt = new DataTable();

        var dtTemp = new DataTable();

        using (var da = _db.NewDbDataAdapter())

        {

            outRegistry = null;

            valType = 0;

            var timestamp = dateTimeService.GetDatabaseDateTime();

            if (asset.OkToScan(installType))

            {

                try

                {

                    // The configured entries are copied into a list. When ListContainsData reports
                    // no data, nothing is loaded or written, yet UpdateLastScan still runs below.
                    var registryList = new List<TsysRegistryCachedRow>(_scanConfig.TsysRegistry.GetData());

                    if (ListHelper.ListContainsData(registryList))

                    {

                        da.SelectCommand = _db.NewDbCommand("SELECT * FROM tblregistry WHERE AssetID=@AssetID", connection);

                        _db.AddParameterWithValue(da.SelectCommand, "@AssetID", asset.AssetID);

                        da.Fill(dt);

                        dtTemp = dt.Clone();

                        string[] resultArray;

                        foreach (TsysRegistryCachedRow dr in registryList)

                        {

                            // Both values are reset per entry so a type or prefix from the
                            // previous entry cannot carry over.
                            valType = 0;

                            valuePrefix = string.Empty;

                            usedhive = Regconvertor.ConvertRoot(dr.RootKey);

                            // The comparison is exact and case-sensitive on the RootKey text.
                            // Example: RootKey HKEY_CURRENT_USER, SID <sid> and Path Software\X
                            // give hive HKEY_USERS and subkey <sid>\Software\X.
                            if ((dr.RootKey == "HKEY_CURRENT_USER") && (!string.IsNullOrEmpty(asset.LoggedOnUserSID)))

                            {

                                usedhive = RegHive.HKEY_USERS;

                                valuePrefix = asset.LoggedOnUserSID + "\\";

                            }



                            try

                            {

                                // This test uses == string.Empty, so a null SID is not skipped. It
                                // fails both checks, and the entry is read from the hive
                                // ConvertRoot returned, without a prefix.
                                if ((dr.RootKey == "HKEY_CURRENT_USER") && (asset.LoggedOnUserSID == string.Empty))

                                {

                                    //skip when no logged on user found

                                }

                                else

                                {

                                    asset.MboParamsEnumValues["hDefKey"] = usedhive;

                                    asset.MboParamsEnumValues["sSubKeyName"] = valuePrefix + dr.Path;



                                    // EnumValues returns parallel snames and types arrays; the
                                    // type at the matching index decides which getter reads the
                                    // value later.
                                    outRegistry = asset.Objregistry.InvokeMethod("EnumValues", asset.MboParamsEnumValues, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                    if ((outRegistry != null) && (outRegistry["snames"] != null))
                                    {
                                        for (var index = 0; index <= ((Array)outRegistry["snames"]).Length - 1; index++)
                                        {

                                            try

                                            {

                                                // Names are lower-cased on both sides, and the first
                                                // match takes its type from the same index; for
                                                // example, a match at index 2 with types[2] = 4
                                                // selects REG_DWORD.
                                                if (MyStrings.LCase(((Array)outRegistry["snames"]).GetValue(index).ToString()) == MyStrings.LCase(dr.Value))

                                                {

                                                    valType = Convert.ToInt32(((Array)outRegistry["types"]).GetValue(index));

                                                    break;

                                                }

                                            }
                                            catch (Exception ex)
                                            {
                                                Logging.DBG(asset, ex);

                                            }

                                        }

                                    } else if (string.IsNullOrEmpty(dr.Value))
                                    {
                                        // Reached only when EnumValues gave no name list and the
                                        // configured value name is empty. Every getter is tried,
                                        // and each success overwrites valType, so the last getter
                                        // that returns a value wins. The order is string, DWORD,
                                        // QWORD, expanded string, multi-string, binary; for
                                        // example, if only GetDWORDValue returns uValue, valType
                                        // ends as 4.
                                        valType = 0;
                                        asset.MboParamsString["hDefKey"] = usedhive;
                                        asset.MboParamsString["sSubKeyName"] = valuePrefix + dr.Path;
                                        asset.MboParamsString["sValueName"] = dr.Value;
                                        try
                                        {
                                            outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));
                                            if (outRegistry["sValue"] != null)
                                            {
                                                valType = 1;
                                            }

                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            outRegistry = asset.Objregistry.InvokeMethod("GetDWORDValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));
                                            if (outRegistry["uValue"] != null)
                                            {
                                                valType = 4;
                                            }

                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            outRegistry = asset.Objregistry.InvokeMethod("GetQWORDValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));
                                            if (outRegistry["uValue"] != null)
                                            {
                                                valType = 11;
                                            }

                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            outRegistry = asset.Objregistry.InvokeMethod("GetExpandedStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));
                                            if (outRegistry["sValue"] != null)
                                            {
                                                valType = 2;
                                            }

                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            outRegistry = asset.Objregistry.InvokeMethod("GetMultiStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));
                                            if (outRegistry["sValue"] != null)
                                            {
                                                valType = 7;
                                            }

                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            outRegistry = asset.Objregistry.InvokeMethod("GetBinaryValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));
                                            if (outRegistry["uValue"] != null)
                                            {
                                                valType = 3;
                                            }

                                        }
                                        catch
                                        {
                                        }
                                    }
                                }

                            }

                            catch (Exception ex)

                            {

                                // A failure for one entry is reported, but the foreach goes on
                                // with the next entry. valType keeps what it had before the
                                // failure, normally 0, so the entry is skipped.
                                _scanningBase.HandleConnectionError(ex, asset, installType, connection);

                            }

                            if (valType != 0)

                            {

                                try

                                {

                                    newRow = dtTemp.NewRow();

                                    newRow["AssetID"] = asset.AssetID;

                                    // regkey stores the configured root name, not the redirected
                                    // hive, so a HKEY_CURRENT_USER entry is saved as
                                    // HKEY_CURRENT_USER\Path without the SID.
                                    newRow["regkey"] = dr.RootKey + "\\" + dr.Path;

                                    newRow["Valuename"] = dr.Value;



                                    // Only these six type codes are read. Any other code leaves
                                    // Value unset on the row.
                                    switch (valType)

                                    {

                                        case 1: // 'REG_SZ

                                            try

                                            {

                                                // The parameters are rebuilt from usedhive,
                                                // valuePrefix and the configured name because the
                                                // detection step may have left other settings in the
                                                // shared objects.
                                                asset.MboParamsString["hDefKey"] = usedhive;

                                                asset.MboParamsString["sSubKeyName"] = valuePrefix + dr.Path;

                                                asset.MboParamsString["sValueName"] = dr.Value;



                                                outRegistry = asset.Objregistry.InvokeMethod("GetStringValue", asset.MboParamsString, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                                // MyStrings.Left keeps at most the first 4000
                                                // characters, and every case below applies the same
                                                // cut.
                                                newRow["Value"] = MyStrings.Left(outRegistry["sValue"].ToString(), 4000);

                                            }

                                            catch
                                            {

                                            }

                                            break;



                                        case 2: // 'REG_EXPAND_SZ



                                            try

                                            {

                                                // Each type uses its own MboParams object, set fully
                                                // before its getter is called.
                                                asset.MboParamsExpanded["hDefKey"] = usedhive;

                                                asset.MboParamsExpanded["sSubKeyName"] = valuePrefix + dr.Path;

                                                asset.MboParamsExpanded["sValueName"] = dr.Value;



                                                outRegistry = asset.Objregistry.InvokeMethod("GetExpandedStringValue", asset.MboParamsExpanded, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                                newRow["Value"] = MyStrings.Left(outRegistry["sValue"].ToString(), 4000);

                                            }

                                            catch
                                            {

                                            }

                                            break;



                                        case 3: // 'REG_BINARY



                                            try

                                            {

                                                // Binary reads reuse MboParamsDword, the same object
                                                // the DWORD case fills.
                                                asset.MboParamsDword["hDefKey"] = usedhive;

                                                asset.MboParamsDword["sSubKeyName"] = valuePrefix + dr.Path;

                                                asset.MboParamsDword["sValueName"] = dr.Value;



                                                outRegistry = asset.Objregistry.InvokeMethod("GetBinaryValue", asset.MboParamsDword, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                                // BitConverter.ToString writes bytes as
                                                // hyphen-separated hex, so {0x01, 0xAB} becomes
                                                // "01-AB". With n bytes taking 3n-1 characters, the
                                                // 4000-character cut keeps 1333 whole bytes plus
                                                // part of the next when the value is longer.
                                                newRow["Value"] = MyStrings.Left(BitConverter.ToString((byte[])outRegistry["uValue"]), 4000);

                                            }

                                            catch
                                            {

                                            }

                                            break;



                                        case 4: // 'REG_DWORD



                                            try

                                            {

                                                asset.MboParamsDword["hDefKey"] = usedhive;

                                                asset.MboParamsDword["sSubKeyName"] = valuePrefix + dr.Path;

                                                asset.MboParamsDword["sValueName"] = dr.Value;



                                                outRegistry = asset.Objregistry.InvokeMethod("GetDWORDValue", asset.MboParamsDword, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                                // uValue is written as decimal text; for example,
                                                // 255 becomes "255".
                                                newRow["Value"] = MyStrings.Left(outRegistry["uValue"].ToString(), 4000);

                                            }

                                            catch
                                            {

                                            }

                                            break;



                                        case 11: // 'REG_QWORD



                                            try

                                            {

                                                asset.MboParamsQword["hDefKey"] = usedhive;

                                                asset.MboParamsQword["sSubKeyName"] = valuePrefix + dr.Path;

                                                asset.MboParamsQword["sValueName"] = dr.Value;



                                                outRegistry = asset.Objregistry.InvokeMethod("GetQWORDValue", asset.MboParamsQword, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                                newRow["Value"] = MyStrings.Left(outRegistry["uValue"].ToString(), 4000);

                                            }

                                            catch
                                            {

                                            }

                                            break;



                                        case 7: // 'REG_MULTI_SZ



                                            try

                                            {

                                                asset.MboParamsMulti["hDefKey"] = usedhive;

                                                asset.MboParamsMulti["sSubKeyName"] = valuePrefix + dr.Path;

                                                asset.MboParamsMulti["sValueName"] = dr.Value;



                                                outRegistry = asset.Objregistry.InvokeMethod("GetMultiStringValue", asset.MboParamsMulti, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0)));



                                                // resultArray is reused here to hold the lines of
                                                // the multi-string value.
                                                resultArray = (string[])outRegistry["sValue"];



                                                // Lines are joined with CRLF, so {"a", "b"} becomes
                                                // "a\r\nb", before the 4000-character cut.
                                                newRow["Value"] = MyStrings.Left(string.Join("\r\n", resultArray), 4000);

                                            }

                                            catch
                                            {

                                            }

                                            break;



                                    }



                                    if (newRow["Value"] != null)

                                    {

                                        dtTemp.Rows.Add(newRow);

                                    }

                                }

                                catch (Exception ex)

                                {

                                    Logging.DBG(asset, ex);

                                }

                            }

                        }

                        // Caching and updating run once after all configured entries are
                        // processed, inside the branch that loaded dt.
                        AssetDataWriter.CacheScanning(installType, dt, dtTemp, "tblregistry", asset, connection);
                        TableUpdater.UpdateTable(da, installType, dt, connection);

                    }

                }

                catch (Exception ex)

                {

                    _scanningBase.HandleConnectionError(ex, asset, installType, connection);

                }

                // Stamped with the pre-scan timestamp even when no entries are configured or the
                // load failed.
                asset.UpdateLastScan(installType, timestamp, connection, _db);

            }



            if (outRegistry != null)

            {

                outRegistry.Dispose();

            }

            dt.Dispose();

            dtTemp.Dispose();

        }
    }

}
