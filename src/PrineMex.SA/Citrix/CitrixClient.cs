/*
 * Connects to a XenServer host through the XenAPI, reads its pool, physical and virtual
 * interfaces, hosts, storage repositories, guests, networks, appliances and templates, and maps
 * them into the domain Citrix types. ScanCitrix sets the order of the reads. Interfaces are read
 * first because hosts, guests and networks link to those same objects by interface uuid, and
 * guests are read before appliances, which pick from them. Hosts are then marked master against
 * the pool's master uuid and are given their storages and guests by host uuid. Any exception ends
 * the scan as a null pool plus a CitrixConnectionResult, so callers never see the exception
 * itself.
 */
namespace PrineMex.SA.Citrix
{
	using PrineMex.Domain.Citrix;
	using PrineMex.Domain.Enums;
	using PrineMex.ISA;
	using PrineMex.Utilities.Filters;
	using PrineMex.Utilities.Logging;
	using log4net;
	using log4net.Core;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;
	using XenAPI;

	/// <summary>
	/// Holds no per-scan state: each ScanCitrix call builds its own Session and passes it down to
	/// every read method, so separate scans share only the logger fields set in the constructor.
	/// </summary>
	public class CitrixClient : ICitrixClient
	{
		/// <summary>
		/// Every session is opened on this port, the standard HTTPS port, whatever host name is
		/// passed in.
		/// </summary>
		private const int PORT = 443;
		private readonly bool isDebugLoggingEnabled;
		private readonly ILog logger;

		public CitrixClient()
		{
			this.logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
			this.isDebugLoggingEnabled = Logging.ShouldBeLogged(LogSection.SA_SPECIFIC, LogLevel.DEBUG);
		}

		/// <summary>
		/// Returns the filled pool on success, or null on any failure; connectionResult is assigned
		/// on every path, so callers should branch on it rather than on the null. The filter drops
		/// blacklisted physical interfaces and blanks blacklisted virtual interface MACs.
		/// </summary>
		public CitrixPool ScanCitrix(string hostname, string username, string password, IFilter<string> macAddressBlackListFilter, out CitrixConnectionResult connectionResult)
		{
			CitrixPool result;
			try
			{
				// XenServer hosts present self-signed certificates, so, as for vCenter, every
				// certificate is accepted from here on.
				ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
				Session session = new Session(hostname, PORT);
				// A rejected login throws here, before any read, and the catch blocks below turn
				// that into a connection result.
				session.login_with_password(username, password, API_Version.API_1_3);
				// The pool comes first because its MasterHostUuid is needed by the master-marking
				// loop once the hosts are read.
				CitrixPool pool = this.GetPool(session, hostname);
				// Both interface lists are stored on the pool and also handed to the host, guest
				// and network reads, which attach these same instances rather than reading new
				// ones.
				pool.PhysicalInterfaces = this.GetPhysicalInterfaces(session, macAddressBlackListFilter);
				pool.VirtualInterfaces = this.GetVirtualInterfaces(session, macAddressBlackListFilter);
				List<CitrixHost> hosts = this.GetHosts(session, pool.PhysicalInterfaces);
				List<CitrixStorage> storages = this.GetStorages(session);
				// Guests must exist before GetAppliances, which selects appliance members from
				// this list.
				List<CitrixGuest> guests = this.GetGuests(session, pool.VirtualInterfaces);
				pool.Networks = this.GetNetworks(session, pool.PhysicalInterfaces, pool.VirtualInterfaces);
				pool.Appliances = this.GetAppliances(session, guests);
				pool.Templates = this.GetTemplates(session);
				// The match ignores case. For a logical pool MasterHostUuid is never set, so
				// string.Equals against null is false for every host with a uuid and no host is
				// marked master.
				using (List<CitrixHost>.Enumerator enumerator = hosts.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						CitrixHost citrixHost = enumerator.Current;
						citrixHost.IsMaster = string.Equals(citrixHost.HostUuid, pool.MasterHostUuid, StringComparison.InvariantCultureIgnoreCase);
					}
				}
				// Storages and guests are attached only after IsMaster is set. Each host receives
				// only the entries whose host uuids match its own.
				this.AddStoragesToHosts(ref hosts, storages);
				this.AddGuestsToHosts(ref hosts, guests);
				pool.Hosts = hosts;
				// Logout is reached only when every read above has succeeded.
				session.logout();
				connectionResult = CitrixConnectionResult.Success;
				result = pool;
			}
			catch (Failure failure)
			{
				// The "hvm_assist" text in the message is tested before the error code, so a
				// failure carrying both is reported as missing CPU virtualization.
				if (failure.Message.ToLowerInvariant().Contains("hvm_assist"))
				{
					connectionResult = CitrixConnectionResult.NoCpuVirtualization;
				}
				else if (failure.ErrorDescription.Count > 0 && string.Equals(failure.ErrorDescription[0], "HOST_IS_SLAVE", StringComparison.InvariantCultureIgnoreCase))
				{
					// XenAPI returns HOST_IS_SLAVE as the first error description when the login
					// goes to a pool member rather than to the pool master, so the caller can tell
					// that case apart from a general error.
					connectionResult = CitrixConnectionResult.IsSlave;
				}
				else
				{
					connectionResult = CitrixConnectionResult.Error;
				}
				result = null;
			}
			catch (Exception ex)
			{
				// Exceptions that are not XenAPI failures get the same "hvm_assist" message test;
				// anything else maps to Error.
				connectionResult = ((ex.Message.ToLowerInvariant().Contains("hvm_assist")) ? CitrixConnectionResult.NoCpuVirtualization : CitrixConnectionResult.Error);
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Builds the pool from the first pool record. When the server returns no pool record, it
		/// builds a logical pool named after the first host's address instead. Each optional
		/// section (other configuration, restrictions, patches) is read in its own try block, so a
		/// failure there is logged and the rest of the pool is still returned.
		/// </summary>
		private CitrixPool GetPool(Session session, string hostname)
		{
			this.Log("GetPool", null, LogLevel.DEBUG);
			Dictionary<XenRef<Pool>, Pool> poolRecords = Pool.get_all_records(session);
			CitrixPool result = null;
			if (poolRecords.Count > 0)
			{
				// Only the first record is used even if several are returned.
				Pool pool = Pool.get_all_records(session).First<KeyValuePair<XenRef<Pool>, Pool>>().Value;
				// An empty pool name falls back to "XEN-" plus the scanned host name, so scanning
				// "xs01" gives "XEN-xs01". A storage reference equal to "OpaqueRef:NULL" means no
				// repository is set and is stored as an empty string. MasterHostUuid costs one
				// extra Host.get_record call.
				result = new CitrixPool
				{
					Name = (string.IsNullOrEmpty(pool.name_label) ? ("XEN-" + hostname) : pool.name_label),
					Description = pool.name_description,
					RedoLog = pool.redo_log_enabled,
					Tags = string.Join(", ", pool.tags),
					VSwitchController = pool.vswitch_controller,
					HighAvailability = pool.ha_enabled,
					HighAvailabilityAllowOvercommit = pool.ha_allow_overcommit,
					HighAvailabilityOvercommitted = pool.ha_overcommitted,
					HighAvailabilityHostFailuresToTolerate = pool.ha_host_failures_to_tolerate,
					HighAvailabilityPlanExistsFor = pool.ha_plan_exists_for,
					WorkloadBalancing = pool.wlb_enabled,
					WorkloadBalancingUrl = pool.wlb_url,
					WorkloadBalancingUsername = pool.wlb_username,
					WorkloadBalancingVerifyCert = pool.wlb_verify_cert,
					CrashDumpStorageRef = ((pool.crash_dump_SR.opaque_ref == "OpaqueRef:NULL") ? string.Empty : pool.crash_dump_SR.opaque_ref),
					SuspendImageStorageRef = ((pool.suspend_image_SR.opaque_ref == "OpaqueRef:NULL") ? string.Empty : pool.suspend_image_SR.opaque_ref),
					MasterHostUuid = Host.get_record(session, pool.master).uuid
				};
				this.Log("Pool '" + result.Name + "' found", null, LogLevel.DEBUG);
				List<CitrixPoolOtherConfiguration> otherConfigurations = new List<CitrixPoolOtherConfiguration>();
				this.Log("GetPoolOtherConfigurations", null, LogLevel.DEBUG);
				try
				{
					foreach (KeyValuePair<string, string> configEntry in pool.other_config)
					{
						// IndexOf finds "xscontainer-" anywhere in the key. When it is found, the
						// key is kept from character index 23 onward and the entry is marked as a
						// custom field; other keys are kept whole.
						int containerIndex = configEntry.Key.IndexOf("xscontainer-", StringComparison.InvariantCulture);
						otherConfigurations.Add(new CitrixPoolOtherConfiguration
						{
							Key = ((containerIndex > -1) ? configEntry.Key.Substring(23) : configEntry.Key),
							Value = configEntry.Value,
							IsCustomField = (containerIndex > -1)
						});
					}
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse other configurations: " + ex.Message, null, LogLevel.DEBUG);
				}
				// Entries added before any exception in the loop above are kept, so this list may
				// hold only part of other_config.
				result.OtherConfigurations = otherConfigurations;
				this.Log(string.Format("{0} other configurations found", result.OtherConfigurations.Count), null, LogLevel.DEBUG);
				this.Log("GetPoolRestrictions", null, LogLevel.DEBUG);
				try
				{
					// Each restriction pair is copied as is. On failure the list is set to empty,
					// so Restrictions is never left unassigned in this branch.
					result.Restrictions = pool.restrictions.Select((KeyValuePair<string, string> restriction) => new CitrixPoolRestriction
					{
						Key = restriction.Key,
						Value = restriction.Value
					}).ToList<CitrixPoolRestriction>();
					this.Log(string.Format("{0} restrictions found", result.Restrictions.Count), null, LogLevel.DEBUG);
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse restrictions: " + ex.Message, null, LogLevel.DEBUG);
					result.Restrictions = new List<CitrixPoolRestriction>(0);
				}
				this.Log("GetPoolPatches", null, LogLevel.DEBUG);
				try
				{
					// AppliedCount is the number of host_patches entries on the pool patch. On
					// failure Patches falls back to an empty list.
					result.Patches = Pool_patch.get_all_records(session).Select((KeyValuePair<XenRef<Pool_patch>, Pool_patch> poolPatch) => new CitrixPoolPatch
					{
						Key = poolPatch.Key.opaque_ref,
						Name = poolPatch.Value.name_label,
						Description = poolPatch.Value.name_description,
						AppliedCount = (long)poolPatch.Value.host_patches.Count,
						Size = poolPatch.Value.size,
						Version = poolPatch.Value.version
					}).ToList<CitrixPoolPatch>();
					this.Log(string.Format("{0} pool patches found", result.Patches.Count), null, LogLevel.DEBUG);
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse patches: " + ex.Message, null, LogLevel.DEBUG);
					result.Patches = new List<CitrixPoolPatch>(0);
				}
				// Users are always empty; nothing is read for them.
				result.Users = new List<CitrixUser>(0);
			}
			else
			{
				// Only Name and Description are set on the logical pool; interfaces, networks and
				// the rest are filled later by ScanCitrix, while MasterHostUuid, restrictions,
				// patches and other configurations are not assigned here. If there are no hosts
				// either, First throws and ScanCitrix reports Error.
				this.Log("No pool found, creating logical pool", null, LogLevel.DEBUG);
				result = new CitrixPool
				{
					Name = "XEN " + Host.get_all_records(session).First<KeyValuePair<XenRef<Host>, Host>>().Value.address,
					Description = "XEN " + Host.get_all_records(session).First<KeyValuePair<XenRef<Host>, Host>>().Value.address
				};
			}
			return result;
		}

		/// <summary>
		/// Produces one CitrixHost per host record. Metrics, CPUs, crash dumps, PCIs, patches and
		/// each extra-info source are read in their own try blocks, so one failing read leaves that
		/// part empty or partly filled without stopping the host. The physical interface loop has
		/// no try block, so its exceptions reach ScanCitrix.
		/// </summary>
		private List<CitrixHost> GetHosts(Session session, List<CitrixPhysicalInterface> physicalInterfaces)
		{
			this.Log("GetHosts", null, LogLevel.DEBUG);
			List<CitrixHost> hosts = new List<CitrixHost>();
			foreach (Host host in Host.get_all_records(session).Values)
			{
				// Crash-dump and local-cache references equal to "OpaqueRef:NULL" (compared
				// without case) become empty strings, while the suspend-image reference is stored
				// unchanged.
				CitrixHost citrixHost = new CitrixHost
				{
					Hostname = host.hostname,
					Name = host.name_label,
					Description = host.name_description,
					Address = host.address,
					Edition = host.edition,
					Enabled = host.enabled,
					ExternalAuthenticationServiceName = host.external_auth_service_name,
					ExternalAuthenticationType = host.external_auth_type,
					MemoryOverhead = new long?(host.memory_overhead),
					PowerOnMode = host.power_on_mode,
					SchedulerPolicy = host.sched_policy,
					Tags = string.Join(", ", host.tags),
					HostUuid = host.uuid,
					CrashDumpStorageRef = (string.Equals(host.crash_dump_sr.opaque_ref, "OpaqueRef:NULL", StringComparison.InvariantCultureIgnoreCase) ? string.Empty : host.crash_dump_sr.opaque_ref),
					LocalCacheStorageRef = (string.Equals(host.local_cache_sr.opaque_ref, "OpaqueRef:NULL", StringComparison.InvariantCultureIgnoreCase) ? string.Empty : host.local_cache_sr.opaque_ref),
					SuspendImageStorageRef = host.suspend_image_sr.opaque_ref,
					Display = host.display.ToString()
				};
				// The log shows the host name label when Hostname is empty.
				this.Log("GetHost '" + (string.IsNullOrEmpty(citrixHost.Hostname) ? citrixHost.Name : citrixHost.Hostname) + "' found", null, LogLevel.DEBUG);
				this.Log("GetHostMetrics", null, LogLevel.DEBUG);
				try
				{
					// If the metrics read throws, LastUpdated, Live, MemoryFree and MemoryTotal
					// stay null.
					Host_metrics host_metrics = Host_metrics.get_record(session, host.metrics);
					if (host_metrics != null)
					{
						citrixHost.LastUpdated = new DateTime?(host_metrics.last_updated);
						citrixHost.Live = new bool?(host_metrics.live);
						citrixHost.MemoryFree = new long?(host_metrics.memory_free);
						citrixHost.MemoryTotal = new long?(host_metrics.memory_total);
					}
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse host metadata: " + ex.Message, null, LogLevel.DEBUG);
				}
				this.Log("GetHostPhysicalInterfaces", null, LogLevel.DEBUG);
				citrixHost.PhysicalInterfaces = new List<CitrixPhysicalInterface>();
				foreach (XenRef<PIF> pifRef in host.PIFs)
				{
					// Each PIF reference is resolved to its uuid inside the predicate, so a server
					// call is made for every candidate compared until one matches. Interfaces
					// removed by the MAC blacklist are not in the list and are skipped.
					CitrixPhysicalInterface citrixPhysicalInterface = physicalInterfaces.FirstOrDefault((CitrixPhysicalInterface pif) => string.Equals(pif.InterfaceUuid, PIF.get_record(session, pifRef).uuid, StringComparison.InvariantCultureIgnoreCase));
					if (citrixPhysicalInterface != null)
					{
						citrixHost.PhysicalInterfaces.Add(citrixPhysicalInterface);
					}
				}
				this.Log(string.Format("{0} physical interfaces found", citrixHost.PhysicalInterfaces.Count), null, LogLevel.DEBUG);
				this.Log("GetHostPhysicalCpus", null, LogLevel.DEBUG);
				citrixHost.PhysicalCpus = new List<CitrixHostPhysicalCpu>();
				try
				{
					foreach (XenRef<Host_cpu> cpuRef in host.host_CPUs)
					{
						Host_cpu cpu = Host_cpu.get_record(session, cpuRef);
						if (cpu != null)
						{
							citrixHost.PhysicalCpus.Add(new CitrixHostPhysicalCpu
							{
								Family = cpu.family,
								Features = cpu.features,
								Flags = cpu.flags,
								Model = cpu.model,
								ModelName = cpu.modelname,
								NumberOfCpus = cpu.number,
								Speed = cpu.speed,
								Stepping = cpu.stepping,
								Vendor = cpu.vendor
							});
						}
					}
					this.Log(string.Format("{0} CPUs found", citrixHost.PhysicalCpus.Count), null, LogLevel.DEBUG);
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse physical CPUs: " + ex.Message, null, LogLevel.DEBUG);
				}
				this.Log("GetHostCrashDumps", null, LogLevel.DEBUG);
				citrixHost.CrashDumps = new List<CitrixHostCrashDump>();
				try
				{
					foreach (XenRef<Host_crashdump> crashDumpRef in host.crashdumps)
					{
						Host_crashdump crashDump = Host_crashdump.get_record(session, crashDumpRef);
						if (crashDump != null)
						{
							citrixHost.CrashDumps.Add(new CitrixHostCrashDump
							{
								Size = crashDump.size,
								Timestamp = crashDump.timestamp
							});
						}
					}
					this.Log(string.Format("{0} crash dumps found", citrixHost.CrashDumps.Count), null, LogLevel.DEBUG);
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse crash dumps: " + ex.Message, null, LogLevel.DEBUG);
				}
				this.Log("GetHostPcis", null, LogLevel.DEBUG);
				citrixHost.Pcis = new List<CitrixPci>();
				try
				{
					foreach (XenRef<PCI> pciRef in host.PCIs)
					{
						PCI pci = PCI.get_record(session, pciRef.opaque_ref);
						if (pci != null)
						{
							citrixHost.Pcis.Add(new CitrixPci
							{
								ClassName = pci.class_name,
								DeviceName = pci.device_name,
								SubsystemDeviceName = pci.subsystem_device_name,
								SubsystemVendorName = pci.subsystem_vendor_name,
								VendorName = pci.vendor_name
							});
						}
					}
					this.Log(string.Format("{0} PCIs found", citrixHost.Pcis.Count), null, LogLevel.DEBUG);
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse PCIs: " + ex.Message, null, LogLevel.DEBUG);
				}
				this.Log("GetHostPatches", null, LogLevel.DEBUG);
				citrixHost.Patches = new List<CitrixHostPatch>();
				try
				{
					foreach (XenRef<Host_patch> patchRef in host.patches)
					{
						Host_patch hostPatch = Host_patch.get_record(session, patchRef);
						if (hostPatch != null)
						{
							CitrixHostPatch citrixHostPatch = new CitrixHostPatch
							{
								Applied = new DateTime?(hostPatch.timestamp_applied),
								Description = hostPatch.name_description,
								Name = hostPatch.name_label,
								Size = hostPatch.size,
								Version = hostPatch.version
							};
							// Any empty name, description or version, or a zero size, triggers one
							// read of the matching pool patch. Only the missing fields are taken
							// from it. A host patch with Name "" and Size 0 gets the pool patch's
							// name_label and size and keeps its own description and version.
							if (string.IsNullOrEmpty(citrixHostPatch.Name) || string.IsNullOrEmpty(citrixHostPatch.Description) || string.IsNullOrEmpty(citrixHostPatch.Version) || citrixHostPatch.Size == 0L)
							{
								Pool_patch poolPatch = Pool_patch.get_record(session, hostPatch.pool_patch);
								if (poolPatch != null)
								{
									if (string.IsNullOrEmpty(citrixHostPatch.Name))
									{
										citrixHostPatch.Name = poolPatch.name_label;
									}
									if (string.IsNullOrEmpty(citrixHostPatch.Description))
									{
										citrixHostPatch.Description = poolPatch.name_description;
									}
									if (string.IsNullOrEmpty(citrixHostPatch.Version))
									{
										citrixHostPatch.Version = poolPatch.version;
									}
									if (citrixHostPatch.Size == 0L)
									{
										citrixHostPatch.Size = poolPatch.size;
									}
								}
							}
							citrixHost.Patches.Add(citrixHostPatch);
						}
					}
					this.Log(string.Format("{0} patches found", citrixHost.Patches.Count), null, LogLevel.DEBUG);
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse patches: " + ex.Message, null, LogLevel.DEBUG);
				}
				// Nine host maps and lists are flattened into one ExtraInfos list in a fixed
				// order, none marked custom. A failure in one source skips only that source's
				// entries.
				citrixHost.ExtraInfos = new List<CitrixHostExtraInfo>();
				try
				{
					citrixHost.ExtraInfos.AddRange(from biosString in host.bios_strings
					select new CitrixHostExtraInfo
					{
						Key = biosString.Key,
						Value = biosString.Value,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse BIOS strings: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					// Capabilities are plain strings, so these entries carry only a Value and no
					// Key. The same holds for bootloaders and platform versions below.
					citrixHost.ExtraInfos.AddRange(from capability in host.capabilities
					select new CitrixHostExtraInfo
					{
						Value = capability,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse capabilities: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					// The "iommu" chipset entry, matched without case, is left out; every other
					// chipset key is kept.
					citrixHost.ExtraInfos.AddRange(from chipsetInfo in host.chipset_info
					where !string.Equals(chipsetInfo.Key, "iommu", StringComparison.InvariantCultureIgnoreCase)
					select new CitrixHostExtraInfo
					{
						Key = chipsetInfo.Key,
						Value = chipsetInfo.Value,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse chipset information: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					citrixHost.ExtraInfos.AddRange(from cpuInfo in host.cpu_info
					select new CitrixHostExtraInfo
					{
						Key = cpuInfo.Key,
						Value = cpuInfo.Value,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse CPU information: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					citrixHost.ExtraInfos.AddRange(from licenseConfiguration in host.license_params
					select new CitrixHostExtraInfo
					{
						Key = licenseConfiguration.Key,
						Value = licenseConfiguration.Value,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse license configuration: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					citrixHost.ExtraInfos.AddRange(from licenseServer in host.license_server
					select new CitrixHostExtraInfo
					{
						Key = licenseServer.Key,
						Value = licenseServer.Value,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse license server: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					citrixHost.ExtraInfos.AddRange(from otherConfiguration in host.other_config
					select new CitrixHostExtraInfo
					{
						Key = otherConfiguration.Key,
						Value = otherConfiguration.Value,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse other configuration: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					citrixHost.ExtraInfos.AddRange(from softwareVersion in host.software_version
					select new CitrixHostExtraInfo
					{
						Key = softwareVersion.Key,
						Value = softwareVersion.Value,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse software version: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					citrixHost.ExtraInfos.AddRange(from supportBootloader in host.supported_bootloaders
					select new CitrixHostExtraInfo
					{
						Value = supportBootloader,
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse supported bootloaders: " + ex.Message, null, LogLevel.DEBUG);
				}
				try
				{
					// Each platform version is stored in its ToString form.
					citrixHost.ExtraInfos.AddRange(from versionPlatform in host.virtual_hardware_platform_versions
					select new CitrixHostExtraInfo
					{
						Value = versionPlatform.ToString(),
						IsCustomField = false
					});
				}
				catch (Exception ex)
				{
					this.Log("Unable to parse virtual hardware platform versions: " + ex.Message, null, LogLevel.DEBUG);
				}
				hosts.Add(citrixHost);
			}
			return hosts;
		}

		/// <summary>
		/// Produces one CitrixStorage per storage repository. HostUuids records every host that has
		/// a block device for the repository; AddStoragesToHosts later uses it to hand the storage
		/// to those hosts.
		/// </summary>
		private List<CitrixStorage> GetStorages(Session session)
		{
			this.Log("GetStorages", null, LogLevel.DEBUG);
			List<CitrixStorage> storages = new List<CitrixStorage>();
			foreach (SR sr in SR.get_all_records(session).Values)
			{
				CitrixStorage citrixStorage = new CitrixStorage
				{
					Name = sr.name_label,
					Description = sr.name_description,
					PhysicalSize = sr.physical_size,
					PhysicalUtilization = sr.physical_utilisation,
					Type = sr.type,
					ContentType = sr.content_type,
					LocalCache = sr.local_cache_enabled,
					Shared = sr.shared,
					Tags = string.Join(", ", sr.tags),
					VirtualAllocation = sr.virtual_allocation,
					StorageRef = sr.opaque_ref,
					HostUuids = new List<string>(),
					PhysicalBlockDevices = new List<CitrixPhysicalBlockDevice>()
				};
				this.Log("GetStorage '" + citrixStorage.Name + "' found", null, LogLevel.DEBUG);
				this.Log("GetStoragePhysicalBlockDevices", null, LogLevel.DEBUG);
				// A PBD reference listed twice on the repository is read only once.
				List<string> seenPbdRefs = new List<string>();
				foreach (XenRef<PBD> pbdRef in sr.PBDs)
				{
					if (!seenPbdRefs.Contains(pbdRef.opaque_ref))
					{
						seenPbdRefs.Add(pbdRef.opaque_ref);
						PBD pbd = PBD.get_record(session, pbdRef.opaque_ref);
						if (pbd != null)
						{
							// A host is added once even when several of its block devices point at
							// this repository.
							string uuid = Host.get_record(session, pbd.host).uuid;
							if (!citrixStorage.HostUuids.Contains(uuid))
							{
								citrixStorage.HostUuids.Add(uuid);
							}
							CitrixPhysicalBlockDevice citrixPhysicalBlockDevice = new CitrixPhysicalBlockDevice
							{
								CurrentlyAttached = pbd.currently_attached
							};
							// The device_config keys are optional; a missing key leaves the
							// matching property unset instead of throwing.
							if (pbd.device_config.ContainsKey("location"))
							{
								citrixPhysicalBlockDevice.Location = pbd.device_config["location"];
							}
							if (pbd.device_config.ContainsKey("username"))
							{
								citrixPhysicalBlockDevice.Username = pbd.device_config["username"];
							}
							if (pbd.device_config.ContainsKey("type"))
							{
								citrixPhysicalBlockDevice.Type = pbd.device_config["type"];
							}
							if (pbd.device_config.ContainsKey("iscsi_version"))
							{
								citrixPhysicalBlockDevice.Version = pbd.device_config["iscsi_version"];
							}
							if (citrixStorage.PhysicalBlockDevices.All((CitrixPhysicalBlockDevice e) => e.Location != citrixPhysicalBlockDevice.Location && e.Type != citrixPhysicalBlockDevice.Type && e.Username != citrixPhysicalBlockDevice.Username && e.Version != citrixPhysicalBlockDevice.Version))
							{
								citrixStorage.PhysicalBlockDevices.Add(citrixPhysicalBlockDevice);
							}
						}
					}
				}
				this.Log(string.Format("{0} physical block devices found", citrixStorage.PhysicalBlockDevices.Count), null, LogLevel.DEBUG);
				this.Log("GetStorageVirtualDiskImages", null, LogLevel.DEBUG);
				citrixStorage.VirtualDiskImages = new List<CitrixVirtualDiskImage>();
				// Each disk image records the uuids of the block devices that use it, which links
				// images to the guests' VirtualBlockDevices by uuid.
				foreach (XenRef<VDI> vdiRef in sr.VDIs)
				{
					VDI vdi = VDI.get_record(session, vdiRef);
					if (vdi != null)
					{
						CitrixVirtualDiskImage citrixVirtualDiskImage = new CitrixVirtualDiskImage
						{
							Name = vdi.name_label,
							Description = vdi.name_description,
							AllowCaching = vdi.allow_caching,
							IsASnapshot = vdi.is_a_snapshot,
							Location = vdi.location,
							Managed = vdi.managed,
							Tags = string.Join(", ", vdi.tags),
							Type = vdi.type.ToString(),
							VirtualSize = vdi.virtual_size,
							VirtualBlockDeviceUuids = new List<string>()
						};
						foreach (XenRef<VBD> vbdRef in vdi.VBDs)
						{
							VBD vbd = VBD.get_record(session, vbdRef);
							if (vbd != null)
							{
								citrixVirtualDiskImage.VirtualBlockDeviceUuids.Add(vbd.uuid);
							}
						}
						citrixStorage.VirtualDiskImages.Add(citrixVirtualDiskImage);
					}
				}
				this.Log(string.Format("{0} disk images found", citrixStorage.VirtualDiskImages.Count), null, LogLevel.DEBUG);
				storages.Add(citrixStorage);
			}
			return storages;
		}

		/// <summary>
		/// Blacklisted physical interfaces are dropped entirely here, so every later lookup by
		/// interface uuid skips them as well.
		/// </summary>
		private List<CitrixPhysicalInterface> GetPhysicalInterfaces(Session session, IFilter<string> macAddressBlackListFilter)
		{
			this.Log("GetPhysicalInterfaces", null, LogLevel.DEBUG);
			List<CitrixPhysicalInterface> physicalInterfaces = new List<CitrixPhysicalInterface>();
			foreach (PIF pif in PIF.get_all_records(session).Values)
			{
				// The MAC is upper-cased before filtering and is stored that way, so
				// "aa:bb:cc:dd:ee:ff" is checked and kept as "AA:BB:CC:DD:EE:FF".
				string mac = pif.MAC.ToUpperInvariant();
				if (!macAddressBlackListFilter.IsMatch(mac))
				{
					// Metrics are read only for interfaces that pass the filter. This read and the
					// host lookup below have no try block, so their failures reach ScanCitrix.
					PIF_metrics pif_metrics = PIF_metrics.get_record(session, pif.metrics);
					CitrixPhysicalInterface citrixPhysicalInterface = new CitrixPhysicalInterface
					{
						DeviceName = pif_metrics.device_name,
						Mac = mac,
						Mtu = pif.MTU,
						Dns = pif.DNS,
						Ip = pif.IP,
						Netmask = pif.netmask,
						Gateway = pif.gateway,
						Vendor = pif_metrics.vendor_name,
						Speed = pif_metrics.speed,
						LastUpdated = new DateTime?(pif_metrics.last_updated),
						CurrentlyAttached = pif.currently_attached,
						DisallowUnplug = pif.disallow_unplug,
						HostUuid = Host.get_record(session, pif.host).uuid,
						InterfaceUuid = pif.uuid,
						IpV6 = string.Join(", ", pif.IPv6),
						Device = pif.device,
						IpConfigurationMode = pif.ip_configuration_mode.ToString(),
						IpV6ConfigurationMode = pif.ipv6_configuration_mode.ToString(),
						IpV6Gateway = pif.ipv6_gateway,
						Managed = pif.managed,
						Management = pif.management,
						Physical = pif.physical,
						PrimaryAddressType = pif.primary_address_type.ToString(),
						Carier = pif_metrics.carrier,
						Duplex = pif_metrics.duplex,
						DeviceId = pif_metrics.device_id,
						PciBusPath = pif_metrics.pci_bus_path,
						VendorId = pif_metrics.vendor_id,
						VendorName = pif_metrics.vendor_name
					};
					physicalInterfaces.Add(citrixPhysicalInterface);
					this.Log(string.Concat(new string[]
					{
						"GetPhysicalInterface '",
						pif_metrics.device_name,
						"' found with mac '",
						mac,
						"' and ip '",
						pif.IP
					}), null, LogLevel.DEBUG);
				}
			}
			this.Log(string.Format("{0} physical interfaces found", physicalInterfaces.Count), null, LogLevel.DEBUG);
			return physicalInterfaces;
		}

		private List<CitrixVirtualInterface> GetVirtualInterfaces(Session session, IFilter<string> macAddressBlackListFilter)
		{
			this.Log("GetVirtualInterfaces", null, LogLevel.DEBUG);
			List<CitrixVirtualInterface> virtualInterfaces = new List<CitrixVirtualInterface>();
			// Unlike physical interfaces, every virtual interface is kept. A blacklisted MAC only
			// becomes null, so the interface can still be linked to its guest and network.
			foreach (VIF vif in VIF.get_all_records(session).Values)
			{
				string mac = vif.MAC.ToUpperInvariant();
				// An empty MAC is kept as empty without consulting the filter. A VM reference of
				// "OpaqueRef:NULL" becomes an empty VmRef.
				CitrixVirtualInterface citrixVirtualInterface = new CitrixVirtualInterface
				{
					Device = vif.device,
					Mac = ((!string.IsNullOrEmpty(mac) && macAddressBlackListFilter.IsMatch(mac)) ? null : mac),
					MacAutoGenerated = vif.MAC_autogenerated,
					Mtu = vif.MTU,
					StatusCode = vif.status_code,
					StatusDetails = vif.status_detail,
					CurrentlyAttached = vif.currently_attached,
					QosAlgorithmType = vif.qos_algorithm_type,
					QosAlgorithms = string.Join(", ", vif.qos_supported_algorithms),
					VmRef = (string.Equals(vif.VM.opaque_ref, "OpaqueRef:NULL", StringComparison.InvariantCultureIgnoreCase) ? string.Empty : vif.VM.opaque_ref),
					InterfaceUuid = vif.uuid,
					LockingMode = vif.locking_mode.ToString()
				};
				VM vm = VM.get_record(session, vif.VM);
				// The host uuid comes from the VM's resident host, or from its affinity host when
				// that lookup fails, and is empty when both fail.
				citrixVirtualInterface.HostUuid = this.GetHostUuid(session, vm);
				List<CitrixVirtualInterfaceAddress> addresses = new List<CitrixVirtualInterfaceAddress>();
				// Allowed IPv4 and IPv6 lists become one address list tagged with version 4 or 6,
				// IPv4 entries first.
				foreach (string ip in vif.ipv4_allowed)
				{
					addresses.Add(new CitrixVirtualInterfaceAddress
					{
						Ip = ip,
						IpVersion = 4
					});
				}
				foreach (string ip in vif.ipv6_allowed)
				{
					addresses.Add(new CitrixVirtualInterfaceAddress
					{
						Ip = ip,
						IpVersion = 6
					});
				}
				citrixVirtualInterface.Addresses = addresses;
				virtualInterfaces.Add(citrixVirtualInterface);
				// The logged MAC is empty for a blacklisted interface, matching the null stored
				// above.
				this.Log(string.Concat(new string[]
				{
					"GetVirtualInterface '",
					vif.device,
					"' found with mac '",
					(!string.IsNullOrEmpty(mac) && macAddressBlackListFilter.IsMatch(mac)) ? string.Empty : mac,
					"' and ips '",
					string.Join<CitrixVirtualInterfaceAddress>(", ", from address in addresses
					where string.Equals(address.Ip, "0.0.0.0", StringComparison.InvariantCultureIgnoreCase) || string.Equals(address.Ip, "::", StringComparison.InvariantCultureIgnoreCase) || string.Equals(address.Ip, "NoAddress", StringComparison.InvariantCultureIgnoreCase)
					select address)
				}), null, LogLevel.DEBUG);
			}
			this.Log(string.Format("{0} virtual interfaces found", virtualInterfaces.Count), null, LogLevel.DEBUG);
			return virtualInterfaces;
		}

		private List<CitrixTemplate> GetTemplates(Session session)
		{
			this.Log("GetTemplates", null, LogLevel.DEBUG);
			List<CitrixTemplate> templates = new List<CitrixTemplate>();
			foreach (VM vm in VM.get_all_records(session).Values)
			{
				// Templates carry only their name; the full VM mapping in GetGuests applies only
				// to non-template records.
				if (vm.is_a_template)
				{
					templates.Add(new CitrixTemplate
					{
						Name = vm.name_label
					});
				}
			}
			this.Log(string.Format("{0} templates found", templates.Count), null, LogLevel.DEBUG);
			return templates;
		}

		/// <summary>
		/// Builds one CitrixGuest per non-template VM. Memory and CPU count prefer the live metrics
		/// and fall back to the VM's static settings. Interfaces are attached by uuid from the list
		/// built earlier. Each extra-info source is read in its own try block.
		/// </summary>
		private List<CitrixGuest> GetGuests(Session session, List<CitrixVirtualInterface> virtualInterfaces)
		{
			this.Log("GetGuests", null, LogLevel.DEBUG);
			List<CitrixGuest> guests = new List<CitrixGuest>();
			foreach (VM vm in VM.get_all_records(session).Values)
			{
				if (!vm.is_a_template)
				{
					VM_guest_metrics guestMetrics;
					// A guest whose guest metrics cannot be read is still listed, without the
					// values that come from its guest metrics.
					try
					{
						guestMetrics = VM_guest_metrics.get_record(session, vm.guest_metrics);
					}
					catch (Exception ex)
					{
						this.Log("Unable to connect to guest '" + vm.name_label + "', because " + ex.Message, null, LogLevel.DEBUG);
						guestMetrics = null;
					}
					// The VM metrics read has no try block, so a failure here reaches ScanCitrix
					// and ends the whole scan.
					VM_metrics metrics = VM_metrics.get_record(session, vm.metrics);
					CitrixGuest citrixGuest = new CitrixGuest
					{
						Name = vm.name_label,
						Description = vm.name_description
					};
					// A null metrics record or a zero actual memory falls back to
					// memory_static_max. With memory_actual 0 and memory_static_max 4294967296,
					// Memory becomes 4294967296.
					citrixGuest.Memory = ((metrics == null || metrics.memory_actual == 0L) ? vm.memory_static_max : metrics.memory_actual);
					// CPU count uses the same rule: a null metrics record or zero VCPUs_number
					// falls back to VCPUs_max.
					citrixGuest.CpuCount = ((metrics == null || metrics.VCPUs_number == 0L) ? vm.VCPUs_max : metrics.VCPUs_number);
					citrixGuest.State = vm.power_state.ToString();
					// Without guest metrics, Live and LastUpdated keep their defaults.
					if (guestMetrics != null)
					{
						citrixGuest.Live = guestMetrics.live;
						citrixGuest.LastUpdated = new DateTime?(guestMetrics.last_updated);
					}
					citrixGuest.HvmBootPolicy = vm.HVM_boot_policy;
					citrixGuest.HvmShadowMultiplier = vm.HVM_shadow_multiplier;
					citrixGuest.PciBus = vm.PCI_bus;
					citrixGuest.PvArguments = vm.PV_args;
					citrixGuest.PvBootloader = vm.PV_bootloader;
					citrixGuest.PvBootloaderArguments = vm.PV_bootloader_args;
					citrixGuest.PvKernel = vm.PV_kernel;
					citrixGuest.PvLegacyArguments = vm.PV_legacy_args;
					citrixGuest.PvRamdisk = vm.PV_ramdisk;
					citrixGuest.ActionsAfterCrash = vm.actions_after_crash.ToString();
					citrixGuest.ActionsAfterReboot = vm.actions_after_reboot.ToString();
					citrixGuest.ActionsAfterShutdown = vm.actions_after_shutdown.ToString();
					citrixGuest.HaAlwaysRun = vm.ha_always_run;
					citrixGuest.HaRestartPriority = vm.ha_restart_priority;
					citrixGuest.HardwarePlatformVersion = vm.hardware_platform_version;
					citrixGuest.LastBootedRecord = vm.last_booted_record;
					citrixGuest.MemoryDynamicMax = vm.memory_dynamic_max;
					citrixGuest.MemoryDynamicMin = vm.memory_dynamic_min;
					citrixGuest.MemoryOverhead = vm.memory_overhead;
					citrixGuest.MemoryStaticMax = vm.memory_static_max;
					citrixGuest.MemoryStaticMin = vm.memory_static_min;
					citrixGuest.MemoryTarget = vm.memory_target;
					citrixGuest.Order = vm.order;
					citrixGuest.PowerState = vm.power_state.ToString();
					citrixGuest.ShutdownDelay = vm.shutdown_delay;
					citrixGuest.StartDelay = vm.start_delay;
					citrixGuest.Tags = string.Join(", ", vm.tags);
					citrixGuest.UserVersion = vm.user_version;
					citrixGuest.Version = vm.version;
					citrixGuest.GuestUuid = vm.uuid;
					// Install and start times stay unset when no metrics record was returned.
					if (metrics != null)
					{
						citrixGuest.InstallTime = new DateTime?(metrics.install_time);
						citrixGuest.StartTime = new DateTime?(metrics.start_time);
					}
					this.Log("GetVm '" + citrixGuest.Name + "' found", null, LogLevel.DEBUG);
					citrixGuest.HostUuid = this.GetHostUuid(session, vm);
					List<CitrixVirtualInterface> guestInterfaces = new List<CitrixVirtualInterface>();
					// Each guest interface is the same instance found in the pool's
					// VirtualInterfaces, so a change made through one list shows in the other.
					foreach (XenRef<VIF> vifRef in vm.VIFs)
					{
						CitrixVirtualInterface citrixVirtualInterface = virtualInterfaces.FirstOrDefault((CitrixVirtualInterface vif) => string.Equals(vif.InterfaceUuid, VIF.get_record(session, vifRef).uuid, StringComparison.InvariantCultureIgnoreCase));
						if (citrixVirtualInterface != null)
						{
							guestInterfaces.Add(citrixVirtualInterface);
						}
					}
					citrixGuest.VirtualInterfaces = guestInterfaces;
					this.Log(string.Format("{0} virtual interfaces found", citrixGuest.VirtualInterfaces.Count), null, LogLevel.DEBUG);
					citrixGuest.ExtraInfos = new List<CitrixGuestExtraInfo>();
					try
					{
						// The BIOS "manufacturer" entry, matched without case, is left out.
						citrixGuest.ExtraInfos.AddRange(from biosString in vm.bios_strings
						where !string.Equals(biosString.Key, "manufacturer", StringComparison.InvariantCultureIgnoreCase)
						select new CitrixGuestExtraInfo
						{
							Key = biosString.Key,
							Value = biosString.Value,
							IsCustomField = false
						});
					}
					catch (Exception ex)
					{
						this.Log("Unable to parse BIOS strings: " + ex.Message, null, LogLevel.DEBUG);
					}
					try
					{
						citrixGuest.ExtraInfos.AddRange(from hvmBootParam in vm.HVM_boot_params
						select new CitrixGuestExtraInfo
						{
							Key = hvmBootParam.Key,
							Value = hvmBootParam.Value,
							IsCustomField = false
						});
					}
					catch (Exception ex)
					{
						this.Log("Unable to parse HVM boot params: " + ex.Message, null, LogLevel.DEBUG);
					}
					try
					{
						citrixGuest.ExtraInfos.AddRange(from lastBootCpuFlag in vm.last_boot_CPU_flags
						select new CitrixGuestExtraInfo
						{
							Key = lastBootCpuFlag.Key,
							Value = lastBootCpuFlag.Value,
							IsCustomField = false
						});
					}
					catch (Exception ex)
					{
						this.Log("Unable to parse last booted CPU flag: " + ex.Message, null, LogLevel.DEBUG);
					}
					try
					{
						// Keys starting with "xscontainer-" are marked as custom fields but,
						// unlike in the pool's other configuration, are kept whole.
						citrixGuest.ExtraInfos.AddRange(from otherConfig in vm.other_config
						select new CitrixGuestExtraInfo
						{
							Key = otherConfig.Key,
							Value = otherConfig.Value,
							IsCustomField = otherConfig.Key.StartsWith("xscontainer-", StringComparison.InvariantCultureIgnoreCase)
						});
					}
					catch (Exception ex)
					{
						this.Log("Unable to parse other config: " + ex.Message, null, LogLevel.DEBUG);
					}
					try
					{
						// The platform "nx" entry, matched without case, is left out.
						citrixGuest.ExtraInfos.AddRange(from platformConfig in vm.platform
						where !string.Equals(platformConfig.Key, "nx", StringComparison.InvariantCultureIgnoreCase)
						select new CitrixGuestExtraInfo
						{
							Key = platformConfig.Key,
							Value = platformConfig.Value,
							IsCustomField = false
						});
					}
					catch (Exception ex)
					{
						this.Log("Unable to parse platform config: " + ex.Message, null, LogLevel.DEBUG);
					}
					try
					{
						citrixGuest.ExtraInfos.AddRange(from xenStoreVariable in vm.xenstore_data
						select new CitrixGuestExtraInfo
						{
							Key = xenStoreVariable.Key,
							Value = xenStoreVariable.Value,
							IsCustomField = false
						});
					}
					catch (Exception ex)
					{
						this.Log("Unable to parse XenStore variables: " + ex.Message, null, LogLevel.DEBUG);
					}
					citrixGuest.VirtualBlockDevices = new List<CitrixVirtualBlockDevice>();
					foreach (XenRef<VBD> vbdRef in vm.VBDs)
					{
						VBD vbd = VBD.get_record(session, vbdRef);
						if (vbd != null)
						{
							// Key-value maps are flattened to "key = value" pairs joined by ", ",
							// so {"weight":"5"} is stored as "weight = 5".
							citrixGuest.VirtualBlockDevices.Add(new CitrixVirtualBlockDevice
							{
								Bootable = vbd.bootable,
								CurrentlyAttached = vbd.currently_attached,
								Device = vbd.device,
								Empty = vbd.empty,
								Mode = vbd.mode.ToString(),
								QosAlgorithmParameters = string.Join(", ", vbd.qos_algorithm_params.Select((KeyValuePair<string, string> algorithmParameter) => algorithmParameter.Key + " = " + algorithmParameter.Value).ToArray<string>()),
								QosAlgorithmType = vbd.qos_algorithm_type,
								QosSupportedAlgorithms = string.Join(", ", vbd.qos_supported_algorithms),
								RuntimeProperties = string.Join(", ", vbd.runtime_properties.Select((KeyValuePair<string, string> runtimeProperty) => runtimeProperty.Key + " = " + runtimeProperty.Value).ToArray<string>()),
								StatusCode = vbd.status_code,
								StatusDetails = vbd.status_detail,
								StorageLock = vbd.storage_lock,
								Type = vbd.type.ToString(),
								Unpluggable = vbd.unpluggable,
								UserDevice = vbd.userdevice,
								VirtualBlockDeviceUuid = vbd.uuid
							});
						}
					}
					this.Log(string.Format("{0} block devices found", citrixGuest.VirtualBlockDevices.Count), null, LogLevel.DEBUG);
					guests.Add(citrixGuest);
				}
			}
			return guests;
		}

		/// <summary>
		/// Tries the host the VM is resident on first and falls back to its affinity host only when
		/// that lookup throws. When both throw, it logs the failure and returns an empty string,
		/// which matches no host in AddGuestsToHosts.
		/// </summary>
		private string GetHostUuid(Session session, VM vm)
		{
			Host host;
			try
			{
				host = Host.get_record(session, vm.resident_on);
				return host.uuid;
			}
			catch
			{
				try
				{
					host = Host.get_record(session, vm.affinity);
					return host.uuid;
				}
				catch
				{
				}
			}
			this.Log("Unable to determine host for VM '" + vm.name_label + "'", null, LogLevel.DEBUG);
			return string.Empty;
		}

		/// <summary>
		/// Gives each host the storages whose HostUuids contain its uuid (compared without case).
		/// Each matching storage is passed through CitrixStorage.Clone per host, so a shared
		/// repository appears under every host that has a block device for it.
		/// </summary>
		private void AddStoragesToHosts(ref List<CitrixHost> hosts, List<CitrixStorage> storages)
		{
			foreach (CitrixHost citrixHost in hosts)
			{
				citrixHost.Storages = (from m in storages
				where (from cs in m.HostUuids
				where string.Equals(citrixHost.HostUuid, cs, StringComparison.InvariantCultureIgnoreCase)
				select cs).Any<string>()
				select m).Select(new Func<CitrixStorage, CitrixStorage>(CitrixStorage.Clone)).ToList<CitrixStorage>();
				this.Log(string.Format("{0} storages added to host '{1}'", citrixHost.Storages.Count, citrixHost.Name), null, LogLevel.DEBUG);
			}
		}

		/// <summary>
		/// Assigns guests by host uuid without case. A guest with an empty HostUuid matches no host
		/// that has a uuid, so it is listed under no host. The same guest instances are also
		/// referenced by appliances.
		/// </summary>
		private void AddGuestsToHosts(ref List<CitrixHost> hosts, List<CitrixGuest> guests)
		{
			foreach (CitrixHost citrixHost in hosts)
			{
				citrixHost.Guests = (from m in guests
				where string.Equals(citrixHost.HostUuid, m.HostUuid, StringComparison.InvariantCultureIgnoreCase)
				select m).ToList<CitrixGuest>();
				this.Log(string.Format("{0} guests added to host '{1}'", citrixHost.Guests.Count, citrixHost.Name), null, LogLevel.DEBUG);
			}
		}

		/// <summary>
		/// Each network links to the physical and virtual interface objects already built, by uuid,
		/// resolving every reference with one server call per comparison. Blacklisted physical
		/// interfaces are absent from its list, while virtual interfaces always appear, at most
		/// with a null MAC.
		/// </summary>
		private List<CitrixNetwork> GetNetworks(Session session, List<CitrixPhysicalInterface> physicalInterfaces, List<CitrixVirtualInterface> virtualInterfaces)
		{
			this.Log("GetNetworks", null, LogLevel.DEBUG);
			List<CitrixNetwork> networks = new List<CitrixNetwork>();
			foreach (Network network in Network.get_all_records(session).Values)
			{
				CitrixNetwork citrixNetwork = new CitrixNetwork
				{
					Name = network.name_label,
					Description = network.name_description,
					Bridge = network.bridge,
					Mtu = network.MTU,
					Tags = string.Join(", ", network.tags)
				};
				this.Log("GetNetwork '" + citrixNetwork.Name + "' found", null, LogLevel.DEBUG);
				List<CitrixPhysicalInterface> networkPhysicalInterfaces = new List<CitrixPhysicalInterface>();
				foreach (XenRef<PIF> pifRef in network.PIFs)
				{
					CitrixPhysicalInterface citrixPhysicalInterface = physicalInterfaces.FirstOrDefault((CitrixPhysicalInterface pif) => string.Equals(pif.InterfaceUuid, PIF.get_record(session, pifRef).uuid, StringComparison.InvariantCultureIgnoreCase));
					if (citrixPhysicalInterface != null)
					{
						networkPhysicalInterfaces.Add(citrixPhysicalInterface);
					}
				}
				citrixNetwork.PhysicalInterfaces = networkPhysicalInterfaces;
				this.Log(string.Format("{0} physical interfaces found", citrixNetwork.PhysicalInterfaces.Count), null, LogLevel.DEBUG);
				List<CitrixVirtualInterface> networkVirtualInterfaces = new List<CitrixVirtualInterface>();
				foreach (XenRef<VIF> vifRef in network.VIFs)
				{
					CitrixVirtualInterface citrixVirtualInterface = virtualInterfaces.FirstOrDefault((CitrixVirtualInterface vif) => string.Equals(vif.InterfaceUuid, VIF.get_record(session, vifRef).uuid, StringComparison.InvariantCultureIgnoreCase));
					if (citrixVirtualInterface != null)
					{
						networkVirtualInterfaces.Add(citrixVirtualInterface);
					}
				}
				citrixNetwork.VirtualInterfaces = networkVirtualInterfaces;
				this.Log(string.Format("{0} virtual interfaces found", citrixNetwork.VirtualInterfaces.Count), null, LogLevel.DEBUG);
				networks.Add(citrixNetwork);
			}
			return networks;
		}

		/// <summary>
		/// A guest belongs to an appliance when the uuid of any VM reference on the appliance
		/// equals its GuestUuid. The references are resolved again for each guest tested. Templates
		/// are not in the guest list, so they never appear as members.
		/// </summary>
		private List<CitrixAppliance> GetAppliances(Session session, List<CitrixGuest> guests)
		{
			this.Log("GetAppliances", null, LogLevel.DEBUG);
			List<CitrixAppliance> appliances = new List<CitrixAppliance>();
			foreach (VM_appliance vm_appliance in VM_appliance.get_all_records(session).Values)
			{
				CitrixAppliance citrixAppliance = new CitrixAppliance
				{
					Name = vm_appliance.name_label,
					Description = vm_appliance.name_description,
					Guests = guests.Where((CitrixGuest e) => vm_appliance.VMs.Any((XenRef<VM> vm) => string.Equals(VM.get_record(session, vm.opaque_ref).uuid, e.GuestUuid, StringComparison.InvariantCultureIgnoreCase))).ToList<CitrixGuest>()
				};
				appliances.Add(citrixAppliance);
			}
			this.Log(string.Format("{0} appliances found", appliances.Count), null, LogLevel.DEBUG);
			return appliances;
		}

		/// <summary>
		/// Every call in this class passes a null exception and the DEBUG level, so all messages go
		/// to the SA_SPECIFIC section at debug level.
		/// </summary>
		private void Log(string message, Exception ex = null, LogLevel logLevel = LogLevel.DEBUG)
		{
			Logging.LogSection(LogSection.SA_SPECIFIC, logLevel, ex, message);
		}
	}
}
