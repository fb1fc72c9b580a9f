/*
 * Saves one asset's Linux scan result into a set of per-category database tables. SaveLinuxInfo
 * goes through each part of the scan. When a collection is present, its saver loads the asset's
 * existing rows and builds a fresh table with the same schema from the scan. It then passes both
 * tables to AssetDataWriter.AssetChanged, followed by TableUpdater.UpdateTable. When a collection
 * is null, EmptyTable deletes the asset's rows instead. SMBIOS data goes through two generic
 * savers keyed by table name, and the system saver also writes memory, processor count and CPU
 * name onto tblassets. Each saver catches and logs its own exceptions, so one failing category
 * does not stop the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using PrineMex.BaseClasses;
using Ralvorix.Scanning.Linux.Model;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex;
using PrineMex.BL;
using PrineMex.Domain;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex.Linux;

/// <summary>
/// Stateless apart from the shared software cache used in SaveSoftware; every method works on the
/// connection passed in by the caller.
/// </summary>
public class LinuxScanningRepository
{
	public LinuxScanningRepository()
	{
	}

	/// <summary>
	/// Entry point for one asset. A null collection and an empty one are handled differently: null
	/// deletes the asset's rows through EmptyTable, while an empty list goes through its saver with
	/// no new rows.
	/// </summary>
	public void SaveLinuxInfo(Asset myLinux, IDbConnection sqlcon)
	{
		try
		{
			// If AssetID cannot be converted to an int, the catch below logs the exception and
			// nothing at all is saved for the asset.
			int assetId = Convert.ToInt32(myLinux.AssetID);

			if (myLinux.LinuxScanResult.GraphicsCards != null)
				SaveGraphicsCards(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxGraphicsCards", assetId, sqlcon);
			if (myLinux.LinuxScanResult.PciCards != null)
				SavePciCards(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxPciCards", assetId, sqlcon);
			if (myLinux.LinuxScanResult.NetworkDetection != null)
				SaveNetworkDetection(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxNetworkDetection", assetId, sqlcon);
			if (myLinux.LinuxScanResult.OpticalDrives != null)
				SaveOpticalDrives(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxOpticalDrives", assetId, sqlcon);
			if (myLinux.LinuxScanResult.SoundCards != null)
				SaveSoundCards(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxSoundCards", assetId, sqlcon);
			if (myLinux.LinuxScanResult.Volumes != null)
				SaveVolumes(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxVolumes", assetId, sqlcon);
			if (myLinux.LinuxScanResult.Software != null)
				SaveSoftware(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxSoftware", assetId, sqlcon);
			if (myLinux.LinuxScanResult.HardDisks != null)
				SaveHardDisks(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxHardDisks", assetId, sqlcon);
			if (myLinux.LinuxScanResult.SystemInfo != null)
				SaveSystemInfo(myLinux, assetId, sqlcon);
			else
				EmptyTable("tblLinuxSystem", assetId, sqlcon);
			// When SmBiosInfo itself is null, none of these seven tables is touched, unlike the
			// categories above. A null list or item inside it still reaches the saver, which then
			// builds no rows.
			if (myLinux.LinuxScanResult.SmBiosInfo != null)
			{
				SaveSmBiosList(myLinux, myLinux.LinuxScanResult.SmBiosInfo.MemoryModuleInfo, "tblLinuxMemoryModules",
					sqlcon);
				SaveSmBiosList(myLinux, myLinux.LinuxScanResult.SmBiosInfo.MemoryDeviceInfo, "tblLinuxMemoryDevices",
					sqlcon);
				SaveSmBiosList(myLinux, myLinux.LinuxScanResult.SmBiosInfo.ProcessorInfo, "tblLinuxProcessors", sqlcon);
				SaveSmBiosItem(myLinux, myLinux.LinuxScanResult.SmBiosInfo.BaseBoardInfo, "tblLinuxBaseBoard", sqlcon);
				SaveSmBiosItem(myLinux, myLinux.LinuxScanResult.SmBiosInfo.BiosBiosInfo, "tblLinuxBios", sqlcon);
				SaveSmBiosItem(myLinux, myLinux.LinuxScanResult.SmBiosInfo.MemoryControllerInfo,
					"tblLinuxMemoryController", sqlcon);
				SaveSmBiosItem(myLinux, myLinux.LinuxScanResult.SmBiosInfo.Enclosure, "tblLinuxEnclosure", sqlcon);
			}
		}
		catch (Exception ex)
		{
			// The whole dispatch shares this one handler, but each saver has its own catch, so
			// this mostly sees failures from the steps outside them.
			Logging.Info(myLinux, ex, null);
		}
	}

	/// <summary>
	/// Writes exactly one row to tblLinuxSystem, merging the uname-style fields with the SMBIOS
	/// system and boot fields. It then updates memory, processor count and CPU name on tblassets.
	/// </summary>
	private static void SaveSystemInfo(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		try
		{
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxSystem where AssetID = @id",
				sqlcon, Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			// Set before Clone so the clone inherits it; rows built here never assign lastchanged,
			// and without this Rows.Add could reject them.
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			// Clone copies the schema only, so newData starts with no rows and holds just the
			// scan's version.
			newData = dataTable.Clone();
			dataRow = newData.NewRow();
			dataRow["AssetID"] = assetId;
			// Each text value is cut to its first 150 characters.
			dataRow["NetworkNodeHostname"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.NetworkNodeHostname, 150);
			dataRow["KernelName"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.KernelName, 150);
			dataRow["KernelRelease"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.KernelRelease, 150);
			dataRow["KernelVersion"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.KernelVersion, 150);
			dataRow["MachineHardwareName"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.MachineHardwareName, 150);
			dataRow["ProcessorType"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.ProcessorType, 150);
			dataRow["HardwarePlatform"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.HardwarePlatform, 150);
			dataRow["OperatingSystem"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.OperatingSystem, 150);
			dataRow["OSRelease"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.OSRelease, 150);
			dataRow["Serial"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.Serial, 150);
			dataRow["Manufacturer"] = MyStrings.Left(asset.LinuxScanResult.SystemInfo.PCManufacturer, 150);
			// SMBIOS field keys are column names; a non-blank value overwrites a column already
			// set above with the same name, and BootStatus is applied last.
			if (asset.LinuxScanResult.SmBiosInfo != null)
			{
				if (asset.LinuxScanResult.SmBiosInfo.SystemInfo != null)
					SaveDataRow(dataRow, asset.LinuxScanResult.SmBiosInfo.SystemInfo);
				if (asset.LinuxScanResult.SmBiosInfo.BootStatus != null)
					SaveDataRow(dataRow, asset.LinuxScanResult.SmBiosInfo.BootStatus);
			}

			newData.Rows.Add(dataRow);
			// AssetChanged sees old and new tables first; only dataTable is then passed to
			// UpdateTable, so anything written goes through dataTable after the comparison has
			// run.
			AssetDataWriter.AssetChanged("LINUX", dataTable, newData, "tblLinuxSystem", asset,
				sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXSYSTEM", dataTable, sqlcon);
			// TotalMemory is text such as "8 GB" or "16384000 kB", with the unit after the first
			// space, or a bare number such as "16384000". It is normalised to megabytes; blank
			// text gives 0.
			string totalMemory = asset.LinuxScanResult.SystemInfo.TotalMemory;
			long memoryMb;
			if (string.IsNullOrWhiteSpace(totalMemory))
			{
				memoryMb = 0L;
			}
			else
			{
				totalMemory = totalMemory.Trim();
				int spaceIndex = totalMemory.IndexOf(' ');
				string unit = "";
				// With the space at index 0 there cannot be one after Trim, so only a positive
				// index marks a unit, which is then cut off the number.
				if (spaceIndex > 0)
				{
					unit = totalMemory.Substring(spaceIndex).ToLowerInvariant().Trim();
					totalMemory = totalMemory.Remove(spaceIndex);
				}

				// Text that is not a plain integer, such as "8.5 GB", throws here. The tblassets
				// update below is then skipped, although tblLinuxSystem has already been written.
				memoryMb = Convert.ToInt64(totalMemory);
				// "mb" and "megabytes" are kept as they are. "gb" is multiplied, and any other
				// unit, or none, is read as kilobytes and divided. For example, "8 GB" gives 8192
				// and "16384000 kB" or "16384000" gives 16000 (integer division).
				if (unit != "mb" && unit != "megabytes")
				{
					if (unit == "gb")
						memoryMb *= 1024;
					else
						memoryMb /= 1024;
				}
			}

			// Counts SMBIOS processor entries that are not "Unpopulated" and have both an ID and a
			// Manufacturer. For example, two sockets with one marked "Unpopulated" give 1. With no
			// SMBIOS processors, the scanned CpuCount is used instead.
			List<SMBiosItem> processorInfo = asset.LinuxScanResult.SmBiosInfo?.ProcessorInfo;
			int processorCount;
			if (processorInfo != null && ListHelper.HasItems(processorInfo))
			{
				processorCount = processorInfo.Where((SMBiosItem processor) => processor["Status"].Value != "Unpopulated" &&
				                                              !string.IsNullOrEmpty(processor["ID"].Value) &&
				                                              !string.IsNullOrEmpty(processor["Manufacturer"].Value)).Count();
			}
			else
			{
				processorCount = asset.LinuxScanResult.SystemInfo.CpuCount;
			}

			// A processor count of 0 and a blank CpuName are stored as NULL. Memory is sent as a
			// double, and the row is found by AssetIdNumeric rather than the int passed in.
			DB.Instance.ExecuteNonQuery(sqlcon,
				"update tblassets set memory = @memory, NrProcessors = @NrProcessors, Processor = @Processor where assetid = @assetid",
				DB.Instance.NewDBParameter("@memory", (double)memoryMb),
				DB.Instance.NewDBParameter("@NrProcessors", processorCount != 0 ? (int?)processorCount : null),
				DB.Instance.NewDBParameter("@Processor",
					string.IsNullOrWhiteSpace(asset.LinuxScanResult.SystemInfo.CpuName)
						? null
						: MyStrings.Left(asset.LinuxScanResult.SystemInfo.CpuName, 255)),
				DB.Instance.NewDBParameter("@assetid", asset.AssetIdNumeric));
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux save SystemInfo");
		}

		// Placed after the catch, so these run whether the try completed or an exception was
		// logged.
		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// Copies each non-blank field into the column named by its key, truncated to that field's
	/// MaxLength. Blank fields leave the column as it was, which is null on a new row. A key with
	/// no matching column throws, and the caller's catch handles it.
	/// </summary>
	private static void SaveDataRow(DataRow row, Dictionary<string, SMBiosField> fields)
	{
		foreach (string column in fields.Keys)
		{
			SMBiosField smbiosField = fields[column];
			if (!string.IsNullOrWhiteSpace(smbiosField.Value))
				row[column] = MyStrings.Left(smbiosField.Value, smbiosField.MaxLength);
		}
	}

	/// <summary>
	/// Stores one row per SMBIOS item that has at least one non-blank field; items that are
	/// entirely blank are skipped. A null list gives an empty new table. The table name is joined
	/// into the SQL text rather than passed as a parameter, and the callers here pass fixed names.
	/// </summary>
	private static void SaveSmBiosList(Asset asset, IEnumerable<SMBiosItem> items, string table,
		IDbConnection sqlcon)
	{
		try
		{
			using (var dbDataAdapter = DB.Instance.NewDbDataAdapter())
			{
				var dataTable = new DataTable();
				try
				{
					dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand(
						"select * from " + table + " where AssetID = @id", sqlcon, Array.Empty<DbParameter>());
					// Filters by asset.AssetID as given, not by the converted int used by the
					// other savers.
					dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", asset.AssetID));
					dbDataAdapter.Fill(dataTable);
					dataTable.Columns["lastchanged"].AllowDBNull = true;
					using (var newData = dataTable.Clone())
					{
						if (items != null)
						{
							foreach (var smbiosItem in items)
							{
								if (smbiosItem.Values.Any(field => !string.IsNullOrWhiteSpace(field.Value)))
								{
									var dataRow = newData.NewRow();
									dataRow["AssetID"] = asset.AssetID;
									SaveDataRow(dataRow, smbiosItem);
									newData.Rows.Add(dataRow);
								}
							}
						}

						// Each table gets its own update key, "LINUX-" plus the table name.
						AssetDataWriter.AssetChanged("LINUX", dataTable, newData, table, asset,
							sqlcon);
						TableUpdater.UpdateTable(dbDataAdapter, "LINUX-" + table,
							dataTable, sqlcon);
					}
				}
				finally
				{
					dataTable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux save " + table);
		}
	}

	/// <summary>
	/// Same flow as SaveSmBiosList for a single item, so the new table holds at most one row. A
	/// null or all-blank item yields none.
	/// </summary>
	private static void SaveSmBiosItem(Asset asset, SMBiosItem item, string table, IDbConnection sqlcon)
	{
		try
		{
			using (var dbDataAdapter = DB.Instance.NewDbDataAdapter())
			{
				var dataTable = new DataTable();
				try
				{
					dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand(
						"select * from " + table + " where AssetID = @id", sqlcon, Array.Empty<DbParameter>());
					dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", asset.AssetID));
					dbDataAdapter.Fill(dataTable);
					dataTable.Columns["lastchanged"].AllowDBNull = true;
					using (var newData = dataTable.Clone())
					{
						if (item != null)
						{
							if (item.Values.Any(field => !string.IsNullOrWhiteSpace(field.Value)))
							{
								var dataRow = newData.NewRow();
								dataRow["AssetID"] = asset.AssetID;
								SaveDataRow(dataRow, item);
								newData.Rows.Add(dataRow);
							}
						}

						AssetDataWriter.AssetChanged("LINUX", dataTable, newData, table, asset,
							sqlcon);
						TableUpdater.UpdateTable(dbDataAdapter, "LINUX-" + table,
							dataTable, sqlcon);
					}
				}
				finally
				{
					dataTable.Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux save " + table);
		}
	}

	/// <summary>
	/// One row per disk. Values are copied as they are, with no truncation.
	/// </summary>
	private static void SaveHardDisks(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		try
		{
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxHardDisks where AssetID = @id",
				sqlcon, Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			newData = dataTable.Clone();
			foreach (LinuxHardDisk linuxHardDisk in asset.LinuxScanResult.HardDisks)
			{
				dataRow = newData.NewRow();
				dataRow["AssetID"] = assetId;
				dataRow["Filesystem"] = linuxHardDisk.Filesystem;
				dataRow["Size"] = linuxHardDisk.Size;
				dataRow["Used"] = linuxHardDisk.Used;
				dataRow["Available"] = linuxHardDisk.Available;
				dataRow["Percentage"] = linuxHardDisk.Percentage;
				dataRow["MountedOn"] = linuxHardDisk.MountedOn;
				newData.Rows.Add(dataRow);
			}

			AssetDataWriter.AssetChanged("LINUX", dataTable, newData, "tblLinuxHardDisks", asset,
				sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXHARDDISKS", dataTable,
				sqlcon);
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux Hard Disks");
		}

		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// Unlike the other savers, opens the connection before starting, outside the try. Each package
	/// is linked to a tblsoftwareuni id, looked up in a cache shared across scans.
	/// </summary>
	private static void SaveSoftware(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		DB.Instance.OpenConn(sqlcon);
		try
		{
			Logging.LogSection(LogSection.Linux, LogLevel.LogRebex, asset,
				"Saving " + asset.LinuxScanResult.Software.Count.ToString() + " software infos");
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxSoftware where AssetID = @id",
				sqlcon, Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			newData = dataTable.Clone();
			foreach (LinuxSoftware linuxSoftware in asset.LinuxScanResult.Software)
			{
				dataRow = newData.NewRow();
				dataRow["AssetID"] = assetId;
				dataRow["Version"] = linuxSoftware.Version;
				dataRow["Release"] = linuxSoftware.Release;
				dataRow["Architecture"] = linuxSoftware.Architecture;
				dataRow["InstallDate"] = linuxSoftware.InstallDate;
				int softwareUniId;
				lock (ServiceStarter.ScanConfig.LockSoftwareUniTable)
				{
					// The cache key is the lowercased name, so "Foo" and "foo" share one id even
					// though the SQL below uses the name as scanned. A lookup that converts to 0
					// counts as not cached.
					softwareUniId = Convert.ToInt32(ServiceStarter.ScanConfig.SoftwareUniTable[MyStrings.LCase(linuxSoftware.Name)]);
					if (softwareUniId == 0)
					{
						Logging.LogSection(LogSection.Linux, LogLevel.LogRebex, asset,
							"Adding new softwareuni for " + linuxSoftware.Name);
						// Passes GetUniqueKey a select for an existing row with no publisher and
						// an insert that adds one as unapproved with ostype 3; the returned id is
						// then cached.
						softwareUniId = DB.Instance.GetUniqueKey(sqlcon,
							"select softid from tblsoftwareuni where softwarename = @softwareName and softwarepublisher is null",
							"insert into tblsoftwareuni (softwarename,approved,ostype) values (@softwareName, 0, 3)",
							DB.Instance.NewDBParameter("@softwareName", linuxSoftware.Name));
						// The lock covers the lookup, the database call and this Add. That keeps
						// two concurrent saves of the same name from both adding it to the cache.
						ServiceStarter.ScanConfig.SoftwareUniTable.Add(MyStrings.LCase(linuxSoftware.Name), softwareUniId);
					}
				}

				dataRow["SoftwareUniID"] = softwareUniId;
				newData.Rows.Add(dataRow);
			}

			AssetDataWriter.AssetChanged("LINUX", dataTable, newData, "tblLinuxSoftware", asset,
				sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXSOFTWARE", dataTable, sqlcon);
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux Software");
		}

		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// One row per volume, copied field by field; the model's label member is stored in the Label
	/// column.
	/// </summary>
	private static void SaveVolumes(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		try
		{
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxVolumes where AssetID = @id",
				sqlcon, Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			newData = dataTable.Clone();
			foreach (LinuxVolume linuxVolume in asset.LinuxScanResult.Volumes)
			{
				dataRow = newData.NewRow();
				dataRow["AssetID"] = assetId;
				dataRow["Type"] = linuxVolume.Type;
				dataRow["Size"] = linuxVolume.Size;
				dataRow["Mounted"] = linuxVolume.Mounted;
				dataRow["Path"] = linuxVolume.Path;
				dataRow["MountPoint"] = linuxVolume.MountPoint;
				dataRow["Label"] = linuxVolume.label;
				newData.Rows.Add(dataRow);
			}

			AssetDataWriter.AssetChanged("LINUX", dataTable, newData, "tblLinuxVolumes", asset,
				sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXVOLUMES", dataTable, sqlcon);
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux Volumes");
		}

		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// One row per sound card, holding the card, vendor and parent.
	/// </summary>
	private static void SaveSoundCards(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		try
		{
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand("select * from tblLinuxSoundCards where AssetID = @id",
				sqlcon, Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			newData = dataTable.Clone();
			foreach (LinuxSoundCard linuxSoundCard in asset.LinuxScanResult.SoundCards)
			{
				dataRow = newData.NewRow();
				dataRow["AssetID"] = assetId;
				dataRow["Card"] = linuxSoundCard.Card;
				dataRow["Vendor"] = linuxSoundCard.Vendor;
				dataRow["Parent"] = linuxSoundCard.Parent;
				newData.Rows.Add(dataRow);
			}

			AssetDataWriter.AssetChanged("LINUX", dataTable, newData, "tblLinuxSoundCards",
				asset, sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXSOUNDCARDS", dataTable, sqlcon);
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux SoundCards");
		}

		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// One row per optical drive. The log text on failure also carries the exception message and
	/// stack trace.
	/// </summary>
	private static void SaveOpticalDrives(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		try
		{
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand(
				"select * from tblLinuxOpticalDrives where AssetID = @id", sqlcon, Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			newData = dataTable.Clone();
			foreach (LinuxOpticalDrive linuxOpticalDrive in asset.LinuxScanResult.OpticalDrives)
			{
				dataRow = newData.NewRow();
				dataRow["AssetID"] = assetId;
				dataRow["Vendor"] = linuxOpticalDrive.Vendor;
				dataRow["Path"] = linuxOpticalDrive.Path;
				dataRow["Product"] = linuxOpticalDrive.Product;
				dataRow["Bus"] = linuxOpticalDrive.Bus;
				dataRow["Mount"] = linuxOpticalDrive.Mount;
				newData.Rows.Add(dataRow);
			}

			AssetDataWriter.AssetChanged("LINUX", dataTable, newData,
				"tblLinuxOpticalDrives", asset, sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXOPTICALDRIVES", dataTable,
				sqlcon);
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux Optical Drives" + ex.Message + " " + ex.StackTrace);
		}

		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// One row per interface. The model's Ip4, Ip6 and Mask go to the Ipv4, Ipv6 and Subnetmask
	/// columns.
	/// </summary>
	private static void SaveNetworkDetection(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		try
		{
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand(
				"select * from tblLinuxNetworkDetection where AssetID = @id", sqlcon, Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			newData = dataTable.Clone();
			foreach (LinuxNetworkDetection linuxNetworkDetection in asset.LinuxScanResult.NetworkDetection)
			{
				dataRow = newData.NewRow();
				dataRow["AssetID"] = assetId;
				dataRow["Name"] = linuxNetworkDetection.Name;
				dataRow["LinkEncap"] = linuxNetworkDetection.LinkEncap;
				dataRow["Mac"] = linuxNetworkDetection.Mac;
				dataRow["Ipv4"] = linuxNetworkDetection.Ip4;
				dataRow["Ipv6"] = linuxNetworkDetection.Ip6;
				dataRow["Broadcast"] = linuxNetworkDetection.Broadcast;
				dataRow["Subnetmask"] = linuxNetworkDetection.Mask;
				dataRow["Scope"] = linuxNetworkDetection.Scope;
				dataRow["Gateway"] = linuxNetworkDetection.Gateway;
				newData.Rows.Add(dataRow);
			}

			AssetDataWriter.AssetChanged("LINUX", dataTable, newData,
				"tblLinuxNetworkDetection", asset, sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXNETWORKDETECTION", dataTable,
				sqlcon);
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux Networks");
		}

		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// Graphics cards use the same LinuxPciCard model and columns as SavePciCards, but are written
	/// to their own table.
	/// </summary>
	private static void SaveGraphicsCards(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		try
		{
			dbDataAdapter.SelectCommand = DB.Instance.NewDbCommand(
				"select * from tblLinuxGraphicsCards where AssetID = @id", sqlcon, Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			newData = dataTable.Clone();
			foreach (LinuxPciCard linuxPciCard in asset.LinuxScanResult.GraphicsCards)
			{
				dataRow = newData.NewRow();
				dataRow["AssetID"] = assetId;
				dataRow["Name"] = linuxPciCard.Name;
				dataRow["Manufacturer"] = linuxPciCard.Manufacturer;
				dataRow["SubsystemName"] = linuxPciCard.SubsystemName;
				dataRow["SubsystemManufacturer"] = linuxPciCard.SubsystemManufacturer;
				dataRow["Type"] = linuxPciCard.Type;
				dataRow["DeviceID"] = linuxPciCard.DeviceId;
				newData.Rows.Add(dataRow);
			}

			AssetDataWriter.AssetChanged("LINUX", dataTable, newData, "tblLinuxGraphicsCards",
				asset, sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXGRAPHICSCARDS", dataTable,
				sqlcon);
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux Graphics Cards");
		}

		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// One row per PCI card, including its device ID.
	/// </summary>
	private static void SavePciCards(Asset asset, int assetId, IDbConnection sqlcon)
	{
		DataRow dataRow;
		DataTable dataTable = new DataTable();
		DataTable newData = new DataTable();
		var dbDataAdapter = DB.Instance.NewDbDataAdapter();
		try
		{
			dbDataAdapter.SelectCommand =
				DB.Instance.NewDbCommand("select * from tblLinuxPciCards where AssetID = @id", sqlcon,
					Array.Empty<DbParameter>());
			dbDataAdapter.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@id", assetId));
			dbDataAdapter.Fill(dataTable);
			dataTable.Columns["lastchanged"].AllowDBNull = true;
			newData = dataTable.Clone();
			foreach (LinuxPciCard linuxPciCard in asset.LinuxScanResult.PciCards)
			{
				dataRow = newData.NewRow();
				dataRow["AssetID"] = assetId;
				dataRow["Name"] = linuxPciCard.Name;
				dataRow["Manufacturer"] = linuxPciCard.Manufacturer;
				dataRow["SubsystemName"] = linuxPciCard.SubsystemName;
				dataRow["SubsystemManufacturer"] = linuxPciCard.SubsystemManufacturer;
				dataRow["Type"] = linuxPciCard.Type;
				dataRow["DeviceID"] = linuxPciCard.DeviceId;
				newData.Rows.Add(dataRow);
			}

			AssetDataWriter.AssetChanged("LINUX", dataTable, newData, "tblLinuxPciCards", asset,
				sqlcon);
			TableUpdater.UpdateTable(dbDataAdapter, "LINUXPCICARDS", dataTable, sqlcon);
		}
		catch (Exception ex)
		{
			Logging.Info(asset, ex, "Linux Pci Cards");
		}

		dataTable.Dispose();
		newData.Dispose();
		dbDataAdapter.Dispose();
	}

	/// <summary>
	/// Deletes all of the asset's rows from the named table; this is used when a scan category is
	/// null. The table name is joined into the SQL, and a failure is logged without the asset.
	/// </summary>
	private static void EmptyTable(string table, int assetId, IDbConnection sqlcon)
	{
		try
		{
			DB.Instance.ExecuteNonQuery(sqlcon, "Delete from " + table + " where assetID = @assetid",
				DB.Instance.NewDBParameter("@assetid", assetId));
		}
		catch (Exception ex)
		{
			Logging.Info(ex, "Empty table " + table);
		}
	}
}
