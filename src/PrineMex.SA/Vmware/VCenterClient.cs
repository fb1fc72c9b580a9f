/*
 * Connects to a VMware SDK endpoint over HTTPS with the VMware.Vim client and maps its managed
 * entities into the program's inventory objects. Both public scans share one pipeline: datastores,
 * then virtual machines (enriched with locally gathered IP info and the caller's subnets), then
 * hosts, which link to those datastores and VMs by managed-object key. The vCenter scan then
 * builds folders, datastore clusters, host clusters and datacenters on top of those dictionaries.
 * Each stage returns a case-insensitive dictionary keyed by managed-object reference value, so
 * later stages look up earlier results instead of querying again. Connect and scan failures are
 * wrapped in different VCenterScanException kinds, and the session is disconnected after a
 * successful scan and after a failed one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.ISA.Vmware;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using VMware.Vim;
using Datastore = PrineMex.Domain.vCenter.Datastore;
using Folder = PrineMex.Domain.vCenter.Folder;
using Snapshot = PrineMex.Domain.vCenter.Snapshot;
using VirtualMachine = PrineMex.Domain.vCenter.VirtualMachine;

namespace PrineMex.SA.Vmware
{
    public partial class VCenterClient : IVCenterClient
    {
        /// <summary>
        /// Used only by GetHost, to turn a host's boot time into an uptime in seconds.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;

        #region Constructor

        public VCenterClient(IDateTimeService dateTimeService)
        {
            // Rejected here, so GetHost can call it without a null check.
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        #endregion

        #region Scanning

        /// <summary>
        /// Returns a VCenter holding the endpoint's product info and one DataCenter per datacenter.
        /// The mapping order is fixed by what each stage looks up: hosts need datastores and VMs,
        /// host clusters need hosts, and datacenters need all of them plus the folder tree.
        /// ipv4AndMasks is only passed on to the VM mapping, where it decides which VM address is
        /// preferred.
        /// </summary>
        public VCenter ScanVCenter(string username, string password, string ipAddress,
            List<IPv4AndMask> ipv4AndMasks = null)
        {
            VCenter asset = null;
            // ServicePointManager is static, so this callback and the protocol flags below apply
            // to every later HTTPS connection in the process, not just this client.
            ServicePointManager.ServerCertificateValidationCallback = Validate;
            // The OR-assignment adds TLS 1.1 and 1.2 to whatever protocols are already enabled,
            // without removing any.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var vimClient = new VimClientImpl();
            try
            {
                var url = "https://" + ipAddress + "/sdk";
                LogInfo("Connecting to: " + url);
                vimClient.Connect(url);
                LogInfo("Connected");
                LogInfo("Login with username: " + username + " and password");
                vimClient.Login(username, password);
                LogInfo("Logged in");
            }
            catch (Exception ex)
            {
                // Only the message of the connect or login failure is carried into the new
                // exception.
                throw VCenterScanException.FailedToConnect(ex.Message);
            }

            try
            {
                // The local IP table is read before the VMs are mapped, because GetVirtualMachine
                // uses it to find a VM's address by name or MAC.
                var storages = GetIpInfo();
                var stores = GetDatastores(vimClient);
                var vms = GetVirtualMachines(vimClient, storages, ipv4AndMasks);
                // Hosts receive the same datastore and VM dictionaries, so a host's lists hold the
                // objects already built, not copies.
                var esxis = GetEsxis(vimClient, stores, vms);
                var folders = GetFolders(vimClient);
                LogInfo("Getting DatastoreClusters from vCenter");
                var clusters = GetAll<StoragePod>(vimClient);
                // DistinctBy drops repeated keys first, because ToDictionary throws on a duplicate
                // key. The ?? gives an empty dictionary when GetAll returns null.
                var datastoreClusters = clusters?.Select(c => GetDatastoreCluster(c, stores)).DistinctBy(x => x.InternalKey)
                                       .ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? new Dictionary<string, DatastoreCluster>(0);

                LogInfo("Getting EsxiClusters from vCenter");
                var computeResources = GetAll<ClusterComputeResource>(vimClient);
                // Mapped after the hosts because each cluster looks up its member hosts in esxis.
                var esxiClusters = computeResources?.Select(r => GetClusterComputeResource(r, esxis)).DistinctBy(x => x.InternalKey)
                                      .ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? new Dictionary<string, EsxiCluster>(0);

                LogInfo("Getting DataCenters from vCenter");
                var datacenters = GetAll<Datacenter>(vimClient);
                // Datacenters come last, since each one is built from the stores, datastore
                // clusters, folder tree, hosts and host clusters gathered above.
                var dataCenters = datacenters?.Select(d => GetDatacenter(d, stores, datastoreClusters, folders, esxis, esxiClusters)).DistinctBy(x => x.InternalKey)
                                      .ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? new Dictionary<string, DataCenter>(0);

                LogInfo("Getting Product info from vCenter");
                // Product info comes from the About data of the endpoint this client is connected
                // to.
                var productInfo = GetProductInfo(vimClient.ServiceContent.About);

                // All data needed is already mapped, so the session is closed before the result is
                // built.
                vimClient.Disconnect();
                LogInfo("Disconnected");

                asset = new VCenter
                {
                    ProductInfo = productInfo,
                    Datacenters = dataCenters.Select(e => e.Value).ToList()
                };
            }
            catch (Exception ex)
            {
                // The session is also closed when a mapping step throws, then the message is
                // rewrapped as a scan failure.
                vimClient.Disconnect();
                LogInfo("Disconnected");
                throw VCenterScanException.FailedToScan(ex.Message);
            }

            // Stays null only if an exception escapes, so a normal return always carries an
            // object.
            return asset;
        }

        /// <summary>
        /// Runs the same connect, datastore, VM and host steps as ScanVCenter but stops after the
        /// hosts. It returns the first host in the dictionary, or null when there are none. With
        /// several hosts only one is returned, and which one depends on dictionary enumeration
        /// order.
        /// </summary>
        public Esxi ScanEsxi(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasks = null)
        {
            ServicePointManager.ServerCertificateValidationCallback = Validate;
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var vimClient = new VimClientImpl();
            try
            {
                var url = "https://" + ipAddress + "/sdk";
                LogInfo("Connecting to: " + url + ".");
                vimClient.Connect(url);
                LogInfo("Connected");
                LogInfo("Login with username: " + username + " and password");
                vimClient.Login(username, password);
                LogInfo("Logged in");
            }
            catch (Exception ex)
            {
                throw VCenterScanException.FailedToConnect(ex.Message);
            }

            Dictionary<string, Esxi> esxis;
            try
            {
                var storages = GetIpInfo();
                var stores = GetDatastores(vimClient);
                var vms = GetVirtualMachines(vimClient, storages, ipv4AndMasks);
                esxis = GetEsxis(vimClient, stores, vms);
                vimClient.Disconnect();
                LogInfo("Disconnected");
            }
            catch (Exception ex)
            {
                vimClient.Disconnect();
                LogInfo("Disconnected");
                throw VCenterScanException.FailedToScan(ex.Message);
            }

            // Only the first value is taken, so any other hosts the endpoint reported are dropped.
            return esxis?.Select(e => e.Value).FirstOrDefault();
        }

        #endregion

        #region Core Logic

        /// <summary>
        /// An empty list stands in for a null result, so GetVirtualMachine can use Count and Where
        /// on it without checks.
        /// </summary>
        private List<IPInfo> GetIpInfo()
        {
            LogInfo("Getting IP info...");
            return IPInfo.GetIpInfo() ?? new List<IPInfo>(0);
        }

        /// <summary>
        /// Builds a key-to-Folder dictionary first, then turns it into a map from a parent id to
        /// its direct child folders, which GetDatacenter walks.
        /// </summary>
        private Dictionary<string, List<Folder>> GetFolders(VimClient vimClient)
        {
            LogInfo("Getting Folders from vCenter");
            var rawFolders = GetAll<VMware.Vim.Folder>(vimClient);
            var folders = rawFolders?.Select(GetFolder).DistinctBy(x => x.InternalKey)
                              .ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? new Dictionary<string, Folder>(0);

            LogInfo("Getting folder-to-children structure");
            return CreateFolderToChildrenDictionary(folders);
        }

        private Dictionary<string, VirtualMachine> GetVirtualMachines(VimClient vimClient, List<IPInfo> storages, List<IPv4AndMask> ipv4AndMasks)
        {
            LogInfo("Getting VirtualMachines from vCenter");
            var virtualMachines = GetAll<VMware.Vim.VirtualMachine>(vimClient);
            // VMs whose managed-object key differs only in case count as one, because of the
            // case-insensitive comparer.
            var vms = virtualMachines?.Select(x => GetVirtualMachine(x, storages, ipv4AndMasks)).DistinctBy(x => x.InternalKey)
                               .ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? new Dictionary<string, VirtualMachine>(0);
            return vms;
        }

        private Dictionary<string, Datastore> GetDatastores(VimClient vimClient)
        {
            LogInfo("Getting Datastores from vCenter");
            var rawDatastores = GetAll<VMware.Vim.Datastore>(vimClient);
            var stores = rawDatastores?.Select(x => GetDatastore(x)).DistinctBy(x => x.InternalKey)
                            .ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? new Dictionary<string, Datastore>(0);
            return stores;
        }

        private Dictionary<string, Esxi> GetEsxis(VimClient vimClient, Dictionary<string, Datastore> stores, Dictionary<string, VirtualMachine> vms)
        {
            LogInfo("Getting ESXi from vCenter");
            var hostSystems = GetAll<HostSystem>(vimClient);
            // GetHost is an instance call, unlike the other mappers, because it reads
            // _dateTimeService.
            var esxis = hostSystems?.Select(h => GetHost(h, stores, vms))
                            .DistinctBy(x => x.InternalKey)
                            .ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase) ?? new Dictionary<string, Esxi>(0);

            return esxis;
        }

        #endregion

        #region Mapping

        /// <summary>
        /// Asks the client for every entity view of type T, with no starting entity, filter or
        /// property list. OfType&lt;T&gt; keeps only views of that type. A null reply gives null,
        /// which every caller replaces with an empty dictionary.
        /// </summary>
        private static IEnumerable<T> GetAll<T>(VimClient client)
        {
            var baseViews = client.FindEntityViews(typeof(T), null, null, null);
            
            return baseViews?.OfType<T>();
        }

        /// <summary>
        /// Returns null for a null datacenter. Datastores are split into plain stores and datastore
        /// clusters. When clusters is given, a cluster is attached if any of its members is one of
        /// this datacenter's stores, and any store that belongs to any cluster is left out of the
        /// plain list. Example: the datacenter references ds1 and ds2, and cluster p1 holds ds2, so
        /// DatastoreClusters is [p1] and Datastores is [ds1]. Hosts and host clusters are found
        /// through the datacenter's host folder subtree.
        /// </summary>
        private static DataCenter GetDatacenter(Datacenter d, IReadOnlyDictionary<string, Datastore> dStores, Dictionary<string, DatastoreCluster> clusters, Dictionary<string, List<Folder>> folders, Dictionary<string, Esxi> esxis, Dictionary<string, EsxiCluster> esxiClusters)
        {
            if (d == null)
            {
                return null;
            }

            var datastores = new List<Datastore>();
            var datastoreClusters = new List<DatastoreCluster>();

            if (clusters == null)
            {
                if (dStores != null)
                {
                    // Stores the datacenter references but the scan never mapped are skipped, not
                    // looked up.
                    datastores.AddRange(d.Datastore?.Where(x => dStores.ContainsKey(x.Value)).Select(x => dStores[x.Value]) ?? new Datastore[0]);
                }
            }
            else
            {
                if (dStores != null)
                {
                    // Keys come from the clusters of every datacenter, so a store in any cluster
                    // is excluded below, even a cluster found elsewhere.
                    var clusterStores = clusters.Values.SelectMany(c => c.Datastores).Select(ds => ds.InternalKey).ToArray();
                    var directStores = d.Datastore?.Where(x => dStores.ContainsKey(x.Value)).Select(x => dStores[x.Value]).ToList() ?? new List<Datastore>(0);

                    foreach (var cluster in clusters.Values)
                    {
                        foreach (var store in cluster.Datastores)
                        {
                            // Compares Datastore objects that both lists took from the same
                            // dStores dictionary.
                            if (directStores.Contains(store))
                            {
                                datastoreClusters.Add(cluster);
                                // The break stops after the first matching store, so a cluster is
                                // added at most once.
                                break;
                            }
                        }
                    }
                    datastores.AddRange(d.Datastore?.Where(x => dStores.ContainsKey(x.Value) && !clusterStores.Contains(x.Value))
                        .Select(x => dStores[x.Value]) ?? new Datastore[0]);
                }
            }

            Folder parentFolder = null;
            // The folder map holds an entry for a datacenter id because the root-folder branch of
            // CreateFolderToChildrenDictionary keys every child of the root folder. The entry
            // lists the folders whose parent is the datacenter, and the loop picks the one
            // matching HostFolder.
            if (d.MoRef != null && folders.ContainsKey(d.MoRef.Value))
            {
                foreach (var folder in folders[d.MoRef.Value])
                {
                    if (string.Equals(folder.InternalKey, d.HostFolder?.Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        parentFolder = folder;
                        break;
                    }
                }
            }

            var hosts = new List<Esxi>();
            var hostClusters = new List<EsxiCluster>();
            if (parentFolder != null)
            {
                // Holds the host folder and all its descendant folders, in depth-first order.
                var childFolder = GetChildFolders(parentFolder, folders).ToList();
                // Collects the ids listed under the "Folder" child type of each folder in that
                // subtree. A host is kept when its parent id is one of them.
                var childFolderIds = childFolder.SelectMany(fo => fo.ChildEntities.ContainsKey("Folder") ? fo.ChildEntities["Folder"] : new List<string>(0)).ToList();
                hosts.AddRange(esxis.Values.Where(e => e.ParentFolder != null && childFolderIds.Contains(e.ParentFolder)));

                // Same idea for ids under the "ClusterComputeResource" child type. This sequence
                // is lazy and is re-enumerated for each cluster tested below.
                var esxiClusterIds = childFolder.SelectMany(fo => fo.ChildEntities.ContainsKey("ClusterComputeResource") ? fo.ChildEntities["ClusterComputeResource"] : new List<string>(0));

                hostClusters.AddRange(esxiClusters.Values.Where(e => esxiClusterIds.Contains(e.InternalKey)));
            }

            // A datacenter without MoRef gets a fresh GUID key, which stays unique but matches no
            // reference from other entities.
            var result = new DataCenter
            {
                InternalKey = d.MoRef?.Value ?? Guid.NewGuid().ToString(),
                Name = d.Name,
                Datastores = datastores,
                DatastoreClusters = datastoreClusters,
                Hosts = hosts,
                HostClusters = hostClusters
            };
            return result;
        }

        /// <summary>
        /// Recursive, depth-first: the descendants come first and the folder itself is appended
        /// last. Example: A has child B and B has child C, so the result is [C, B, A]. It is
        /// evaluated lazily, and the caller's ToList runs it.
        /// </summary>
        private static IEnumerable<Folder> GetChildFolders(Folder folder, Dictionary<string, List<Folder>> folders)
        {
            var childFolders = folders[folder.InternalKey].SelectMany(f => GetChildFolders(f, folders));
            return childFolders.Append(folder);
        }

        /// <summary>
        /// Summary supplies the key, flags and a single VmwareDisk with capacity and free space.
        /// Info supplies the size limits and timestamp. With no Summary, no InternalKey or Disks
        /// are assigned. A null source gives null.
        /// </summary>
        private static Datastore GetDatastore(VMware.Vim.Datastore source)
        {
            if (source == null)
            {
                return null;
            }

            var datastore = new Datastore();
            var disk = new List<VmwareDisk>();
            var s = source.Summary;
            var i = source.Info;

            if (s != null)
            {
                datastore.InternalKey = s.Datastore?.Value ?? Guid.NewGuid().ToString();
                datastore.Uncommitted = s.Uncommitted;
                datastore.Accessible = s.Accessible;
                datastore.MultipleHostAccess = s.MultipleHostAccess;
                datastore.Type = s.Type;
                datastore.MaintenanceMode = s.MaintenanceMode;

                var vmwareDisk = new VmwareDisk
                {
                    Name = s.Name,
                    Url = s.Url,
                    TotalSpace = s.Capacity,
                    FreeSpace = s.FreeSpace
                };
                disk.Add(vmwareDisk);
                datastore.Disks = disk;
            }

            if (i != null)
            {
                datastore.MaxFileSize = i.MaxFileSize;
                datastore.MaxVirtualDiskCapacity = i.MaxVirtualDiskCapacity;
                datastore.Timestamp = i.Timestamp;
            }

            return datastore;
        }

        /// <summary>
        /// Fills identity, memory, snapshots, names, addresses and MACs from Summary, Guest and
        /// Config. Each part is skipped when its source is null. The IPv4 address is chosen in
        /// stages, and each later stage runs only if an earlier one left it unsuitable: guest
        /// report, then a NIC in the caller's subnets, then a name lookup matched against the local
        /// IP table, then a MAC lookup in that table.
        /// </summary>
        private static VirtualMachine GetVirtualMachine(VMware.Vim.VirtualMachine source, List<IPInfo> storages, List<IPv4AndMask> ipv4AndMasks)
        {
            if (source == null)
            {
                return null;
            }

            var s = source.Summary;
            var guest = source.Guest;
            var config = source.Config;

            var result = new VirtualMachine
            {
                EsxiKey = source.Runtime?.Host?.Value,
                AssetType = AssetTypes.VMwareVM,
                IsRunning = source.Runtime?.PowerState.ToString(),
                Snapshots = source.Snapshot?.RootSnapshotList?.Select(GetSnapshot).ToList() ?? new List<Snapshot>(0)
            };

            if (s != null)
            {
                result.InternalKey = s.Vm?.Value ?? Guid.NewGuid().ToString();
                result.BootTime = s.Runtime?.BootTime;
                result.UnsharedStorage = s.Storage?.Unshared;

                // The summary's memory size is preferred. The config hardware value is used only
                // when the summary gives none.
                var memSize = s.Config?.MemorySizeMB ?? config?.Hardware?.MemoryMB;
                // The integer is widened to decimal, and a missing value stays null instead of
                // becoming 0.
                result.MemorySizeMb = memSize.HasValue ? (decimal?)memSize.GetValueOrDefault() : null;
                result.NumEthernetCards = s.Config?.NumEthernetCards;
                result.NumVirtualDisks = s.Config?.NumVirtualDisks;
            }

            if (guest != null)
            {
                // Despite the variable name, this holds a name: the guest's host name, or else the
                // DNS host name of the first IP stack that has both route and DNS config.
                var ipAddress = guest.HostName ??
                                guest.IpStack?.Where(x => x.IpRouteConfig != null && x.DnsConfig != null)
                                    .Select(x => x.DnsConfig.HostName).FirstOrDefault();
                result.Ipv4Address = guest.IpAddress;

                if (!string.IsNullOrWhiteSpace(ipAddress))
                {
                    // Keeps the label before the first dot, so "web01.corp.local" gives HostName
                    // "web01".
                    result.HostName = ipAddress.Contains(".") ? ipAddress.Split('.')[0] : ipAddress;
                }

                if (result.HostName?.ToLowerInvariant() == "localhost")
                {
                    result.HostName = null;
                }

                // Domain and FQDN are derived only from a name that does not parse as an IP
                // address literal.
                if (!string.IsNullOrWhiteSpace(ipAddress) && !IPAddress.TryParse(ipAddress, out var _))
                {
                    // Splitting into at most two parts keeps everything after the first dot:
                    // "web01.corp.local" gives "corp.local". A dotless name gives an empty domain,
                    // so Fqdn stays null.
                    result.DomainName = ipAddress.Contains(".") ? ipAddress.Split(new[] { '.' }, 2)[1] : string.Empty;
                    result.Fqdn = !string.IsNullOrWhiteSpace(result.DomainName) ? ipAddress : null;
                }

                result.ToolsVersion = guest.ToolsVersion;
                result.ToolsStatus = StatusMapper.SetToolsStatus(guest.ToolsStatus.ToString());
                result.ToolsRunningStatus = StatusMapper.SetToolsRunningStatus(guest.ToolsRunningStatus);
                result.ToolsVersionStatus = StatusMapper.SetToolsVersionStatus(guest.ToolsVersionStatus);

                var networkDevices = new List<VmwareGuestNetwork>();

                if (guest.Net != null)
                {
                    networkDevices.AddRange(guest.Net.Select(GetVmwareGuestNetwork).ToList());
                }

                if (networkDevices.Count != 0)
                {
                    result.NetworkDevices = networkDevices;
                    // Only devices that report a MAC add an asset MAC entry.
                    result.AssetMacAddresses = networkDevices.Where(nw => nw.Mac != null).Select(n => n.AssetMac)
                        .ToList();
                    // The first device's MAC is the default; the subnet loop below may replace it.
                    result.MacAddress = networkDevices.Select(nw => nw.Mac).FirstOrDefault();

                    foreach (var networkDevice in networkDevices)
                    {
                        if (string.IsNullOrEmpty(networkDevice.IpAddress))
                        {
                            continue;
                        }

                        var ip = networkDevice.IpAddress;
                        // Picks the first NIC whose address lies in one of the caller's subnets.
                        // When the guest's reported address is link-local, it instead picks the
                        // first NIC with any address. Either way the MAC and IPv4 are taken
                        // together from that NIC.
                        if (IPAddress.Parse(ip).FindIpAddressInSubnetOfIpAddresses(ipv4AndMasks) != null ||
                            IpTools.IsLinkLocal(result.Ipv4Address))
                        {
                            result.MacAddress = networkDevice.Mac;
                            result.Ipv4Address = ip;
                            break;
                        }
                    }
                }

                // Reached when the chosen address is still outside the caller's subnets. The FQDN
                // or host name is then resolved, and a match in the local IP table replaces both
                // MAC and address.
                if (result.Ipv4Address.FindIpAddressInSubnetOfIpAddresses(ipv4AndMasks) == null)
                {
                    var ipAddressForFqdnOrHostName =
                        IpTools.GetIpAddressForFqdnOrHostName(result.Fqdn, result.HostName);

                    if (!string.IsNullOrWhiteSpace(ipAddressForFqdnOrHostName))
                    {
                        // Distinct removes repeated entries before the first match is taken.
                        var ipInfos = storages.Where(x => x.IpAddress == ipAddressForFqdnOrHostName)
                            .Distinct().ToList();
                        if (ipInfos.Count > 0)
                        {
                            result.MacAddress = ipInfos[0].MacAddress;
                            result.Ipv4Address = ipInfos[0].IpAddress;
                        }
                    }
                }
            }

            if (config != null)
            {
                // Guest values win whenever a guest object exists, even if its own fields are
                // empty; config values are used only when there is no guest object.
                result.GuestId = guest != null ? guest.GuestId : config.GuestId;
                result.GuestFullName = guest != null ? guest.GuestFullName : config.GuestFullName;
                result.Version = config.Version;
                // A VM without a configured name is labelled "vm".
                result.ConfigName = config.Name ?? "vm";
                result.NumCpu = config.Hardware?.NumCPU;
                result.Uuid = config.Uuid;
                result.InstanceUuid = config.InstanceUuid;
                // When the guest reported no NICs, MACs are read from the virtual Ethernet cards
                // in the hardware config instead.
                if (result.NetworkDevices.Count == 0)
                {
                    var hardwareDevices = config.Hardware?.Device;
                    if (hardwareDevices != null)
                    {
                        var assetMacs = new List<AssetMacAddress>();
                        foreach (var device in hardwareDevices)
                        {
                            if (device is VirtualEthernetCard card)
                            {
                                // MACs are uppercased, and blank ones are skipped, so every entry
                                // added has a value.
                                var mac = card.MacAddress?.ToUpperInvariant();
                                if (!string.IsNullOrWhiteSpace(mac))
                                {
                                    assetMacs.Add(new AssetMacAddress { Mac = mac });
                                }
                            }
                        }
                        result.AssetMacAddresses = assetMacs;
                        result.MacAddress = assetMacs.Select(a => a.Mac).FirstOrDefault();
                    }
                }
            }

            // Last resort: with no address yet but a known MAC, the local IP table is searched by
            // MAC. The host name is filled only if nothing set it earlier.
            if (storages.Count > 0 && string.IsNullOrWhiteSpace(result.Ipv4Address) &&
                !string.IsNullOrWhiteSpace(result.GetMacAddress))
            {
                var foundIp = IPInfo.GetIpInfo(storages, result.GetMacAddress);

                if (foundIp != null)
                {
                    // A found entry without an address stores an empty string, not null.
                    result.Ipv4Address = foundIp.IpAddress ?? string.Empty;

                    if (string.IsNullOrWhiteSpace(result.HostName))
                    {
                        result.HostName = foundIp.HostName;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null host. Datastores and VMs are linked by key from the dictionaries
        /// built earlier; references not in them are dropped. Product info comes from Config, or
        /// from the summary config when Config is null, and Version copies its FullName.
        /// </summary>
        private Esxi GetHost(HostSystem host, IReadOnlyDictionary<string, Datastore> stores, IReadOnlyDictionary<string, VirtualMachine> vms)
        {
            if (host == null)
            {
                return null;
            }

            var hardware = host.Hardware;
            var innerHardware = host.Summary?.Hardware;
            var summaryConfig = host.Summary?.Config;
            var config = host.Config;
            var runtime = host.Runtime;

            var esxi = new Esxi
            {
                InternalKey = host.Summary?.Host?.Value ?? Guid.NewGuid().ToString(),
                ParentFolder = host.Parent?.Value,
                ManagementServerIp = host.Summary?.ManagementServerIp,
                Datastores = host.Datastore?.Where(x => stores.ContainsKey(x.Value)).Select(x => stores[x.Value]).ToList() ??
                             new List<Datastore>(0)
            };

            if (config != null)
            {
                esxi.ProductInfo = GetProductInfo(config.Product);
                esxi.AdminDisabled = config.AdminDisabled;

                var networkInfo = config.Network;
                if (networkInfo != null)
                {
                    esxi.DefaultGateway = networkInfo.IpRouteConfig?.DefaultGateway;

                    if (networkInfo.DnsConfig != null)
                    {
                        esxi.DnsAddresses = string.Join(",", networkInfo.DnsConfig.Address?.Select(x => x).ToArray() ?? new string[0]);
                        esxi.DomainName = networkInfo.DnsConfig.DomainName;
                        esxi.Dhcp = networkInfo.DnsConfig.Dhcp;
                        esxi.Hostname = networkInfo.DnsConfig.HostName;
                    }

                    // Physical NICs, virtual NICs and console NICs go into one list, which is
                    // stored only when it holds at least one device.
                    var networkDevices = new List<VmwareNetwork>();

                    if (networkInfo.Pnic != null)
                    {
                        networkDevices.AddRange(networkInfo.Pnic.Select(GetVmwareNetwork).ToList());
                    }

                    if (networkInfo.Vnic != null)
                    {
                        networkDevices.AddRange(networkInfo.Vnic.Select(GetVmwareNetwork).ToList());
                    }

                    if (networkInfo.ConsoleVnic != null)
                    {
                        networkDevices.AddRange(networkInfo.ConsoleVnic.Select(GetVmwareVConsoleNetwork).ToList());
                    }

                    if (networkDevices.Count != 0)
                    {
                        esxi.NetworkDevices = networkDevices;
                    }
                }
            }
            else if (summaryConfig != null)
            {
                esxi.ProductInfo = GetProductInfo(summaryConfig.Product);
            }

            if (hardware != null)
            {
                var cpuPackages = hardware.CpuPkg;
                var cpuPackagesDescriptions = string.Empty;
                if (cpuPackages != null)
                {
                    // CPU package descriptions are comma-joined; with no packages the value stays
                    // an empty string.
                    cpuPackagesDescriptions = string.Join(",", cpuPackages.Select(pack => pack.Description).ToArray());
                }

                // The summary hardware fields are copied only when both Hardware and
                // Summary.Hardware are present.
                if (innerHardware != null)
                {
                    esxi.Vendor = innerHardware.Vendor;
                    esxi.Model = innerHardware.Model;
                    esxi.Uuid = innerHardware.Uuid;
                    esxi.MemorySize = innerHardware.MemorySize;
                    esxi.CpuModel = innerHardware.CpuModel;
                    esxi.CpuMhz = innerHardware.CpuMhz;
                    esxi.NumCpuPackages = innerHardware.NumCpuPkgs;
                    esxi.CpuPackagesDescriptions = cpuPackagesDescriptions;
                    esxi.NumCpuCores = innerHardware.NumCpuCores;
                    esxi.NumCpuThreads = innerHardware.NumCpuThreads;

                    esxi.NumNics = innerHardware.NumNics;
                    esxi.NumHbas = innerHardware.NumHBAs;
                    esxi.BiosVersion = hardware.BiosInfo?.BiosVersion;
                    esxi.BiosDate = hardware.BiosInfo?.ReleaseDate;
                }

                if (hardware.SystemInfo?.OtherIdentifyingInfo != null)
                {
                    foreach (var identInfo in hardware.SystemInfo.OtherIdentifyingInfo)
                    {
                        // Matches identifier type keys containing "service" or "serial" in any
                        // case. There is no break, so the last match wins.
                        if (identInfo.IdentifierType.Key.ToLowerInvariant().Contains("service") ||
                            identInfo.IdentifierType.Key.ToLowerInvariant().Contains("serial"))
                        {
                            esxi.Serial = identInfo.IdentifierValue;
                        }
                    }
                }
            }

            if (runtime != null)
            {
                esxi.ConnectionState = runtime.ConnectionState.ToString();
                esxi.PowerState = runtime.PowerState.ToString();
                esxi.BootTime = runtime.BootTime;
                esxi.HostMaxVirtualDiskCapacity = runtime.HostMaxVirtualDiskCapacity;
                // Uptime in seconds is the service time minus boot time: booting at 10:00:00 with
                // a service time of 10:05:30 gives 330.
                if (esxi.BootTime.HasValue && runtime.BootTime.HasValue)
                {
                    esxi.UpTime = Convert.ToInt64(
                        (_dateTimeService.GetServiceDateTime().Subtract(runtime.BootTime.Value)).TotalSeconds);
                }
            }

            if (summaryConfig != null)
            {
                // The summary config name becomes IpAddress only when it parses as an IP literal;
                // a DNS name leaves IpAddress unset.
                if (IPAddress.TryParse(summaryConfig.Name, out var ipAddress))
                {
                    esxi.IpAddress = ipAddress.ToString();
                }

                esxi.Port = summaryConfig.Port;
                esxi.SslThumbprint = summaryConfig.SslThumbprint;
            }

            if (host.Vm != null)
            {
                esxi.VirtualMachines = host.Vm.Where(x => vms.ContainsKey(x.Value)).Select(x => vms[x.Value])
                    .ToList();
            }

            if (esxi.ProductInfo != null)
            {
                esxi.Version = esxi.ProductInfo.FullName;
            }

            return esxi;
        }

        /// <summary>
        /// Returns null for a null source. Summary values are copied with core and thread counts
        /// cast to int. EffectiveMemory is multiplied by 1024 × 1024 in long arithmetic, so 2048
        /// becomes 2,147,483,648, while TotalMemory is copied unscaled. Member hosts are looked up
        /// by key, and unknown ones are skipped.
        /// </summary>
        private static EsxiCluster GetClusterComputeResource(ClusterComputeResource source, IReadOnlyDictionary<string, Esxi> esxis)
        {
            if (source == null)
            {
                return null;
            }
            var result = new EsxiCluster();

            var computeSummary = source.Summary;
            if (computeSummary != null)
            {
                result.TotalCpu = computeSummary.TotalCpu;
                result.TotalMemory = computeSummary.TotalMemory;
                result.NumCpuCores = (int)computeSummary.NumCpuCores;
                result.NumCpuThreads = (int)computeSummary.NumCpuThreads;
                result.EffectiveCpu = computeSummary.EffectiveCpu;
                result.EffectiveMemory = computeSummary.EffectiveMemory * 1024L * 1024L;
                result.NumHosts = computeSummary.NumHosts;
                result.NumEffectiveHosts = computeSummary.NumEffectiveHosts;
                result.OverallStatus = computeSummary.OverallStatus.ToString();
            }

            result.Name = source.Name;
            result.ParentFolder = source.Parent?.Value;
            result.InternalKey = source.MoRef?.Value ?? Guid.NewGuid().ToString();

            if (source.Host != null)
            {
                var hosts = source.Host.Where(x => esxis.ContainsKey(x.Value))
                    .Select(x => esxis[x.Value]).ToList();

                // RegisterEsxi is called for each member host before the list is stored on the
                // cluster.
                hosts.ForEach(RegisterEsxi);

                result.Hosts = hosts;
            }

            return result;
        }

        /// <summary>
        /// Copies the About fields one by one; a null source gives null.
        /// </summary>
        private static VmwareProductInfo GetProductInfo(AboutInfo source)
        {
            if (source == null)
            {
                return null;
            }

            return new VmwareProductInfo
            {
                ApiType = source.ApiType,
                ApiVersion = source.ApiVersion,
                Build = source.Build,
                FullName = source.FullName,
                InstanceUuid = source.InstanceUuid,
                LicenseProductName = source.LicenseProductName,
                LicenseProductVersion = source.LicenseProductVersion,
                LocaleBuild = source.LocaleBuild,
                LocaleVersion = source.LocaleVersion,
                Name = source.Name,
                OsType = source.OsType,
                ProductLineId = source.ProductLineId,
                Vendor = source.Vendor,
                Version = source.Version
            };
        }

        /// <summary>
        /// Returns null for a null source. Member stores come from the pod's child entities that
        /// are found in storeCache; with no child entities, Datastores stays null. Without a
        /// Storage DRS config the method returns early, so no DRS settings, rules or VM overrides
        /// are set.
        /// </summary>
        private static DatastoreCluster GetDatastoreCluster(StoragePod source, IReadOnlyDictionary<string, Datastore> storeCache)
        {
            if (source == null)
            {
                return null;
            }
            var cluster = new DatastoreCluster
            {
                Name = source.Name,
                InternalKey = source.MoRef?.Value ?? Guid.NewGuid().ToString(),
                Datastores = source.ChildEntity?.Where(x => storeCache.ContainsKey(x.Value)).Select(x => storeCache[x.Value]).ToList()
            };

            var pt = source.Summary;
            if (pt != null)
            {
                cluster.Capacity = pt.Capacity;
                cluster.FreeSpace = pt.FreeSpace;
            }

            var panel = source.PodStorageDrsEntry?.StorageDrsConfig;
            if (panel == null)
            {
                return cluster;
            }

            var storageDrs = new DatastoreClusterStorageDrs();
            var pc = panel.PodConfig;
            if (pc != null)
            {
                storageDrs.Enabled = pc.Enabled;
                storageDrs.IoLoadBalanceEnabled = pc.IoLoadBalanceEnabled;
                storageDrs.DefaultVmBehaviour = pc.DefaultVmBehavior;
                storageDrs.LoadBalanceInterval = pc.LoadBalanceInterval;
                storageDrs.DefaultIntraVmAffinity = pc.DefaultIntraVmAffinity;

                var space = pc.SpaceLoadBalanceConfig;
                if (space != null)
                {
                    storageDrs.SpaceUtilizationThreshold = space.SpaceUtilizationThreshold;
                    storageDrs.MinSpaceUtilizationDifference = space.MinSpaceUtilizationDifference;
                }

                var io = pc.IoLoadBalanceConfig;
                if (io != null)
                {
                    storageDrs.IoLatencyThreshold = io.IoLatencyThreshold;
                    storageDrs.IoLoadImbalanceThreshold = io.IoLoadImbalanceThreshold;
                }

                var rules = pc.Rule;
                if (rules != null)
                {
                    // Each pod rule is mapped separately; the list is set only when the pod config
                    // has rules.
                    var drsRules = rules.Select(GetDatastoreClusterDrsPodConfigRule).ToList();
                    cluster.DatastoreClusterDrsPodConfigRules = drsRules;
                }
            }

            var config = panel.VmConfig;
            if (config != null)
            {
                var overrides = config.Select(GetDatastoreClusterDrsVmOverride).ToList();
                cluster.DatastoreClusterDrsVmOverrides = overrides;
            }

            // Set even when PodConfig is null, in which case the DRS object carries no values.
            cluster.DatastoreClusterStorageDrs = storageDrs;

            return cluster;
        }

        /// <summary>
        /// Returns null for a null source. Child references are grouped by their managed-object
        /// type: children Folder f1, Folder f2 and Datacenter dc1 give {"Folder": [f1, f2],
        /// "Datacenter": [dc1]}. GetDatacenter later reads these groups by type name.
        /// </summary>
        private static Folder GetFolder(VMware.Vim.Folder source)
        {
            if (source == null)
            {
                return null;
            }

            var childType = new List<string>();
            if (source.ChildType != null)
            {
                childType.AddRange(source.ChildType);
            }

            var childEntities = new Dictionary<string, List<string>>();
            if (source.ChildEntity != null)
            {
                foreach (var childObj in source.ChildEntity)
                {
                    if (childEntities.ContainsKey(childObj.Type))
                    {
                        childEntities[childObj.Type].Add(childObj.Value);
                    }
                    else
                    {
                        var children = new List<string>
                        {
                            childObj.Value
                        };
                        childEntities.Add(childObj.Type, children);
                    }
                }
            }

            var result = new Folder
            {
                InternalKey = source.MoRef?.Value ?? Guid.NewGuid().ToString(),
                Name = source.Name,
                ChildType = childType,
                ChildEntities = childEntities,
                ParentId = source.Parent?.Value
            };
            return result;
        }

        /// <summary>
        /// Creates a dictionary of lists for all folders with the 
        /// folder's id as the key and a list of child objects as the
        /// value
        /// </summary>
        private Dictionary<string, List<Folder>> CreateFolderToChildrenDictionary(Dictionary<string, Folder> folders)
        {
            // A null or empty input gives an empty map instead of failing.
            if (folders.IsNullOrEmpty())
            {
                return new Dictionary<string, List<Folder>>(0);
            }

            var folderToChildren = new Dictionary<string, List<Folder>>();
            foreach (var parentFolder in folders)
            {
                // A folder without a parent is treated as the root. Each child id of any type
                // becomes a key, which is how datacenter ids get an entry listing the folders
                // directly under them.
                if (parentFolder.Value.ParentId == null)
                {
                    //We have reached the root folder
                    //Go through each of the root level folders
                    foreach (var childList in parentFolder.Value.ChildEntities)
                    {
                        foreach (var childFolderId in childList.Value)
                        {
                            if (!folderToChildren.ContainsKey(childFolderId))
                            {
                                var childFolders = GetChildFolders(childFolderId, folders);
                                folderToChildren.Add(childFolderId, childFolders);
                            }
                            else
                            {
                                // When a key is already present, the first entry is kept and the
                                // repeat is only logged.
                                LogInfo($"Folder {childFolderId} exist. Try reconfiguring the client.");
                            }
                        }
                    }
                }
                else
                {
                    //Add the rest of the child folders
                    if (!folderToChildren.ContainsKey(parentFolder.Value.InternalKey))
                    {
                        // Every non-root folder is keyed by its own id and lists the folders whose
                        // parent is that id. A leaf folder gets an empty list.
                        var childFolders = GetChildFolders(parentFolder.Value.InternalKey, folders);
                        folderToChildren.Add(parentFolder.Value.InternalKey, childFolders);
                    }
                    else
                    {
                        LogInfo($"Folder {parentFolder.Value.InternalKey} exist. Try reconfiguring the client.");
                    }
                }
            }
            return folderToChildren;
        }

        /// <summary>
        /// Gets the child folders for a root folder identified
        /// and the provided <paramref name="internalKey"/>
        /// </summary>
        private static List<Folder> GetChildFolders(string internalKey, Dictionary<string, Folder> folders)
        {
            // Scans every folder and compares parent ids without regard to case, so each call
            // costs one pass over all folders. Example: folders B and C with parent "A" give [B,
            // C] for key "A".
            var addedChildFolders = new List<Folder>();
            foreach (var folder in folders)
            {
                if (string.Equals(folder.Value.ParentId, internalKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    addedChildFolders.Add(folder.Value);
                }
            }
            return addedChildFolders;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Sends each message to the VMware scan log section at Info level unless the caller passes
        /// another level or an exception.
        /// </summary>
        private void LogInfo(string msg, Exception ex = null, LogLevel logLevel = LogLevel.Info)
        {
            Logging.LogSection(LogSection.VmwareScan, logLevel, ex, msg);
        }

        #endregion
    }
}
