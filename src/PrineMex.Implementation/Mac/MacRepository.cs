/*
 * Saves the scan result of one Mac asset into a set of per-asset tables and refreshes a few
 * summary columns on tblassets. SaveMacInfo checks each section of the scan result in turn. A
 * section with data goes to its own save helper, and a missing or empty section has that asset's
 * stored rows deleted. Every helper works the same way: it loads the asset's current rows through
 * a data adapter, builds a same-schema table of new rows from the scan, passes both tables to
 * AssetDataWriter.Save, and then writes back through TableUpdater.UpdateTable. Exceptions raised
 * inside a helper's try block are logged there, so later sections still run.
 */
using PrineMex.BaseClasses;
using Ralvorix.Scanning.Mac.Model;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using System;
using System.Data;
using System.Linq;

namespace PrineMex.Mac
{
    /// <summary>
    /// Holds no state of its own. All real work is done by static helpers plus the one instance
    /// method, and saveApplications also reads and grows a software lookup table shared through
    /// ServiceStarter.ScanConfig.
    /// </summary>
    public class MacRepository
    {
        #region "Save Functions"

        /// <summary>
        /// There is nothing to initialise. The constructor only lets callers create an instance on
        /// which to call SaveMacInfo.
        /// </summary>
        public MacRepository()
        {
        }

        /// <summary>
        /// Method to save all Mac info
        /// </summary>
        public void SaveMacInfo(BaseClasses.Asset myMac, IDbConnection sqlcon)
        {
            // The eleven sections are handled one after another with the same assetId. A null or
            // empty list and a null single-object section are treated alike: both clear the
            // asset's rows in that table, so rows from an earlier scan are removed when the
            // current scan reports nothing for that section.
            try
            {
                // The asset ID is converted once here and reused as the filter for every select
                // and delete below. If this conversion throws, or MacScanResult is null, control
                // jumps to the outer catch and no section is saved or cleared.
                int assetId = Convert.ToInt32(myMac.AssetID);
                //Save the partitions
                if (!IsNullOrEmpty(myMac.MacScanResult.MacHardDisks))
                {
                    // Partition rows go to tblmacpartitions. saveHardDisks iterates the same
                    // MacHardDisks list that was checked here, so it never sees a null list.
                    saveHardDisks(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblmacpartitions", assetId, sqlcon);
                }
                //Save the os info
                if (myMac.MacScanResult.MacOSInfo != null)
                {
                    // OS info is a single object rather than a list, so a null check is enough.
                    // saveOsInfo always writes exactly one row.
                    saveOsInfo(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacOSInfo", assetId, sqlcon);
                }
                //Save hardware overview info
                if (myMac.MacScanResult.MacHwOverview != null)
                {
                    saveHardwareInfo(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacHwOverview", assetId, sqlcon);
                }
                //Save software list
                if (!IsNullOrEmpty(myMac.MacScanResult.MacApplicationList))
                {
                    saveApplications(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacApplications", assetId, sqlcon);
                }
                //Save disc burning list
                if (!IsNullOrEmpty(myMac.MacScanResult.MacDiscBurning))
                {
                    saveDiscBurners(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacDiscBurning", assetId, sqlcon);
                }
                //Save memory list
                if (!IsNullOrEmpty(myMac.MacScanResult.MacMemories))
                {
                    saveMemory(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacMemory", assetId, sqlcon);
                }
                //Save Modems list
                if (!IsNullOrEmpty(myMac.MacScanResult.MacModems))
                {
                    saveModems(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacModems", assetId, sqlcon);
                }
                //Save Displays list
                if (!IsNullOrEmpty(myMac.MacScanResult.MacDisplays))
                {
                    saveDisplays(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacDisplays", assetId, sqlcon);
                }
                //Save FireWire list
                if (!IsNullOrEmpty(myMac.MacScanResult.MacFireWires))
                {
                    saveFireWires(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacFireWires", assetId, sqlcon);
                }
                //Save Netowrk volumes list
                if (!IsNullOrEmpty(myMac.MacScanResult.MacNetworkVolumes))
                {
                    saveNetworkVolumes(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacNetworkVolumes", assetId, sqlcon);
                }
                //Save Networks list
                if (!IsNullOrEmpty(myMac.MacScanResult.MacNetworks))
                {
                    saveNetworks(myMac, assetId, sqlcon);
                }
                else
                {
                    EmptyTable("tblMacNetwork", assetId, sqlcon);
                }
            }
            catch (Exception e)
            {
                // Only failures outside the helpers reach this catch, because every helper and
                // EmptyTable catch their own exceptions. Sections that were handled before the
                // failure stay written.
                Logging.Info(myMac, e);
            }
        }

        /// <summary>
        /// Deletes every row of the given table that belongs to the asset. The table name and ID
        /// are joined into the statement text, and every call in this class passes one of the fixed
        /// table names listed in SaveMacInfo.
        /// </summary>
        private static void EmptyTable(string tableName, int assetId, IDbConnection sqlcon)
        {
            try
            {
                DB.Instance.ExecuteNonQuery(sqlcon, "Delete from " + tableName + " where assetID = " +
                    assetId.ToString());
            }
            catch (Exception e)
            {
                // A failed delete is logged together with the table name and then swallowed, so
                // SaveMacInfo carries on with the next section.
                Logging.Info(e, "Empty table " + tableName);
            }
        }

        /// <summary>
        /// Writes one tblMacNetwork row per network service. The gateway column is built from the
        /// routers of both address families.
        /// </summary>
        private static void saveNetworks(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();

            try
            {
                // Limiting the select to this asset gives the adapter the asset's current rows and
                // also the column schema that Clone copies below.
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacNetwork where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                // Clone copies the columns and constraints, including the lastchanged column made
                // nullable just above, but no rows. newData therefore holds only what this scan
                // produced.
                newData = currentData.Clone();
                foreach (MacNetwork network in myMac.MacScanResult.MacNetworks)
                {
                    DataRow r = newData.NewRow();
                    string gateways = "";
                    r["AssetID"] = assetId;
                    r["Name"] = network.Name;
                    // Convert.ToInt32 throws on text it cannot parse. In that case the catch logs
                    // the error and no network rows are saved for this scan.
                    r["ServiceOrder"] = Convert.ToInt32(network.ServiceOrder);
                    r["Hardware"] = network.Hardware;
                    r["BSDDeviceName"] = network.BSDDeviceName;
                    r["Type"] = network.Type;

                    // A service without an Ethernet section leaves Mac at the new row's default
                    // value.
                    if (network.Ethernet != null)
                        r["Mac"] = network.Ethernet.MacAddress;

                    if (network.IPv4 != null)
                    {
                        // Several addresses or masks share one column, joined by commas in the
                        // order the scan lists them. For example, addresses a and b are stored as
                        // "a,b".
                        r["Ipv4"] = string.Join(",", network.IPv4.Addresses);
                        r["Ipv4Mask"] = string.Join(",", network.IPv4.SubnetMasks);
                        // Each non-blank router is appended followed by a comma. The IPv4 router
                        // comes first, then the IPv6 router.
                        if (!string.IsNullOrWhiteSpace(network.IPv4.Router)) { gateways += network.IPv4.Router + ","; }
                    }

                    if (network.IPv6 != null)
                    {
                        r["Ipv6"] = string.Join(",", network.IPv6.Addresses);
                        r["Ipv6Prefix"] = string.Join(",", network.IPv6.SubnetMasks);
                        if (!string.IsNullOrWhiteSpace(network.IPv6.Router)) { gateways += network.IPv6.Router + ","; }
                    }

                    // Example: routers a and b leave gateways as "a,b,", and TrimEnd turns this
                    // into "a,b". When neither family has a router, the column gets an empty
                    // string rather than DBNull.
                    r["Gateway"] = gateways.TrimEnd(',');
                    newData.Rows.Add(r);
                }

                // Save receives both tables. UpdateTable then gets the adapter and currentData,
                // not newData, so what the adapter writes back is currentData as it stands after
                // Save.
                AssetDataWriter.Save("MAC", currentData, newData, "tblMacNetwork", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACNETWORK", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            // Disposal comes after the catch, so it runs whether the save succeeded or failed.
            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes one tblMacNetworkVolumes row per mounted network volume.
        /// </summary>
        private static void saveNetworkVolumes(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacNetworkVolumes where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();

                foreach (MacNetworkVolume volume in myMac.MacScanResult.MacNetworkVolumes)
                {
                    DataRow r = newData.NewRow();

                    r["AssetID"] = assetId;
                    r["Name"] = volume.Name;
                    // The nested conditional maps the scan's text to a flag. "yes" in any letter
                    // case becomes "true", "no" becomes "false", and null or any other text
                    // becomes DBNull. For example, "YES" gives "true" and "unknown" gives DBNull.
                    // The same mapping is repeated for the display and disc burner flags.
                    r["AutoMounted"] = (volume.AutoMounted != null) ? (volume.AutoMounted.ToLower() == "yes") ? "true" : (volume.AutoMounted.ToLower() == "no") ? "false" : DBNull.Value : DBNull.Value;
                    r["MountedFrom"] = volume.mntfromname;
                    r["MountPoint"] = volume.Fsmtnonname;
                    r["Type"] = volume.Fstypename;

                    newData.Rows.Add(r);
                }

                AssetDataWriter.Save("MAC", currentData, newData, "tblMacNetworkVolumes", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACNETWORKVOLUMES", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes one tblMacFireWires row per FireWire entry, holding only its name and maximum
        /// speed.
        /// </summary>
        private static void saveFireWires(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacFireWires where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();
                foreach (MacFireWire firewire in myMac.MacScanResult.MacFireWires)
                {
                    DataRow r = newData.NewRow();

                    r["AssetID"] = assetId;
                    r["Name"] = firewire.Name;
                    r["MaxSpeed"] = firewire.MaxSpeed;

                    newData.Rows.Add(r);
                }

                AssetDataWriter.Save("MAC", currentData, newData, "tblMacFireWires", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACFIREWIRES", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes one tblMacDisplays row per display, flattening the scan's grouping of displays
        /// under named devices.
        /// </summary>
        private static void saveDisplays(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();
            // Holds the current group's name while its inner loop runs, so every display row in
            // that group gets the same Name.
            string name = string.Empty;

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacDisplays where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();
                // Each group contributes one row per display it contains. For example, a group
                // named G with two displays yields two rows named G, and a group with an empty
                // displays list yields no rows.
                foreach (MacDisplayDataType displayList in myMac.MacScanResult.MacDisplays)
                {
                    name = displayList.Name;
                    foreach (MacDisplay display in displayList.displays)
                    {
                        DataRow r = newData.NewRow();

                        r["AssetID"] = assetId;
                        r["Name"] = name;
                        r["DeviceType"] = display.DeviceType;
                        r["DisplayType"] = display.DisplayType;
                        // BuiltIn, Main and Online use the yes/no mapping. Depth, Mirror,
                        // Resolution, CoreImage and QuartzExtreme are copied as they come.
                        r["BuiltIn"] = (display.BuiltIn != null) ? (display.BuiltIn.ToLower() == "yes") ? "true" : (display.BuiltIn.ToLower() == "no") ? "false" : DBNull.Value : DBNull.Value;
                        r["Depth"] = display.Depth;
                        r["Main"] = (display.Main != null) ? (display.Main.ToLower() == "yes") ? "true" : (display.Main.ToLower() == "no") ? "false" : DBNull.Value : DBNull.Value;
                        r["Mirror"] = display.Mirror;
                        r["Online"] = (display.Online != null) ? (display.Online.ToLower() == "yes") ? "true" : (display.Online.ToLower() == "no") ? "false" : DBNull.Value : DBNull.Value;
                        r["Resolution"] = display.Resolution;
                        r["CoreImage"] = display.CoreImage;
                        r["QuartzExtreme"] = display.QuartzExtreme;

                        newData.Rows.Add(r);
                    }
                }

                AssetDataWriter.Save("MAC", currentData, newData, "tblMacDisplays", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACDISPLAYS", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes one tblMacModems row per modem, copying the model, interface, modulation,
        /// hardware, driver and country fields unchanged.
        /// </summary>
        private static void saveModems(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacModems where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();
                foreach (MacModem modem in myMac.MacScanResult.MacModems)
                {
                    DataRow r = newData.NewRow();

                    r["AssetID"] = assetId;
                    r["Model"] = modem.Model;
                    r["InterfaceType"] = modem.InterfaceType;
                    r["Modulation"] = modem.Modulation;
                    r["HwVersion"] = modem.HwVersion;
                    r["DriverInfo"] = modem.DriverInfo;
                    r["CountryInfo"] = modem.CountryInfo;

                    newData.Rows.Add(r);
                    r = null;
                }

                AssetDataWriter.Save("MAC", currentData, newData, "tblMacModems", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACMODEMS", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Saves one tblMacMemory row per module, then adds up the module sizes and stores the
        /// total in megabytes in tblassets.memory.
        /// </summary>
        private static void saveMemory(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            DataTable newData = new DataTable();
            // Collects each module's Size text joined by "/" so the total can be computed after
            // the rows are saved.
            string sizes = string.Empty;
            long total = 0;
            long outputNr = 0;

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacMemory where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();

                foreach (MacMemory mem in myMac.MacScanResult.MacMemories)
                {
                    DataRow r = newData.NewRow();
                    r["AssetID"] = assetId;
                    r["Name"] = mem.Name;
                    r["Size"] = mem.Size;
                    // Each Size is expected to read as a whole number, a space and a unit, such as
                    // "4 GB".
                    sizes += mem.Size + "/";
                    r["Speed"] = mem.Speed;
                    r["Type"] = mem.Type;
                    r["Status"] = mem.Status;
                    newData.Rows.Add(r);
                }

                // The rows are saved before the total is parsed, so a parse error below still
                // leaves the module rows written but skips the tblassets update.
                AssetDataWriter.Save("MAC", currentData, newData, "tblMacMemory", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACMEMORY", currentData, sqlcon);

                // The final "/" leaves an empty last entry, and Remove("") deletes only the first
                // empty entry. Any other empty entry fails TryParse below and is skipped.
                var sizesList = sizes.Split('/').ToList();
                sizesList.Remove("");

                foreach (string size in sizesList)
                {
                    var sizeValues = size.Split(' ');
                    // Entries whose first word is not a whole number, such as "4.5 GB" or "8GB",
                    // are skipped without adding anything. A bare number with no unit, such as
                    // "8", passes TryParse but then makes sizeValues[1] throw, which ends in the
                    // catch.
                    if (long.TryParse(sizeValues[0], out outputNr))
                    {
                        // Each case scales the value to kilobytes. A unit not listed here leaves
                        // the number unscaled and adds it to the total as is.
                        switch (sizeValues[1])
                        {
                            case "KB":
                                // 1kb
                                outputNr *= 1;
                                break;
                            case "MB":
                                // 1 mb
                                outputNr *= 1024;
                                break;
                            case "GB":
                                // 1 gb
                                outputNr *= 1024 * 1024;
                                break;
                            // 1024 * 1024 * 1024 is 1073741824, which still fits in an int before
                            // it multiplies the long outputNr.
                            case "TB":
                                // 1 tb
                                outputNr *= 1024 * 1024 * 1024;
                                break;
                        }

                        // total is a running sum in kilobytes across all modules.
                        total += outputNr;
                    }
                }

                // Example: two modules of "4 GB" each become 4 * 1048576 = 4194304 KB, giving a
                // total of 8388608 KB. Dividing by 1024 stores 8192, the total in megabytes.
                // Integer division drops any remainder under 1024 KB.
                DB.Instance.ExecuteNonQuery(sqlcon, "update tblassets set memory = @memory where assetid = @assetid",
                    DB.Instance.NewDBParameter("@memory", total / 1024), DB.Instance.NewDBParameter("@assetid", assetId));
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes one tblMacDiscBurning row per disc burner.
        /// </summary>
        private static void saveDiscBurners(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacDiscBurning where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();
                foreach (MacDiscBurning burner in myMac.MacScanResult.MacDiscBurning)
                {
                    DataRow r = newData.NewRow();

                    r["AssetID"] = assetId;
                    r["Name"] = burner.Name;
                    r["Firmware"] = burner.Firmware;
                    r["Interconnect"] = burner.Interconnect;
                    r["BurnSupport"] = burner.BurnSupport;
                    // BurnUnderrunProt, Media and ReadDVD use the yes/no mapping. The other burner
                    // fields are copied as text.
                    r["BurnUnderrunProtection"] = (burner.BurnUnderrunProt != null) ? (burner.BurnUnderrunProt.ToLower() == "yes") ? "true" : (burner.BurnUnderrunProt.ToLower() == "no") ? "false" : DBNull.Value : DBNull.Value;
                    r["Cache"] = burner.Cache; ;
                    r["CDWrite"] = burner.CDWrite;
                    r["DVDWrite"] = burner.DVDWrite;
                    r["Media"] = (burner.Media != null) ? (burner.Media.ToLower() == "yes") ? "true" : (burner.Media.ToLower() == "no") ? "false" : DBNull.Value : DBNull.Value;
                    r["ReadDVD"] = (burner.ReadDVD != null) ? (burner.ReadDVD.ToLower() == "yes") ? "true" : (burner.ReadDVD.ToLower() == "no") ? "false" : DBNull.Value : DBNull.Value;
                    r["WriteStrategies"] = burner.WriteStrategies;

                    newData.Rows.Add(r);
                }

                AssetDataWriter.Save("MAC", currentData, newData, "tblMacDiscBurning", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACDISCBURNING", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes one tblMacApplications row per application. Each application is linked to a
        /// softid from tblsoftwareuni, which is looked up or created through a shared cache.
        /// </summary>
        private static void saveApplications(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacApplications where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();
                foreach (MacApplication software in myMac.MacScanResult.MacApplicationList)
                {
                    DataRow r = newData.NewRow();
                    r["AssetID"] = assetId;
                    r["Version"] = software.Version;
                    // Convert.ToDateTime throws on text it cannot parse. The catch then abandons
                    // the whole application list for this scan.
                    r["InstallDate"] = Convert.ToDateTime(software.Installdate);

                    int softid = 0;

                    // The lookup table is shared through ServiceStarter.ScanConfig and guarded by
                    // LockSoftwareUniTable. The read, the database lookup and the Add all happen
                    // under this one lock, so two scans that meet the same new name at once cannot
                    // both add it to the table.
                    lock (ServiceStarter.ScanConfig.LockSoftwareUniTable)
                    {
                        // Keys are lower-cased names, so names that differ only in letter case
                        // share one softid. A lookup that yields 0 is treated as a name not yet
                        // cached.
                        softid = Convert.ToInt32(ServiceStarter.ScanConfig.SoftwareUniTable[MyStrings.LCase(software.Name)]);
                        if (softid == 0)
                        {
                            // The connection is opened before GetUniqueKey is given a select and
                            // an insert. The select matches on name with a null publisher. The
                            // returned key is cached under the lower-cased name, so later
                            // applications with that name skip the database.
                            DB.Instance.OpenConn(sqlcon);
                            softid = DB.Instance.GetUniqueKey(sqlcon, "select softid from tblsoftwareuni where softwarename = @softwareName and softwarepublisher is null",
                                "insert into tblsoftwareuni (softwarename,approved,ostype) values (@softwareName, 0, 2)", DB.Instance.NewDBParameter("@softwareName", software.Name));
                            ServiceStarter.ScanConfig.SoftwareUniTable.Add(MyStrings.LCase(software.Name), softid);
                        }
                    }
                    r["softid"] = softid;

                    newData.Rows.Add(r);
                }

                AssetDataWriter.Save("MAC", currentData, newData, "tblMacApplications", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACAPPLICATIONS", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes the single tblMacHwOverview row, then updates the processor count and processor
        /// description on tblassets.
        /// </summary>
        private static void saveHardwareInfo(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacHwOverview where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();
                DataRow r = newData.NewRow();
                r["AssetID"] = assetId;
                r["MachineName"] = myMac.MacScanResult.MacHwOverview.MachineName;
                r["MachineModel"] = myMac.MacScanResult.MacHwOverview.MachineModel;
                r["CPUType"] = myMac.MacScanResult.MacHwOverview.CPUType;
                // NrOfCPUs and Packages become DBNull when null. Otherwise they go through
                // Convert.ToInt32, which throws on non-numeric text and sends control to the catch
                // before anything is saved.
                r["NrOfCPUs"] = myMac.MacScanResult.MacHwOverview.NrOfCPUs == null ? DBNull.Value : Convert.ToInt32(myMac.MacScanResult.MacHwOverview.NrOfCPUs);
                r["CPUSpeed"] = myMac.MacScanResult.MacHwOverview.CPUSpeed;
                r["L2CachePerCPU"] = myMac.MacScanResult.MacHwOverview.L2CachePerCPU;
                r["Memory"] = myMac.MacScanResult.MacHwOverview.Memory;
                r["BusSpeed"] = myMac.MacScanResult.MacHwOverview.BusSpeed;
                r["BootROMVersion"] = myMac.MacScanResult.MacHwOverview.BootROMVersion;
                r["SerialNumber"] = myMac.MacScanResult.MacHwOverview.SerialNumber;
                r["Packages"] = myMac.MacScanResult.MacHwOverview.Packages == null ? DBNull.Value : Convert.ToInt32(myMac.MacScanResult.MacHwOverview.Packages);
                r["PlatformUUID"] = myMac.MacScanResult.MacHwOverview.PlatformUUID;
                r["SMCVersionSystem"] = myMac.MacScanResult.MacHwOverview.SMCVersionSystem;

                newData.Rows.Add(r);

                AssetDataWriter.Save("MAC", currentData, newData, "tblMacHwOverview", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACHWOVERVIEW", currentData, sqlcon);

                string processor;
                // A blank CPU type falls back to the speed alone. A type already containing '@' is
                // used as is. Otherwise the type and speed are joined, so type X with speed Y
                // gives "X @ Y".
                if (string.IsNullOrWhiteSpace(myMac.MacScanResult.MacHwOverview.CPUType))
                {
                    processor = myMac.MacScanResult.MacHwOverview.CPUSpeed;
                }
                else if (myMac.MacScanResult.MacHwOverview.CPUType.Contains('@'))
                {
                    processor = myMac.MacScanResult.MacHwOverview.CPUType;
                }
                else
                {
                    processor = myMac.MacScanResult.MacHwOverview.CPUType + " @ " + myMac.MacScanResult.MacHwOverview.CPUSpeed;
                }

                // This update runs only after the overview row has been handed to Save and
                // UpdateTable.
                DB.Instance.ExecuteNonQuery(sqlcon, "update tblassets set NrProcessors = @NrProcessors, Processor = @Processor where assetid = @assetid",
                    DB.Instance.NewDBParameter("@NrProcessors", myMac.MacScanResult.MacHwOverview.NrOfCPUs), DB.Instance.NewDBParameter("@Processor", processor), DB.Instance.NewDBParameter("@assetid", assetId));
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes one tblmacpartitions row per partition, with size, usage and mount point copied
        /// from the scan.
        /// </summary>
        private static void saveHardDisks(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = new DataTable();

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblmacpartitions where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();
                foreach (MacHardDisk hd in myMac.MacScanResult.MacHardDisks)
                {
                    DataRow r = newData.NewRow();
                    r["assetid"] = myMac.AssetID;
                    r["filesystem"] = hd.Filesystem;
                    r["size"] = hd.Size;
                    r["used"] = hd.Used;
                    r["available"] = hd.Available;
                    r["percentage"] = hd.Percentage;
                    r["mountedon"] = hd.MountedOn;
                    newData.Rows.Add(r);
                }

                AssetDataWriter.Save("MAC", currentData, newData, "tblmacpartitions", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACharddisks", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            newData.Dispose();
            ad.Dispose();
        }

        /// <summary>
        /// Writes the single tblMacOSInfo row holding version, boot and user details from the scan.
        /// </summary>
        private static void saveOsInfo(BaseClasses.Asset myMac, int assetId, IDbConnection sqlcon)
        {
            var ad = DB.Instance.NewDbDataAdapter();

            //*Database data
            DataTable currentData = new DataTable();
            //*New data
            DataTable newData = null;

            try
            {
                ad.SelectCommand = DB.Instance.NewDbCommand("select * from tblMacOSInfo where AssetID = " + assetId, sqlcon);
                ad.Fill(currentData);
                currentData.Columns["lastchanged"].AllowDBNull = true; // Ralvorix 6.1 Table change. compatibility.
                newData = currentData.Clone();
                DataRow r = newData.NewRow();
                r["AssetID"] = assetId;
                r["SystemVersion"] = myMac.MacScanResult.MacOSInfo.SystemVersion;
                r["KernelVersion"] = myMac.MacScanResult.MacOSInfo.KernelVersion;
                r["BootVolume"] = myMac.MacScanResult.MacOSInfo.BootVolume;
                r["BootMode"] = myMac.MacScanResult.MacOSInfo.BootMode;
                r["ComputerName"] = myMac.MacScanResult.MacOSInfo.ComputerName;
                r["UserName"] = myMac.MacScanResult.MacOSInfo.UserName;
                r["SecureVirtualMemory"] = myMac.MacScanResult.MacOSInfo.SecureVirtualMemory;
                r["SixtyFourBitKernelAndExts"] = myMac.MacScanResult.MacOSInfo.SixtyFourBitKernelAndExts;

                newData.Rows.Add(r);

                AssetDataWriter.Save("MAC", currentData, newData, "tblMacOSInfo", myMac, sqlcon);
                TableUpdater.UpdateTable(ad, "MACOSINFO", currentData, sqlcon);
            }
            catch (Exception e)
            {
                Logging.Info(myMac, e);
            }

            currentData.Dispose();
            // newData starts as null and is only set by Clone. If the select or Fill throws first,
            // it is still null here, which is why the null-conditional call is needed.
            newData?.Dispose();
            ad.Dispose();
        }

        #endregion
        /// <summary>
        /// Returns true for a null list and for a list with zero items. A list whose items are all
        /// null still counts as non-empty.
        /// </summary>
        public static bool IsNullOrEmpty<T>(System.Collections.Generic.List<T> list)
        {
            return (list == null) || (list.Count == 0);
        }
    }
}
