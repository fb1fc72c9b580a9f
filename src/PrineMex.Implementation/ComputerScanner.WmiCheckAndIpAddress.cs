/*
 * Decides whether an asset can be reached over WMI, and resolves its addresses and identity along
 * the way. CheckWMI builds an ordered list of targets from the IP address, FQDN, asset name and
 * old IP, and tries every WMI credential against every target through ConnectWmi and a
 * caller-supplied access check. It then records either the working credential or a classified
 * error row. CheckWMIInitialAccessOK fits that access-check signature: it stores registry and
 * cimv2 scopes on the asset and reconciles the asset's name, domain, domain membership and bitness
 * with Win32_ComputerSystem. State moves through the Asset object, so OmsWMI must be connected
 * before VerifyComputerNameViaWmi or FindWmiDomainName query it. The remaining methods resolve
 * addresses through DNS and write or delete error and last-scan rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.DirectoryServices;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using PrineMex.BL;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;

internal sealed partial class ComputerScanner : IComputerScanning
{
	/// <summary>
	/// Returns true only when some credential and target pair connects, passes RPC and satisfies
	/// checkAccess. Every other path returns false, including exceptions, which are caught by the
	/// outer handler. The kind of failure decides which asset error is written.
	/// </summary>
	public bool CheckWMI(string scanServer, Asset asset, IDbConnection connection, Func<Asset, bool> checkAccess)
	{
		Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Starting WMI connection");
		try
		{
			// An unresolvable IP is reported only when all three addresses are blank; any one of
			// them is enough to go on and build targets.
			if (string.IsNullOrWhiteSpace(asset.IpAddress) && string.IsNullOrWhiteSpace(asset.IpAddressV6) && string.IsNullOrWhiteSpace(asset.OldIpAddress))
			{
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "IP Unresolvable");
				DbLogging.LogAssetError(AssetErrorType._3_IP_Unresolvable, asset.AssetIdNumeric, asset.AssetName, connection);
				return false;
			}
			List<string> targets = new List<string>();
			// In IP mode the IP is always tried first. At most one name is added after it, and
			// only if it resolves back to that IP, with the FQDN preferred over the short name.
			if (asset.ScanOnIP)
			{
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Scanning on IP");
				targets.Add(asset.IpAddress);
				if (NameResolvesToCorrectIP(asset.FQDN, asset.IpAddress))
				{
					targets.Add(asset.FQDN);
				}
				else if (NameResolvesToCorrectIP(asset.AssetName, asset.IpAddress))
				{
					targets.Add(asset.AssetName);
				}
			}
			else if (asset.FQDN != string.Empty)
			{
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Regular scan");
				targets.Add(asset.FQDN);
				if (!CompareIpAddressFromFQDNAndName(asset.FQDN, asset.AssetName))
				{
					targets.Add(asset.AssetName);
				}
				// The old IP is a last-resort target, used only when no current IPv4 address is
				// known.
				if (string.IsNullOrWhiteSpace(asset.IpAddress) && !string.IsNullOrWhiteSpace(asset.OldIpAddress))
				{
					targets.Add(asset.OldIpAddress);
				}
			}
			else
			{
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Regular scan, no FQDN");
				targets.Add(asset.AssetName);
				if (string.IsNullOrWhiteSpace(asset.IpAddress) && !string.IsNullOrWhiteSpace(asset.OldIpAddress))
				{
					targets.Add(asset.OldIpAddress);
				}
			}
			Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Targets: " + string.Join(", ", targets));
			// Only credentials of the WMI family are tried, in the order Get returns them.
			List<ICredential> credentials = asset.Credentials.Get(CredentialFamily._1_Wmi);
			if (credentials.Count == 0)
			{
				DbLogging.LogAssetError(AssetErrorType._21_WMIError, asset.AssetIdNumeric, "No valid credentials found. Check encryption file", connection);
				return false;
			}
			Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Credentials: " + string.Join(", ", credentials));
			database.OpenConn(connection);
			bool passedRpc = false;
			// Credentials form the outer loop and targets the inner loop, so each credential is
			// tried on every target before the next one. Two credentials and three targets give up
			// to six attempts.
			foreach (ICredential credential in credentials)
			{
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Trying credential: " + credential);
				// The credential is copied onto the asset's connection options and login fields,
				// because ConnectWmi and checkAccess read it from the asset rather than taking it as an
				// argument.
				asset.Options.Username = credential.Username;
				asset.Options.SecurePassword = credential.Password;
				asset.Login = credential.Username;
				asset.Password = credential.Password;
				foreach (string target in targets)
				{
					Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Trying target: " + target);
					bool refused;
					bool connected = ConnectWmi(asset, target, scanServer, out refused, out var rpcError, connection, credential.Password);
					Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Test done");
					// passedRpc records that at least one attempt got past RPC. It decides later
					// whether failure is reported as bad credentials or as an RPC failure.
					passedRpc |= !rpcError;
					// A refused attempt ends the whole check at once. No further credential or
					// target is tried, and no database error is written here.
					if (refused)
					{
						Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "General error");
						return false;
					}
					if (!connected)
					{
						Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Wrong credentials");
						continue;
					}
					if (rpcError)
					{
						Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "RPC error");
						continue;
					}
					// Exceptions thrown by checkAccess are caught per attempt: they are written as
					// an unknown asset error tagged WMIERROR and treated as a failed attempt, so
					// the loop moves on.
					try
					{
						connected = checkAccess(asset);
						Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, (connected ? string.Empty : "not ") + "working");
					}
					catch (Exception ex)
					{
						string error = ex.Message + " " + asset.AssetName + " (" + asset.ScanDestination + ") \\root\\cimv2";
						Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Not working: " + error);
						DbLogging.LogAssetError(AssetErrorType._0_Unknown, asset.AssetIdNumeric, Logging.UnQuote(error), connection, "WMIERROR");
						connected = false;
					}
					if (!connected)
					{
						continue;
					}
					Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Found working host");
					// The working credential's ID is stored against AssetUnique as it stands after
					// checkAccess has run, then the method reports success.
					scanConfig.CredentialManager.SetCorrectCredentialForAssetUnique(asset.AssetUnique, CredentialFamily._1_Wmi, credential.ID);
					return true;
				}
			}
			// A sole credential whose ID is -1 gets its own message instead of the generic
			// credential failure.
			if (credentials.Count == 1 && credentials[0].ID == -1)
			{
				DbLogging.LogAssetError(AssetErrorType._21_WMIError, asset.AssetIdNumeric, "No valid credentials found, service credential invalid. Check encryption file", connection);
				return false;
			}
			if (targets.Count <= 0 || credentials.Count <= 0)
			{
				return false;
			}
			// If some attempt got past RPC, the failure is reported as a WMI connection failure
			// listing all credentials tried. The connection is reopened inside its own try, so a
			// logging failure still ends in false.
			if (passedRpc)
			{
				try
				{
					database.OpenConn(connection);
					DbLogging.LogAssetError(AssetErrorType._1_FailedToConnectWithWMI, asset.AssetIdNumeric, string.Join(", ", from cred in credentials
						select cred.ToString()), connection);
				}
				catch (Exception ex)
				{
					Logging.DBG(ex, "Error opening sql connection during check WMI");
				}
				return false;
			}
			// From here no attempt got past RPC. The failure is logged against the target list,
			// then the RPC port of each target is probed, stopping at the first open one.
			DbLogging.LogAssetError(AssetErrorType._2_RPC_Connection_Failed, asset.AssetIdNumeric, string.Join(", ", targets), connection);
			bool ipOpen = false;
			foreach (string target in targets)
			{
				ipOpen |= DeviceHelpers.IsRpcOpen(target, 10, out var _);
				if (ipOpen)
				{
					break;
				}
			}
			if (!ipOpen)
			{
				// The missing-port error is added only when none of the targets answered the
				// probe.
				DbLogging.LogAssetError(AssetErrorType._4_NoPort135, asset.AssetIdNumeric, string.Join(", ", targets), connection);
			}
			// The target list is left on the asset together with the RPC-unavailable flag, and the
			// check still returns false.
			asset.IsRPCUnavailable = true;
			asset.FallBackTargets = targets;
			return false;
		}
		catch (Exception ex)
		{
			Logging.Info(ex, "Error checking WMI");
			return false;
		}
	}

	/// <summary>
	/// Queries Win32_ComputerSystem with a timeout argument of 15 and checks only the first row. A
	/// name that differs from AssetName, ignoring case, throws. Otherwise the method rebuilds
	/// AssetUnique as domain\name\site, taking the WMI domain only when the asset has none. It
	/// returns false only when the query yields no rows.
	/// </summary>
	private bool VerifyComputerNameViaWmi(Asset asset)
	{
		using ManagementObjectCollection forwardOnlyObjectCollection = WmiUtils.GetForwardOnlyObjectCollection("Select name,domain,domainrole from Win32_ComputerSystem", asset.OmsWMI, addRoot: false, 15);
		foreach (ManagementObject item in forwardOnlyObjectCollection)
		{
			if (asset.AssetName.ToLower() != item["name"].ToString().Trim().ToLowerInvariant())
			{
				throw new Exception(string.Format("CheckWMIAccessEventLogOnly - DNS redirected to {0} but expected computer {1} (EventlogOnly)", item["name"], asset.AssetName));
			}
			string domain = ((asset.Domain == string.Empty) ? item["domain"].ToString().Trim() : asset.Domain);
			asset.AssetUnique = domain + "\\" + asset.AssetName + "\\" + scanConfig.SiteId;
			// Role values 0 and 2 mark the asset as outside a domain; other values leave
			// PartOfDomain unchanged.
			if (item["domainrole"].ToString() == "0" || item["domainrole"].ToString() == "2")
			{
				asset.PartOfDomain = false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Has two phases. Failures in the registry phase are logged and swallowed. The cimv2 phase is
	/// outside any handler, so connection or query exceptions reach the caller, such as the catch
	/// around checkAccess in CheckWMI.
	/// </summary>
	public bool CheckWMIInitialAccessOK(Asset asset)
	{
		try
		{
			Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Checking access");
			// Connects root\default and binds StdRegProv with a two-minute timeout; both are kept
			// on the asset for later registry reads.
			asset.OmsRegistry = new ManagementScope("\\\\" + asset.ScanDestination + "\\root\\default", asset.Options);
			asset.OmsRegistry.Connect();
			asset.Objregistry = new ManagementClass(asset.OmsRegistry, new ManagementPath("StdRegProv"), null)
			{
				Options = 
				{
					Timeout = new TimeSpan(0, 2, 0)
				}
			};
			// Each registry method's parameter template is fetched in its own try, so one
			// unavailable method leaves the others set and the check continues.
			try
			{
				asset.MboParamsString = asset.Objregistry.GetMethodParameters("GetStringValue");
			}
			catch
			{
				Logging.DBG(asset.AssetUnique + " GetMethodParameters(GetStringValue)");
			}
			try
			{
				asset.MboParamsDword = asset.Objregistry.GetMethodParameters("GetDWORDValue");
			}
			catch
			{
				Logging.DBG(asset.AssetUnique + " GetMethodParameters(GetDWORDValue)");
			}
			try
			{
				asset.MboParamsQword = asset.Objregistry.GetMethodParameters("GetQWORDValue");
			}
			catch
			{
				Logging.DBG(asset.AssetUnique + " GetMethodParameters(GetQWORDValue)");
			}
			try
			{
				asset.MboParamsEnumValues = asset.Objregistry.GetMethodParameters("EnumValues");
			}
			catch
			{
				Logging.DBG(asset.AssetUnique + " GetMethodParameters(EnumValues)");
			}
			try
			{
				asset.MboParamsEnumKey = asset.Objregistry.GetMethodParameters("EnumKey");
			}
			catch
			{
				Logging.DBG(asset.AssetUnique + " GetMethodParameters(EnumKey)");
			}
			try
			{
				asset.MboParamsMulti = asset.Objregistry.GetMethodParameters("GetMultiStringValue");
			}
			catch
			{
				Logging.DBG(asset.AssetUnique + " GetMethodParameters(GetMultiStringValue)");
			}
			try
			{
				asset.MboParamsBIN = asset.Objregistry.GetMethodParameters("GetBinaryValue");
			}
			catch
			{
				Logging.DBG(asset.AssetUnique + " GetMethodParameters(GetBinaryValue)");
			}
			try
			{
				asset.MboParamsExpanded = asset.Objregistry.GetMethodParameters("GetExpandedStringValue");
			}
			catch
			{
				Logging.DBG(asset.AssetUnique + " GetMethodParameters(GetExpandedStringValue)");
			}
		}
		catch (Exception cause)
		{
			Logging.Info(asset, cause, "Error during check wmi initial access ok");
		}
		Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Connecting check wmi initial access ok");
		// Opens the cimv2 scope that the Win32_ComputerSystem queries below and in the helpers run
		// against.
		asset.OmsWMI = new ManagementScope("\\\\" + asset.ScanDestination + "\\root\\cimv2", asset.Options);
		asset.OmsWMI.Connect();
		Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Connected check wmi initial access ok");
		using (ManagementObjectCollection managementObjectCollection = WmiUtils.GetForwardOnlyObjectCollection("Select name, domain, domainrole, systemtype, workgroup from Win32_ComputerSystem", asset.OmsWMI, addRoot: false, 15))
		{
			foreach (ManagementBaseObject item in managementObjectCollection)
			{
				string wmiName = MyStrings.Trim(item["name"]);
				string wmiDomain = MyStrings.Trim(item["domain"]);
				string workgroup = MyStrings.Trim(item["workgroup"]);
				string domainRole = MyStrings.Trim(item["domainrole"]);
				// The asset counts as domain-joined only when its role is neither 0 nor 2 and WMI
				// reports no workgroup.
				bool isDomainJoined = domainRole != "0" && domainRole != "2" && string.IsNullOrEmpty(workgroup);
				string systemType = MyStrings.Trim(item["systemtype"]);
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Asset details after WMI check: WMIName: " + wmiName + ", WMIDomain: " + wmiDomain + ", domainRole: " + domainRole + ", systemType: " + systemType + ", workgroup: " + workgroup);
				// Identity is applied before the name comparison, so an empty asset name, or one
				// equal to the FQDN, is first replaced by the WMI name. The comparison then
				// passes.
				ApplyWmiIdentity(asset, wmiName, wmiDomain, isDomainJoined);
				// Only the first 15 characters are compared, ignoring case. For example, AssetName
				// "SERVERNAMELONG01X" and WMI name "servernamelong0" match.
				if (!string.Equals(MyStrings.Left(asset.AssetName, 15), MyStrings.Left(wmiName, 15), StringComparison.InvariantCultureIgnoreCase))
				{
					throw new Exception(string.Format("CheckWMIInitAccessOK - DNS redirected to {0} but expected computer {1}", item["name"], asset.AssetName));
				}
				if (!isDomainJoined)
				{
					asset.PartOfDomain = false;
				}
				// The asset is marked 64-bit when the system type begins with "x64", such as
				// "x64-based PC"; otherwise Is64Bit is left as it was.
				if (string.Equals(MyStrings.Left(systemType, 3), "x64", StringComparison.InvariantCultureIgnoreCase))
				{
					asset.Is64Bit = true;
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The non-short-circuit | runs both helpers even when the name helper already returned true,
	/// so the domain is always considered. Hostname and AssetUnique are rebuilt only when either
	/// helper changed something.
	/// </summary>
	private static void ApplyWmiIdentity(Ralvorix.Scanning.IAsset asset, string wmiName, string wmiDomain, bool isDomainJoined)
	{
		if (ApplyWmiAssetName(asset, wmiName) | ApplyWmiDomain(asset, wmiDomain, isDomainJoined))
		{
			asset.Hostname = asset.Domain + "\\" + asset.AssetName;
			asset.AssetUnique = asset.Domain + "\\" + asset.AssetName + "\\" + ServiceStarter.ScanConfig.SiteId;
		}
	}

	/// <summary>
	/// The WMI name replaces the asset name in three cases. The asset name may be empty. It may
	/// equal the FQDN, ignoring case. Or it may be DNS-derived and differ from the WMI name. An
	/// empty WMI name never replaces anything.
	/// </summary>
	private static bool ApplyWmiAssetName(Ralvorix.Scanning.IAsset asset, string wmiName)
	{
		bool result = false;
		if (string.IsNullOrEmpty(asset.AssetName) && !string.IsNullOrEmpty(wmiName))
		{
			Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "AssetName was empty, using name retrieved from wmi");
			asset.AssetName = wmiName;
			result = true;
		}
		else if (!string.IsNullOrEmpty(asset.AssetName) && !string.IsNullOrEmpty(asset.FQDN) && string.Equals(asset.AssetName, asset.FQDN, StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(wmiName))
		{
			Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "AssetName was same as FQDN, using name retrieved from wmi");
			asset.AssetName = wmiName;
			result = true;
		}
		else if (asset.IsAssetNameDerivedFromDns && !string.IsNullOrEmpty(asset.AssetName) && !string.IsNullOrEmpty(wmiName) && !string.Equals(asset.AssetName, wmiName, StringComparison.InvariantCultureIgnoreCase))
		{
			Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "AssetName was derived from DNS, using name retrieved from wmi");
			asset.AssetName = wmiName;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Only fills an empty asset domain and never overwrites one. For domain-joined assets the WMI
	/// value is first passed through FindWmiDomainName.
	/// </summary>
	private static bool ApplyWmiDomain(Ralvorix.Scanning.IAsset asset, string wmiDomain, bool isDomainJoined)
	{
		bool result = false;
		if (isDomainJoined && string.IsNullOrEmpty(asset.Domain))
		{
			wmiDomain = FindWmiDomainName(asset, wmiDomain);
		}
		if (string.IsNullOrEmpty(asset.Domain) && !string.IsNullOrEmpty(wmiDomain))
		{
			Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Domain was empty, using domain retrieved from wmi");
			asset.Domain = wmiDomain;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Returns the domainname of the first Win32_NTDomain row whose DNS forest name equals the
	/// given domain, ignoring case; otherwise the input unchanged. Query errors are logged and also
	/// yield the input. This query uses a 60-second timeout argument instead of 15.
	/// </summary>
	private static string FindWmiDomainName(Ralvorix.Scanning.IAsset asset, string wmiDomain)
	{
		string result = wmiDomain;
		Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Domain joined asset: Getting WMI data...");
		try
		{
			using ManagementObjectCollection managementObjectCollection = WmiUtils.GetForwardOnlyObjectCollection("Select domainname, dnsforestname, domaincontrollername from Win32_NTDomain where domainname is not null", asset.OmsWMI, addRoot: false, 60);
			foreach (ManagementBaseObject item in managementObjectCollection)
			{
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Domain joined asset: Getting WMI data record...");
				string domainName = MyStrings.Trim(item["domainname"]);
				string dnsForestName = MyStrings.Trim(item["dnsforestname"]);
				string domainControllerName = MyStrings.Trim(item["domaincontrollername"]);
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Domain joined asset: WMIDomain: " + domainName);
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Domain joined asset: DNSForestName: " + dnsForestName);
				Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, "Domain joined asset: DomainControllerName: " + domainControllerName);
				if (!string.IsNullOrEmpty(domainName) && string.Compare(wmiDomain, dnsForestName, StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					result = domainName;
					break;
				}
			}
		}
		catch (Exception cause)
		{
			Logging.LogSection(LogSection._43_ComputerScanningCheckWMISection, LogLevel._7_TraceAll, asset, cause, "Error during check wmi initial access ok - domain joined asset");
		}
		return result;
	}

	/// <summary>
	/// Removes every tblErrors row for the asset's numeric ID. Database exceptions are not caught
	/// here.
	/// </summary>
	public void DeleteOldScanErrors(Ralvorix.Scanning.IAsset asset, IDbConnection connection)
	{
		database.ExecuteNonQuery(connection, "DELETE FROM tblErrors WHERE AssetID = @AssetId", database.NewDBParameter("@AssetId", asset.AssetIdNumeric));
	}

	/// <summary>
	/// Removes the asset's TsysLastscan rows by numeric ID; exceptions propagate to the caller.
	/// </summary>
	public void DeleteLastScanned(Ralvorix.Scanning.IAsset asset, IDbConnection connection)
	{
		database.ExecuteNonQuery(connection, "DELETE FROM TsysLastscan WHERE AssetID = @AssetId", database.NewDBParameter("@AssetId", asset.AssetIdNumeric));
	}

	/// <summary>
	/// Resolves both names and keeps the first IPv4 and the first IPv6 address of each. It returns
	/// true when the IPv4 addresses match and are non-empty, or, failing that, when the IPv6
	/// addresses match and are non-empty. A DNS exception for either name returns false.
	/// </summary>
	public bool CompareIpAddressFromFQDNAndName(string fqdn, string name)
	{
		string fqdnIpv4 = string.Empty;
		string nameIpv4 = string.Empty;
		string fqdnIpv6 = string.Empty;
		string nameIpv6 = string.Empty;
		IPAddress[] hostAddresses;
		try
		{
			hostAddresses = Dns.GetHostAddresses(fqdn);
			if (hostAddresses.Length != 0)
			{
				foreach (IPAddress address in hostAddresses)
				{
					if (!address.IsIPv6LinkLocal && address.AddressFamily != AddressFamily.InterNetworkV6)
					{
						fqdnIpv4 = address.ToString();
						break;
					}
				}
				foreach (IPAddress address in hostAddresses)
				{
					if (address.AddressFamily == AddressFamily.InterNetworkV6)
					{
						fqdnIpv6 = address.ToString();
						break;
					}
				}
			}
		}
		catch
		{
			return false;
		}
		try
		{
			hostAddresses = Dns.GetHostAddresses(name);
			if (hostAddresses.Length != 0)
			{
				foreach (IPAddress address in hostAddresses)
				{
					if (!address.IsIPv6LinkLocal && address.AddressFamily != AddressFamily.InterNetworkV6)
					{
						nameIpv4 = address.ToString();
						break;
					}
				}
				foreach (IPAddress address in hostAddresses)
				{
					if (address.AddressFamily == AddressFamily.InterNetworkV6)
					{
						nameIpv6 = address.ToString();
						break;
					}
				}
			}
		}
		catch
		{
			return false;
		}
		// Two names with no IPv4 address both leave empty strings, and the empty check keeps that
		// from counting as a match.
		if (nameIpv4.Equals(fqdnIpv4) && nameIpv4 != string.Empty)
		{
			return true;
		}
		return nameIpv6.Equals(fqdnIpv6) && nameIpv6 != string.Empty;
	}

	/// <summary>
	/// Fills IpAddress and IpAddressV6 from the FQDN first. The asset name is resolved only when
	/// both are still empty afterwards, and DNS failures clear both fields. If the FQDN is empty
	/// and the asset already has an address, nothing is resolved.
	/// </summary>
	public void GetIpAddress(Asset asset)
	{
		if (asset.FQDN != string.Empty)
		{
			try
			{
				IPAddress[] hostAddresses = Dns.GetHostAddresses(asset.FQDN);
				if (hostAddresses.Length != 0)
				{
					foreach (IPAddress address in hostAddresses)
					{
						if (!address.IsIPv6LinkLocal && address.AddressFamily != AddressFamily.InterNetworkV6)
						{
							asset.IpAddress = address.ToString();
							break;
						}
					}
					foreach (IPAddress address in hostAddresses)
					{
						if (address.AddressFamily == AddressFamily.InterNetworkV6)
						{
							asset.IpAddressV6 = address.ToString();
							break;
						}
					}
				}
				else
				{
					asset.IpAddress = string.Empty;
					asset.IpAddressV6 = string.Empty;
				}
			}
			catch
			{
				asset.IpAddress = string.Empty;
				asset.IpAddressV6 = string.Empty;
			}
		}
		// Returns as soon as either address is known, so an FQDN that yields only IPv6 skips the
		// lookup by asset name.
		if (!(asset.IpAddress == string.Empty) || !(asset.IpAddressV6 == string.Empty))
		{
			return;
		}
		try
		{
			IPAddress[] nameAddresses = Dns.GetHostAddresses(asset.AssetName);
			if (nameAddresses.Length != 0)
			{
				foreach (IPAddress address in nameAddresses)
				{
					if (!address.IsIPv6LinkLocal && address.AddressFamily != AddressFamily.InterNetworkV6)
					{
						asset.IpAddress = address.ToString();
						break;
					}
				}
				foreach (IPAddress address in nameAddresses)
				{
					if (address.AddressFamily == AddressFamily.InterNetworkV6)
					{
						asset.IpAddressV6 = address.ToString();
						break;
					}
				}
			}
			else
			{
				asset.IpAddress = string.Empty;
				asset.IpAddressV6 = string.Empty;
			}
		}
		catch
		{
			asset.IpAddress = string.Empty;
			asset.IpAddressV6 = string.Empty;
		}
	}

	/// <summary>
	/// Returns the first IPv4 address from the FQDN, or else from the asset name, without changing
	/// the asset. If neither resolves to IPv4, or DNS throws, it returns an empty string.
	/// </summary>
	public string RefreshIpAddress(Asset asset)
	{
		string result = string.Empty;
		if (asset.FQDN != string.Empty)
		{
			try
			{
				IPAddress[] hostAddresses = Dns.GetHostAddresses(asset.FQDN);
				if (hostAddresses.Length != 0)
				{
					foreach (IPAddress address in hostAddresses)
					{
						if (!address.IsIPv6LinkLocal && address.AddressFamily != AddressFamily.InterNetworkV6)
						{
							return address.ToString();
						}
					}
				}
				else
				{
					result = string.Empty;
				}
			}
			catch
			{
				result = string.Empty;
			}
		}
		if (result == string.Empty)
		{
			IPAddress[] nameAddresses;
			try
			{
				nameAddresses = Dns.GetHostAddresses(asset.AssetName);
				if (nameAddresses.Length != 0)
				{
					foreach (IPAddress address in nameAddresses)
					{
						if (!address.IsIPv6LinkLocal && address.AddressFamily != AddressFamily.InterNetworkV6)
						{
							return address.ToString();
						}
					}
				}
				else
				{
					return result;
				}
			}
			catch
			{
				return result;
			}
		}
		return result;
	}

	/// <summary>
	/// Inserts a fixed error text for the asset. The text is embedded in the SQL after UnQuote
	/// while the asset ID is passed as a parameter. Failures are logged and not rethrown.
	/// </summary>
	public void WritePremiumOnly(Ralvorix.Scanning.IAsset asset, IDbConnection connection)
	{
		database.OpenConn(connection);
		try
		{
			using DbCommand dbCommand = database.NewDbCommand("INSERT INTO tblerrors (AssetID, CFGname, Errortext) SELECT @AssetId, '', '" + Logging.UnQuote("Scanning multiple domains requires the premium version") + "'", connection);
			dbCommand.CommandType = CommandType.Text;
			dbCommand.Parameters.Add(database.NewDBParameter("@AssetId", asset.AssetID));
			dbCommand.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Logging.DBG(ex, "Error writing premium only");
		}
	}
}
