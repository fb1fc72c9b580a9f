/*
 * Finds computers in Active Directory that logged on since each domain's last scan and queues them
 * for scanning. ActiveScan walks every enabled domain in the cached domain table, queries each of
 * its domain controllers over LDAP once per configured OU, and merges the hits into _ascanresults,
 * which persists between runs and is keyed by lowercase host name. It then checks each entry
 * against the minimum or maximum rescan time and calls AddToScanQueue. The static lock makes a
 * scan and Interrupt's database reset run one at a time. The static _stop flag, set by Interrupt
 * and cleared by Continue, is checked at each loop level so a running scan ends early.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.DatabaseCache;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using PrineMex.Nbtstat;

internal sealed class ActiveScanner : IActiveScanning
{
	/// <summary>
	/// Static, so every instance shares it. ActiveScan holds it for its whole run, so Interrupt's
	/// database reset waits until a running scan has returned.
	/// </summary>
	private static readonly object Lockisrunning = new object();
	/// <summary>
	/// Static and read without the lock. Interrupt sets it before taking the lock, so the scan
	/// loops see it and release the lock sooner.
	/// </summary>
	private static bool _stop = false;
	private readonly IScanConfig _scanConfig;
	private readonly IDB _db;
	private readonly IActiveDirectory _activeDirectory;
	private readonly IFirstRunHelper _firstRunHelper;
	private readonly IDateTimeService _dateTimeService;

	/// <summary>
	/// Holds earlier scan results
	/// </summary>
	private readonly Dictionary<string, ActiveScanInfo> _ascanresults = new Dictionary<string, ActiveScanInfo>(StringComparer.InvariantCultureIgnoreCase);

	/// <summary>
	/// Holds attributes we're interested in
	/// </summary>
	private static readonly string[] ADComputerInterestingAttributes =
	{
		"lastLogon",
		"cn",
		"DNShostname",
		"operatingSystem"
	};

	/// <summary>
	/// Used for first iteration of AS.
	/// </summary>
	private bool _firstIteration = true;

	/// <summary>
	/// Passed by ref to the LDAP connection. When it has been set, the per-DC catch reports it in
	/// place of the exception it caught.
	/// </summary>
	private Exception? _savedException = null;

	public ActiveScanner(
		IScanConfig scanConfig,
		IDB database,
		IActiveDirectory activeDirectory,
		IDateTimeService dateTimeService,
		IFirstRunHelper firstRunHelper)
	{
		_scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
		_db = database ?? throw new ArgumentNullException("db");
		_firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
		_activeDirectory = activeDirectory ?? throw new ArgumentNullException("activeDirectory");
		_dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
	}

	public void Interrupt() 
       {
		_stop = true; 
		
		// Blocks until any running ActiveScan leaves the lock. It then clears ScanNow for this
		// server's domains, so a forced scan is not repeated, and stamps tsysupdate.AsDomains.
		lock (Lockisrunning)
		{	
			//quit as fast as we can, no one should be waiting
			using (IDbConnection conncmd = _db.NewDbConnection())
			{
				// The server name is compared in lowercase on both sides, so the stored casing
				// does not matter.
				_db.ExecuteNonQuery(conncmd, "UPDATE tsysASDomains SET ScanNow=0 WHERE LOWER(servername)=@servername", _db.NewDBParameter("@servername", _scanConfig.ThisServer.ToLowerInvariant()));
				_db.ExecuteNonQuery(conncmd, "UPDATE tsysupdate SET AsDomains=" + _scanConfig.SqlRepository.GetCurrentDateSql);
			}
		}
	}

	/// <summary>
	/// Until this is called, every ActiveScan call that has a license returns at the _stop check
	/// inside the lock.
	/// </summary>
	public void Continue() { _stop = false; }

	/// <summary>
	/// The actual scan loop is run here.
	/// </summary>
	public async void ActiveScan()
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

		ThreadExceptionHandler _ = new();
		// Nothing is scanned until the first-run helper's task completes. Because the method is
		// async void, callers cannot await it.
		await _firstRunHelper.WaitForFirstRun();

		try
		{
			//do not do active scanning if we don't have a full license
			if (!_scanConfig.LicenseCache.HasLicense)
			{
				Logging.LogOnce(LogSection.ActiveScanning, LogLevel.Debug, "Active scanning: no license, no domain is scanned");
				return;
			}

			lock (Lockisrunning)
			{
				if (_stop)
				{
					Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Aborting Active scanning: scanning queue cleared (1).");
					return;
				}

				var thisServer = _scanConfig.TsysAsServersCache.ThisServer;
				// The rescan times and the interval are in seconds, as their later use with
				// AddSeconds shows.
				int maxRescanTime = thisServer.ActiveScanningMaxRescanTime;
				int minRescanTime = thisServer.ActiveScanningMinRescanTime;
				int scanInterval = thisServer.ActiveScanningInterval;
				bool SADDCOMP = thisServer.SADDCOMP;

				try
				{
					bool anyScan = false;
					foreach (TsysAsDomainsCachedRow rdr in _scanConfig.TsysAsDomains.GetData().Where(a => a.Enabled))
					{
						// Taken once per domain. The same value is later saved as LastScanned, so
						// logons after this moment fall inside the next run's search window.
						DateTime now = _dateTimeService.GetDatabaseDateTime();

						DateTime dtmlastscanned;
						// The search window reaches back at most 14 days. A domain that was never
						// scanned or is forced with ScanNow uses the full 14 days.
						if ((rdr.LastScanned == null || rdr.LastScanned.Value < now.AddDays(-14)) || rdr.ScanNow)
						{
							dtmlastscanned = now.AddDays(-14);
						}
						else
						{
							dtmlastscanned = rdr.LastScanned!.Value;
						}

						// Example: interval 3600, last scanned 10:00, now 10:30. 11:00 is later
						// than 10:30, so the domain is skipped. Forced domains ignore the
						// interval.
						if ((!_firstIteration) && (!rdr.ScanNow) && (dtmlastscanned.AddSeconds(scanInterval) > now))  //at first try we don't do this
						{
							continue;
						}

						//perform a check for each domain globally
						anyScan = true;
						Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, $"Starting active scan for {rdr.ID}. Last scan: {dtmlastscanned}, min time: {minRescanTime}, max time: {maxRescanTime}.");
						string domainAsDsiName = StringHelpers.ConvertDnsToAdsi(rdr.ID); //converts the DNS name to ADSI form
						var domain = new Domain
						{
							DnsName = rdr.ID,
							NetbiosName = rdr.NetBiosName,
							ADSIName = domainAsDsiName,
						};

						domain.credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain.NetbiosName);

						//set correct OU scopes by using hierarchal id from database
						var asDomainOus = GetAllOUsFromScope(rdr.AsDomainId, domainAsDsiName);

						// Filled by EnumerateDomainControllers. After the DC loop it is cut to 250
						// characters and saved as the domain's ErrorText.
						string strerror;
						//return all DCs for domain, with or without FQDN
						List<ActiveScanWindowsInfo> dcNames = _activeDirectory.EnumerateDomainControllers(domain, out strerror);

						if (!string.IsNullOrWhiteSpace(strerror))
						{
							Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Error getting DCs for domain " + rdr.ID + ": " + strerror);
						}

						// Each DC is queried in turn. lastLogon is held per domain controller, and
						// the hits from all DCs merge into _ascanresults by host key.
						foreach (ActiveScanWindowsInfo aswi in dcNames)
						{
							if (_stop)
							{
								Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Aborting Active scanning: scanning queue cleared (2).");
								break;
							}

							Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "DC " + aswi.Netbiosname + " in domain " + domain.NetbiosName);

							try
							{
								// Binding starts as Anonymous. auth and _savedException are passed
								// by ref, so the connection can change or fill them.
								AuthType? auth = AuthType.Anonymous;
								using LsLdapConnection ldapcon = new(domain, aswi.FQDN != string.Empty ? aswi.FQDN : aswi.Netbiosname, null, domain.Username, LogSection.ActiveScanning, ref _savedException, ref auth, AuthType.Anonymous);
								
								// Querying server for computer objects
								string strSearchString;
								// lastLogon holds a Windows file time, hence ToFileTime. Without
								// SADDCOMP the filter also drops disabled accounts: the OID is the
								// LDAP bitwise-AND matching rule, and flag 2 of userAccountControl
								// marks a disabled account.
								if (SADDCOMP)
								{
									strSearchString = string.Format("(&(objectCategory=computer)(lastLogon>={0}))", dtmlastscanned.ToFileTime());
								}
								else
								{
									strSearchString = string.Format("(&(objectCategory=computer)(lastLogon>={0})(!userAccountControl:1.2.840.113556.1.4.803:=2))", dtmlastscanned.ToFileTime());
								}
								
								// Removes duplicates by distinguished name across the OU search
								// bases, which overlap when a parent OU and a child OU are both in
								// scope.
								var scanresults = new Dictionary<string, SearchResultEntry>(StringComparer.InvariantCultureIgnoreCase);

								foreach (var scantree in asDomainOus)
								{
									if (_stop)
									{
										Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Aborting Active scanning: scanning queue cleared (3).");
										break;
									}

									Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Scanning OU " + scantree + " on " + aswi.Netbiosname + " in domain " + domain.NetbiosName);

									var searchres = _activeDirectory.PerformPagedSearch(ldapcon.Connection, scantree, strSearchString, ADComputerInterestingAttributes, domain.ADSIName, true);
									if (searchres != null)
									{
										foreach (SearchResultEntry item in searchres)
										{
											//don't add duplicate results
											if (!scanresults.ContainsKey(item.DistinguishedName)) scanresults.Add(item.DistinguishedName, item);
										}
									}
								}

								//scan the results
								foreach (SearchResultEntry sre in scanresults.Values)
								{
									if (_stop)
									{
										Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Aborting Active scanning: scanning queue cleared (4).");
										break;
									}

									try
									{
										string fqdn;
										string serverkey;
										try
										{
											// The indexer throws when DNShostname is absent. The
											// entry is then keyed by its lowercase distinguished
											// name and has an empty FQDN.
											fqdn = sre.Attributes["DNShostname"][0].ToString()!;
											serverkey = fqdn.ToLowerInvariant();
										}catch
										{
											fqdn = string.Empty;
											serverkey = sre.DistinguishedName.ToLowerInvariant();
										}

										string strOS = string.Empty;

										try
										{
											if (sre.Attributes["operatingSystem"] != null)
											{
												strOS = sre.Attributes["operatingSystem"][0].ToString()!.Trim().ToLowerInvariant();
											}
										}
										catch (Exception ex)
										{
											Logging.DBG(ex, "Error settings OS attribute during active scan");
										}

										var ouscope = string.Empty;

										// Gives the object's parent container. Example:
										// CN=PC1,OU=Sales,DC=corp,DC=local gives
										// OU=Sales,DC=corp,DC=local.
										var commaindex = sre.DistinguishedName.IndexOf(',');
										if (commaindex != -1)
										{
											ouscope = sre.DistinguishedName.Substring(commaindex + 1);
										}

										// An OS text without windows or hyper-v, including an
										// empty one, goes to the device branch, which needs a
										// resolvable IP.
										if (strOS.Contains("windows") || strOS.Contains("hyper-v"))
										{
											Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Search found Windows computer " + serverkey);

											ActiveScanWindowsInfo? windowsInfo = null;

											if (_ascanresults.ContainsKey(serverkey))
											{
												// If the key held a device entry, as yields null and
												// the entry is replaced by a new Windows entry.
												windowsInfo = _ascanresults[serverkey] as ActiveScanWindowsInfo;
											}

											if (windowsInfo == null)
											{
												windowsInfo = new ActiveScanWindowsInfo();
												_ascanresults[serverkey] = windowsInfo;
											}

											windowsInfo.LoggedIn = true;
											windowsInfo.ForceRescan = rdr.ScanNow;
											// cn is cut to 15 characters, the NetBIOS name limit.
											// The queueing phase later compares this value with
											// the name the NetBIOS probe reports.
											windowsInfo.Netbiosname = MyStrings.Left(sre.Attributes["cn"][0].ToString()!, 15);
											windowsInfo.Domain = domain.NetbiosName;

											windowsInfo.FQDN = fqdn;
											windowsInfo.OU = ouscope;
										}
										else
										{
											//probably a mac or another type of device
											Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Search found device " + serverkey);

											// Resolves cn first, then the FQDN. An empty result
											// means neither name resolved, and the device is not
											// recorded.
											string strip = IpTools.GetIpAddress(sre.Attributes["cn"][0].ToString()!);

											if ((strip == string.Empty) && (fqdn != string.Empty))
											{
												//try resolving using fqdn
												strip = IpTools.GetIpAddress(fqdn);
											}

											if (strip != string.Empty)
											 {
												ActiveScanDeviceInfo? asdinfo = null;

												if (_ascanresults.ContainsKey(serverkey))
												{
													asdinfo = _ascanresults[serverkey] as ActiveScanDeviceInfo;
												}

												if (asdinfo == null)
												{
													asdinfo = new ActiveScanDeviceInfo();
													_ascanresults[serverkey] = asdinfo;
												}

												asdinfo.LoggedIn = true;
												asdinfo.ForceRescan = rdr.ScanNow;
												asdinfo.OU = ouscope;
												asdinfo.IP = strip;
											}
											else
											{
												Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Could not resolve IP of " + serverkey);
											}
										}
									}
									catch (Exception ex)
									{
										Logging.DBG(ex, "Error getting Active Scan Windows Info during Active Scan");
									}
								}
							}
							catch (Exception ex)
							{
								if (_savedException != null) ex = _savedException;
								string aswiname = domain.DnsName;
								if (aswi.Netbiosname != string.Empty) aswiname += " " + aswi.Netbiosname;
								if (!ex.Message.ToLower().Contains("is not operational"))
								{
									Logging.Info("Error getting domain dnsname during ActiveScan " + aswiname + " " + ex.Message + "\r\n" + ex.StackTrace);
								}
								else
								{
									Logging.Info("Error getting domain dnsname during ActiveScan " + aswiname + " " + ex.Message);
								}
							}

						}

						// A stopped scan leaves this and later domains unmarked, so they are searched again next run.
						if (_stop) break;

						strerror = MyStrings.Left(strerror, 250);

						// Marks the domain as scanned at the time taken when its pass started and
						// clears ScanNow. This happens even when some DCs failed.
						_db.ExecuteNonQuery("UPDATE tsysASDomains SET LastScanned=@lastscanned, ScanNow=0, ErrorText=@errortext WHERE ServerName=@servername AND DomainName=@domainname",
						_db.NewDBParameter("@servername", _scanConfig.ThisServer),
						_db.NewDBParameter("@domainname", rdr.ID),
						_db.NewDBParameter("@lastscanned", now),
						_db.NewDBParameter("@errortext", strerror));
						_db.ExecuteNonQuery("UPDATE tsysupdate SET AsDomains=" + _scanConfig.SqlRepository.GetCurrentDateSql);
					}

					// When no domain was due, the queueing phase is skipped, so rescan times are
					// checked only on runs that searched something.
					if (!anyScan) return;

					Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, _ascanresults.Count + " potential scans");
					List<string> removeLater = new();

					foreach (KeyValuePair<string, ActiveScanInfo> kp in _ascanresults)
					{
						if (_stop)
						{
							Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Aborting Active scanning: scanning queue cleared (5).");
							break;
						}

						// These entries were found by this run. One that is not forced and was
						// scanned within minRescanTime is skipped. Example: with minRescanTime
						// 3600 and LastScan 20 minutes ago, it is skipped and LoggedIn is reset.
						if (kp.Value.LoggedIn)
						{
							if ((kp.Value.ForceRescan == false) && (kp.Value.LastScan >= _dateTimeService.GetDatabaseDateTime().AddSeconds(-minRescanTime))) 
							{
								// Computer that has logged on more recently than mintime. Do not rescan it yet.
								kp.Value.LoggedIn = false;
								continue;
							}
						}
						else
						{
							// Not logged on recently: only rescan once the maximum rescan time has passed.
							if (kp.Value.LastScan >= _dateTimeService.GetDatabaseDateTime().AddSeconds(-maxRescanTime))
							{
								continue;
							}

							// Drop the entry when the host name no longer resolves or now belongs to another computer.
							if (kp.Value is ActiveScanWindowsInfo awinfo) //refresh cause it's a windows computer
							{
								try
								{
									// An unresolvable FQDN drops the entry. For an IPv4 address, a
									// null probe result or any exception keeps the entry, and it
									// falls through to be queued.
									var ip = IpTools.GetIpAddressFromHostName(awinfo.FQDN);
									if (ip == null)
									{
										removeLater.Add(kp.Key);
										continue;
									}
									else if (ip.AddressFamily == AddressFamily.InterNetwork)
									{
										NbtstatProbeResult? nbprobe = NbtstatProbe.NetbiosProbe(ip);
										if (nbprobe != null)
										{
											if (!nbprobe.DomainName.Equals(awinfo.Domain, StringComparison.InvariantCultureIgnoreCase) || !nbprobe.ComputerName.Equals(awinfo.Netbiosname, StringComparison.InvariantCultureIgnoreCase))
											{
												removeLater.Add(kp.Key);
												continue;
											}
										}
									}
								}
								catch
								{
									// do not need catch

								}
							}

						}
						// Queued entries are reset, so they count as not logged in until a new
						// LDAP hit. LastScan becomes the time that later min and max checks
						// compare against.
						kp.Value.LoggedIn = false;
						kp.Value.ForceRescan = false;
						kp.Value.LastScan = _dateTimeService.GetDatabaseDateTime();
						kp.Value.AddToScanQueue(kp.Value.LastScan);
					};

					// Removals are collected first because removing keys from a dictionary while
					// enumerating it throws.
					foreach (var r in removeLater)
					{
						_ascanresults.Remove(r);
					}

				}
				catch (Exception ex)
				{
					// An error here abandons the rest of this run, including any queueing not yet
					// done.
					Logging.DBG(ex, "Error getting scan info during active scan");
				}

				Logging.LogSection(LogSection.ActiveScanning, LogLevel.Info, "Active scan complete");
			}
		}
		catch (Exception ex)
		{
			Logging.Info(ex, "Error during active scan");
		}
		finally
		{
			// Also runs on the license and _stop returns, so the scan interval is ignored only
			// until the first call gets past the first-run wait.
			_firstIteration = false;
		}
	}

	/// <summary>
	/// Collects the Relations of every cached OU row whose ID matches the domain's id and uses them
	/// as search bases. If none are collected, the domain's ADSI root is used instead.
	/// </summary>
	private List<string> GetAllOUsFromScope(int parentid, string domainADSI)
	{
		//returns the scope for a given OU (the OU of the selected OU and all subs)
		List<string> scope = new();

		foreach (CachedRelation<int, string> rdr in _scanConfig.TsysAsOU.GetData())
		{
			if (rdr.ID == parentid)
			{
				scope.AddRange(rdr.Relations);
			}
		}
		
		if (!scope.Has())
		{
			//fall back to the whole domain
			scope.Add(domainADSI);
		}

		return scope;
	}
}
