/*
 * Scanning code that creates or updates an asset's row in tblAssets and records when and how the
 * asset was scanned. InitAsset is the main path: it finds the row by AssetUnique, or else reuses a
 * VM row that shares its MAC, or else adds a new row unless the asset limit is reached, and then
 * fills the row according to the scan method. The Write*, UpdateLastScan and InsertCompCustomTable
 * helpers run later, each a single statement keyed on a.AssetIdNumeric, so they depend on
 * InitAsset or a lookup having set AssetID first. FindLoggedOnUserSid and PrioritizeMacAddresses
 * only fill fields on the Asset over its WMI connection; errors there are logged and never thrown.
 */
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Management;
using Utilities = PrineMex.Utilities;
using Asset = PrineMex.BaseClasses.Asset;

internal sealed partial class ComputerScanner : IComputerScanning
{
	/// <summary>
	/// Sets a.LoggedOnUserSID by listing the subkeys of HKEY_USERS through the WMI registry object,
	/// then resolving each one as a Win32_SID until its account and domain match a.UserName and
	/// a.UserDomain, ignoring case. It stops at the first match; if nothing matches, the SID stays
	/// unchanged.
	/// </summary>
	private static void FindLoggedOnUserSid(Asset a)
	{
		// Windows 2000 assets and assets without both a user name and a domain are skipped.
		if (a.IsWin2000)
		{
			return;
		}
		if (string.IsNullOrEmpty(a.UserName) || string.IsNullOrEmpty(a.UserDomain))
		{
			return;
		}
		try
		{
			string[] subKeyNames = null;
			try
			{
				a.MboParamsEnumKey["hDefKey"] = RegHive.HKEY_USERS;
				a.MboParamsEnumKey["sSubKeyName"] = string.Empty;
				using (ManagementBaseObject managementBaseObject = a.Objregistry.InvokeMethod("EnumKey", a.MboParamsEnumKey, new InvokeMethodOptions(null, new TimeSpan(0, 10, 0))))
				{
					// A null result from InvokeMethod leaves subKeyNames null, so the method
					// returns below.
					subKeyNames = ((managementBaseObject != null) ? ((string[])managementBaseObject.Properties["sNames"].Value) : null);
				}
			}
			catch (Exception ex)
			{
				Utilities.Logging.Logging.DBG(a, ex, "Error invoking enumkeu during get user sid for computer scanning");
			}
			if (subKeyNames == null)
			{
				return;
			}
			string currentSid;
			foreach (string subKeyName in subKeyNames)
			{
				// Skips names of 10 characters or fewer and names ending in "_classes", so only
				// full SID keys are tried; for example "S-1-5-18" (8 chars) is skipped.
				if (subKeyName.Length <= 10 || !(subKeyName.Substring(subKeyName.Length - 8, 8).ToLower() != "_classes"))
				{
					continue;
				}
				// A failing lookup for one SID is logged and the loop moves on to the next key.
				try
				{
					using ManagementObject managementObject = new ManagementObject(a.OmsWMI, new ManagementPath("Win32_SID.SID='" + subKeyName + "'"), null);
					currentSid = subKeyName;
					if (managementObject["Accountname"] != null && managementObject["Accountname"].ToString().ToLowerInvariant() == a.UserName.ToLower() && managementObject["ReferencedDomainName"].ToString().ToLowerInvariant() == a.UserDomain.ToLower())
					{
						a.LoggedOnUserSID = currentSid;
						break;
					}
				}
				catch (Exception ex)
				{
					Utilities.Logging.Logging.DBG(a, ex, "Error scanning wmi during get user sid");
				}
			}
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.Info(a, ex, "Error during get user sid for computer scanning");
		}
	}

	public void DeleteUnknownDevice(Asset a, IDbConnection c)
	{
		if (!string.IsNullOrWhiteSpace(a.Mac))
		{
			database.ExecuteNonQuery(c, "delete from tblAssets where mac=@mac and (assettype=0 or assettype=3)", database.NewDBParameter("@mac", a.Mac));
		}
	}

	/// <summary>
	/// Adds every MAC of an IP-enabled adapter that is not yet known to the end of a.MacAddresses.
	/// When there is more than one MAC, it moves the first one found in the local ARP table to the
	/// front of the list.
	/// </summary>
	private static void PrioritizeMacAddresses(Asset a)
	{
		using ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT MACaddress FROM Win32_NetworkAdapterConfiguration where IPEnabled=true and MACaddress IS NOT NULL")
		{
			Options = 
			{
				ReturnImmediately = true,
				Rewindable = false,
				Timeout = new TimeSpan(0, 15, 0)
			},
			Scope = a.OmsWMI
		};
		try
		{
			// A copy of the known MACs, taken before any are added, is used for the duplicate
			// check; a MAC reported twice in the same query would be added twice.
			List<string> knownMacs = a.MacAddresses.ToList();
			foreach (ManagementObject item in managementObjectSearcher.Get())
			{
				string mac = item["MACaddress"].ToString();
				if (!string.IsNullOrWhiteSpace(mac) && !knownMacs.Contains(mac))
				{
					a.MacAddresses.AddLast(mac);
				}
				item.Dispose();
			}
			// With zero or one MAC there is nothing to reorder.
			if (a.MacAddresses.Count() <= 1)
			{
				return;
			}
			string currentMac = string.Empty;
			try
			{
				string arpTable = IPInfo.GetARPResult().ToLowerInvariant();
				foreach (string macAddress in a.MacAddresses)
				{
					currentMac = macAddress;
					string lowerMac = currentMac.ToLowerInvariant();
					// The ARP text is lower-cased and each MAC is tried both as is and with ':'
					// turned into '-', so "00:1A:2B:..." also matches "00-1a-2b-...".
					if (arpTable.Contains(lowerMac.Replace(':', '-')) || arpTable.Contains(lowerMac))
					{
						// Only the first MAC found in the ARP table counts; if it is already at
						// the front, nothing moves.
						if (!(a.MacAddresses.GetFirst() != currentMac))
						{
							break;
						}
						// The loop breaks right after the list changes, so the enumeration is not
						// continued over the modified list.
						a.MacAddresses.Remove(currentMac);
						a.MacAddresses.AddFirst(currentMac);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Utilities.Logging.Logging.DBG(ex, $"Error setting mac address {currentMac} as the first in: {a.MacAddresses} for asset {a.AssetName}");
			}
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.DBG(ex, "Error getting computer mac address");
		}
	}

	/// <summary>
	/// Finds or creates the tblAssets row for a, updates it in a DataTable and writes it through
	/// TableUpdater. Then it sets a.FirstScan, records a local logon and logs the scan. Errors are
	/// logged and the same Asset is returned.
	/// </summary>
	public Asset InitAsset(Asset a, IDbConnection c)
	{
		DataTable dataTable = new DataTable();
		DbDataAdapter dbDataAdapter = database.NewDbDataAdapter();
		bool isNew;
		// For push, fallback and agent push scans, an existing row keeps its asset name when
		// AssetNameLock is set.
		bool isPushOrFallback = a.ScanMethod == ScanMethod.LsFallBack || a.ScanMethod == ScanMethod.LsPush || a.ScanMethod == ScanMethod.LsAgentPush;
		DataRow dataRow;
		try
		{
			dbDataAdapter.SelectCommand = database.NewDbCommand("select * from tblAssets where AssetUnique =@AssetUnique", c);
			database.AddParameterWithValue(dbDataAdapter.SelectCommand, "@AssetUnique", a.AssetUnique);
			dbDataAdapter.Fill(dataTable);
			if (dataTable.Rows.Count > 0)
			{
				dataRow = dataTable.Rows[0];
				dataRow.BeginEdit();
				a.AssetID = dataRow["AssetID"].ToString();
				isNew = false;
				string existingIp = dataRow["Ipaddress"].FixDbNull<string>();
				// An empty incoming IP is filled from the stored row, so the IP step below does
				// not blank it.
				if (string.IsNullOrWhiteSpace(a.IpAddress) && !string.IsNullOrWhiteSpace(existingIp))
				{
					a.IpAddress = existingIp;
				}
			}
			else
			{
				dataTable.NewRow();
				// No row matches AssetUnique, so it looks for a VMware or Citrix VDI VM row that
				// shares this MAC under another AssetUnique, and takes that row over.
				dbDataAdapter.SelectCommand = database.NewDbCommand("SELECT tblAssets.* FROM tblAssets \r\n                        JOIN tblAssetMacAddress ON tblAssets.AssetID = tblAssetMacAddress.AssetID \r\n                        WHERE tblAssetMacAddress.Mac = @mac AND tblAssets.AssetUnique <> @assetUnique AND \r\n                        (tblAssets.AssetType = @vassettype OR tblAssets.AssetType=@cassettype)", c);
				database.AddParameterWithValue(dbDataAdapter.SelectCommand, "@mac", a.Mac);
				database.AddParameterWithValue(dbDataAdapter.SelectCommand, "@assetUnique", a.AssetUnique);
				database.AddParameterWithValue(dbDataAdapter.SelectCommand, "@vassettype", AssetTypes.VMwareVM);
				database.AddParameterWithValue(dbDataAdapter.SelectCommand, "@cassettype", AssetTypes.CitrixVDIVm);
				dbDataAdapter.Fill(dataTable);
				if (dataTable.Rows.Count > 0)
				{
					dataRow = dataTable.Rows[0];
					dataRow.BeginEdit();
					a.AssetID = dataRow["AssetID"].ToString();
					dataRow["assettype"] = -1;
					isNew = false;
					// The row is also updated directly, so the row's AssetUnique is changed before
					// the adapter update.
					database.ExecuteNonQuery(c, "UPDATE tblAssets SET assettype = -1, AssetUnique=@AssetUnique WHERE AssetID=@AssetID", database.NewDBParameter("@AssetID", a.AssetID), database.NewDBParameter("@AssetUnique", a.AssetUnique));
				}
				else
				{
					// The limit check happens only when a brand new row would be added; at the
					// limit, a is returned with no row written, FirstScan not set and no scan
					// logged.
					if (scanConfig.IsOverAssetLimit(c))
					{
						return a;
					}
					dataRow = dataTable.NewRow();
					dataTable.Rows.Add(dataRow);
					dataRow.BeginEdit();
					dataRow["AssetType"] = -1;
					dataRow["Firstseen"] = a.LoggedOn;
					dataRow["ManualMAC"] = false;
					isNew = true;
				}
			}
			dataRow["AssetUnique"] = a.AssetUnique;
			// The name is overwritten unless an existing row is being refreshed by a push,
			// fallback or agent push scan while its name is locked.
			if (isNew || !isPushOrFallback || !Utils.Locked(dataRow["AssetNameLock"]))
			{
				dataRow["AssetName"] = a.AssetName;
			}
			dataRow["Domain"] = a.Domain;
			if (!string.IsNullOrWhiteSpace(a.FQDN))
			{
				dataRow["FQDN"] = a.FQDN;
			}
			dataRow["siteid"] = scanConfig.SiteId;
			dataRow["lasttried"] = a.LoggedOn;
			string storedIp = dataRow["Ipaddress"].FixDbNull<string>();
			if (!string.IsNullOrWhiteSpace(storedIp) && IpTools.IsPrivateIp(storedIp) && !string.IsNullOrWhiteSpace(a.IpAddress) && IpTools.IsPublicIp(a.IpAddress))
			{
				if (dataRow["LocationID"] == null || dataRow["LocationID"] is DBNull)
				{
					dataRow["LocationID"] = -1;
				}
			}
			else
			{
				dataRow["IpAddress"] = a.IpAddress;
				// A null from IPtoIPnumeric is stored as DBNull.
				dataRow["IPnumeric"] = (object)IpTools.IPtoIPnumeric(a.IpAddress) ?? DBNull.Value;
				dataRow["LocationID"] = scanConfig.TsysIPLocations.GetLocationIdForIp(a.IpAddress);
			}
			if (!string.IsNullOrWhiteSpace(a.UserName))
			{
				dataRow["Username"] = a.UserName;
			}
			if (!string.IsNullOrWhiteSpace(a.UserDomain))
			{
				dataRow["Userdomain"] = a.UserDomain;
			}
			// Push and fallback scans of an existing asset leave scanserver and ServiceVersion
			// unchanged; agent push scans still update them.
			if (a.ScanMethod != ScanMethod.LsPush && a.ScanMethod != ScanMethod.LsFallBack || isNew)
			{
				dataRow["scanserver"] = scanConfig.ThisServer;
				dataRow["ServiceVersion"] = scanConfig.ServiceVersion;
			}
			// Only a stored AssetType of 74 is replaced with the scanned a.AssetType; any other
			// stored type is kept.
			if (dataRow["AssetType"].FixDbNullInt() == 74)
			{
				dataRow["AssetType"] = a.AssetType;
			}
			if (a.ScanMethod == ScanMethod.AssetRadarScanMethod)
			{
				// An asset radar scan whose ScannedBy is empty or only AssetRadar stores
				// AssetRadar; otherwise the AssetRadar flag is ORed in. The stored value is not
				// used.
				dataRow["ScannedBy"] = ((a.ScannedBy == ScannedBy.AssetRadar || a.ScannedBy == ScannedBy.Empty) ? ScannedBy.AssetRadar : (a.ScannedBy | ScannedBy.AssetRadar));
				dataRow["LastAssetRadarScan"] = a.LoggedOn;
			}
			else
			{
				// Bit 1 is always set. If a.ScannedBy lacks it, stored 4 becomes 5; if a.ScannedBy
				// is 3, stored 4 becomes 4|3 = 7.
				int storedScannedBy = dataRow["ScannedBy"].FixDbNullInt();
				if (((int)a.ScannedBy & 1) != 1)
				{
					dataRow["ScannedBy"] = (ScannedBy)(storedScannedBy | 1);
				}
				else
				{
					dataRow["ScannedBy"] = ((ScannedBy)storedScannedBy | a.ScannedBy);
				}
				switch (a.ScanMethod)
				{
				case ScanMethod.IpScan:
				case ScanMethod.IpScanScheduled:
				case ScanMethod.IpScanRescan:
					dataRow["LastIPScan"] = a.LoggedOn;
					break;
				case ScanMethod.ActiveDirectory:
					dataRow["LastActiveScan"] = a.LoggedOn;
					break;
				case ScanMethod.LsTrigger:
				case ScanMethod.EventTrigger:
					dataRow["LastTriggered"] = a.LoggedOn;
					break;
				case ScanMethod.Scheduled:
					dataRow["LastScheduled"] = a.LoggedOn;
					break;
				case ScanMethod.Workgroup:
					dataRow["lastWorkgroupScan"] = a.LoggedOn;
					break;
				case ScanMethod.LsPush:
				{
					// A missing logon time (DateTime.MinValue) is replaced by the database clock,
					// so LastLsPush and lastseen are always real times.
					DateTime dateTime = ((!(a.LoggedOn == DateTime.MinValue)) ? a.LoggedOn : dateTimeService.GetDatabaseDateTime());
					dataRow["LastLsPush"] = dateTime;
					dataRow["LsPushVersion"] = a.LsPushVersion;
					dataRow["oscode"] = a.OScode;
					dataRow["SP"] = a.WindowsServicePack;
					dataRow["lastseen"] = dateTime;
					// The description is written only when DescriptionLock is null or false; the
					// same rule holds in the two cases below.
					if (dataRow["DescriptionLock"] is DBNull || !Convert.ToBoolean(dataRow["DescriptionLock"]))
					{
						dataRow["description"] = a.Description;
					}
					dataRow["siteid"] = scanConfig.SiteId;
					// An uptime of zero leaves the stored uptime unchanged.
					if (a.Uptime != 0L)
					{
						dataRow["uptime"] = a.Uptime;
					}
					break;
				}
				case ScanMethod.LsAgentPush:
				{
					DateTime lastSeen = ((!(a.LoggedOn == DateTime.MinValue)) ? a.LoggedOn : dateTimeService.GetDatabaseDateTime());
					dataRow["LastLsAgent"] = lastSeen;
					dataRow["LsAgentVersion"] = a.LsAgentVersion;
					dataRow["oscode"] = a.OScode;
					dataRow["SP"] = a.WindowsServicePack;
					dataRow["lastseen"] = lastSeen;
					if (dataRow["DescriptionLock"] is DBNull || !Convert.ToBoolean(dataRow["DescriptionLock"]))
					{
						dataRow["description"] = a.Description;
					}
					dataRow["siteid"] = scanConfig.SiteId;
					if (a.Uptime != 0L)
					{
						dataRow["uptime"] = a.Uptime;
					}
					break;
				}
				// Unlike push and agent push, fallback writes a.LoggedOn as is, even when it is
				// DateTime.MinValue.
				case ScanMethod.LsFallBack:
					dataRow["LastLsFallBack"] = a.LoggedOn;
					dataRow["LsPushVersion"] = a.LsPushVersion;
					dataRow["oscode"] = a.OScode;
					dataRow["SP"] = a.WindowsServicePack;
					dataRow["lastseen"] = a.LoggedOn;
					if (dataRow["DescriptionLock"] is DBNull || !Convert.ToBoolean(dataRow["DescriptionLock"]))
					{
						dataRow["description"] = a.Description;
					}
					dataRow["siteid"] = scanConfig.SiteId;
					if (a.Uptime != 0L)
					{
						dataRow["uptime"] = a.Uptime;
					}
					break;
				}
			}
			dataRow.EndEdit();
			// TableUpdater inserts the new row or updates the existing one from the DataTable.
			TableUpdater.UpdateTable(dbDataAdapter, "InitAsset", dataTable, c);
			a.FirstScan = isNew;
			if (a.FirstScan)
			{
				// a.AssetID is not set on the new-row path, so it is read back by AssetUnique
				// after the insert.
				GetAssetIDFromAssetUnique(a, c);
			}
			if (a.ScanMethod == ScanMethod.Local)
			{
				UserNameLookup.RecordUserLogon(a, a.UserDomain, a.UserName, c, database);
			}
			scanHistory.LogScan(a, c);
			return a;
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.Info(a, ex, "Error during init asset of computer scanning");
			return a;
		}
		finally
		{
			dbDataAdapter.Dispose();
		}
	}

	/// <summary>
	/// Sets bit 1 in ScannedBy by ORing it in SQL, so bits that are already set are kept.
	/// </summary>
	public void WriteScannedBy(IAsset a, IDbConnection c)
	{
		using DbCommand dbCommand = database.NewDbCommand(string.Format("update tblAssets set ScannedBy = ScannedBy | {0} where AssetID=@AssetID", 1), c);
		database.AddParameterWithValue(dbCommand, "@AssetID", a.AssetIdNumeric);
		try
		{
			database.OpenConn(c);
			dbCommand.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.DBG(ex, "Error writing scanned by");
		}
	}

	public void WriteLastSeen(IAsset a, IDbConnection c)
	{
		using DbCommand dbCommand = database.NewDbCommand("update tblAssets set lastseen=@lastseen where AssetID=@AssetID", c);
		database.AddParameterWithValue(dbCommand, "@lastseen", a.LoggedOn);
		database.AddParameterWithValue(dbCommand, "@AssetID", a.AssetIdNumeric);
		try
		{
			database.OpenConn(c);
			dbCommand.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.DBG(ex, "Error writing last seen");
		}
	}

	public void WriteLastPerformanceScan(IAsset a, IDbConnection c)
	{
		using DbCommand dbCommand = database.NewDbCommand("update tblAssets set LastPerformanceScan=@LastPerformanceScan where AssetID=@AssetID", c);
		database.AddParameterWithValue(dbCommand, "@LastPerformanceScan", a.LoggedOn);
		database.AddParameterWithValue(dbCommand, "@AssetID", a.AssetIdNumeric);
		try
		{
			database.OpenConn(c);
			dbCommand.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.DBG(ex, "Error writing last performance scan");
		}
	}

	/// <summary>
	/// Each insert happens only when the asset exists and has no matching row yet, so repeated
	/// calls add nothing. The group link is skipped only if a link with AssetGroupID 0 already
	/// exists.
	/// </summary>
	public void InsertCompCustomTable(IAsset a, IDbConnection c)
	{
		database.ExecuteNonQuery(c, "INSERT INTO tblAssetCustom (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblAssetCustom)", database.NewDBParameter("@AssetID", a.AssetIdNumeric));
		database.ExecuteNonQuery(c, "INSERT INTO tblassetgrouplink (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblassetgrouplink where AssetGroupID=0)", database.NewDBParameter("@AssetID", a.AssetIdNumeric));
	}

	/// <summary>
	/// Returns true only when a row exists for AssetUnique and its OScode is not null. a.AssetID is
	/// set whenever the row exists, even when false is returned.
	/// </summary>
	public bool IsAssetValidForEventLogOnly(IAsset a, IDbConnection c)
	{
		using DataTable dataTable = database.ExecuteDataset(c, "select AssetID, OScode from tblAssets where AssetUnique = @AssetUnique", database.NewDBParameter("@AssetUnique", a.AssetUnique));
		if (dataTable.Rows.Count <= 0)
		{
			return false;
		}
		a.AssetID = dataTable.Rows[0]["assetid"].ToString();
		if (dataTable.Rows[0]["oscode"] == DBNull.Value)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Requires an existing row; otherwise it logs an lstrigger error to the database and returns
	/// false. The stored FQDN is copied only when a.FQDN is the empty string, not when it is null.
	/// </summary>
	public bool GetComputernameForLsTrigger(IAsset a, IDbConnection c)
	{
		using DataTable dataTable = database.ExecuteDataset(c, "select AssetID,fqdn from tblAssets where AssetUnique = @AssetUnique", database.NewDBParameter("@AssetUnique", a.AssetUnique));
		if (dataTable.Rows.Count == 0)
		{
			DbLogging.LogToDB(ScanningErrorType.lstrigger, a.AssetUnique + ": Lstrigger only works for computers that are already in the database", scanConfig.ThisServer);
			return false;
		}
		a.AssetID = dataTable.Rows[0]["AssetID"].ToString();
		if (a.FQDN == string.Empty)
		{
			a.FQDN = dataTable.Rows[0]["fqdn"].ToString();
		}
		return true;
	}

	public void WriteLastTried(IAsset a, IDbConnection c)
	{
		try
		{
			database.ExecuteNonQuery(c, "update tblAssets set lasttried=@lasttried where AssetID = @AssetID", database.NewDBParameter("@AssetID", a.AssetIdNumeric), database.NewDBParameter("@lasttried", a.LoggedOn));
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.DBG(ex, "Error writing last tried");
		}
	}

	public void WriteLastTriedForLsTrigger(IAsset a, IDbConnection c)
	{
		try
		{
			database.OpenConn(c);
			database.ExecuteNonQuery(c, "update tblAssets set lasttried=@lasttried,Lasttriggered=@lasttriggered where AssetID = @AssetID", database.NewDBParameter("@AssetID", a.AssetIdNumeric), database.NewDBParameter("@lasttried", a.LoggedOn), database.NewDBParameter("@lasttriggered", a.LoggedOn));
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.DBG(ex, "Error writing last tried for ls trigger");
		}
	}

	/// <summary>
	/// Records the per-section scan time in TsysLastscan and in a.SectionLastScannedTimes. The
	/// section name is lower-cased to find its CFG code.
	/// </summary>
	public void UpdateLastScan(IAsset a, string section, DateTime startTime, IDbConnection c)
	{
		try
		{
			int iD = a.TblWaitTime[section.ToLowerInvariant()].ID;
			string cmdText;
			// An entry already in the in-memory map is taken to mean a TsysLastscan row exists, so
			// the code updates; otherwise it inserts.
			if (a.SectionLastScannedTimes.ContainsKey(iD))
			{
				cmdText = "update TsysLastscan set lasttime=@lasttime,scantime=@scantime where AssetID =@AssetID and CFGcode=@cfgcode";
			}
			else
			{
				cmdText = "INSERT INTO TsysLastscan (AssetID, CFGcode, lasttime, Scantime) VALUES (@AssetID, @cfgcode, @lasttime, @scantime)";
			}
			// Scan time is the database clock minus startTime, in seconds; for a start at 10:00:00
			// and a database time of 10:00:42 it is 42. The map is updated before the statement
			// runs.
			a.SectionLastScannedTimes[iD] = new LastScannedField(dateTimeService.GetDatabaseDateTime(), dateTimeService.GetDatabaseDateTime().Subtract(startTime).TotalSeconds);
			try
			{
				database.OpenConn(c);
				using (DbCommand dbCommand = database.NewDbCommand(cmdText, c))
				{
					// lasttime comes from a new call to the database clock, so it can differ
					// slightly from the time held in the map.
					database.AddParameterWithValue(dbCommand, "@lasttime", dateTimeService.GetDatabaseDateTime());
					database.AddParameterWithValue(dbCommand, "@AssetID", a.AssetIdNumeric);
					database.AddParameterWithValue(dbCommand, "@cfgcode", iD);
					database.AddParameterWithValue(dbCommand, "@scantime", a.SectionLastScannedTimes[iD].ScanTime);
					dbCommand.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Utilities.Logging.Logging.DBG(ex, "Error updating or inserting last scan - updatelastscan");
			}
		}
		catch (Exception ex)
		{
			Utilities.Logging.Logging.Info(a, ex, "Error updating last scan");
		}
	}
}
