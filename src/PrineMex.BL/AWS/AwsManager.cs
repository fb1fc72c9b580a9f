using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.AWS;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.AWS
{
    /// <summary>
    /// Class to manage AWS scan
    /// </summary>
    public class AwsManager : IAwsManager
    {
        /// <summary>
        /// ContainerRepository assigned trough constructor
        /// </summary>
        private readonly IContainerRepository containerRepository;

        /// <summary>
        /// AssetRepository assigned trough constructor
        /// </summary>
        private readonly IAssetRepository assetRepository;

        /// <summary>
        /// AmiRepository assigned trough constructor
        /// </summary>
        private readonly IAmiRepository amiRepository;

        /// <summary>
        /// HostRepository assigned trough constructor
        /// </summary>
        private readonly IHostRepository hostRepository;

        /// <summary>
        /// ScanConfig assigned trough constructor
        /// </summary>
        private readonly IScanConfig scanConfig;

        /// <summary>
        /// AwsServiceAgent assigned trough constructor
        /// </summary>
        private readonly IAwsServiceAgent awsServiceAgent;

        /// <summary>
        /// DbContextFactory assigned trough constructor
        /// </summary>
        private readonly IDbContextFactory dbContextFactory;

        /// <summary>
        /// DateTimeService assigned trough constructor, single date for all the db objects we will create/update
        /// </summary>
        private readonly Utilities.IDateTimeService dateTimeService;

        /// <summary>
        /// The aws scanning region repository
        /// </summary>
        private readonly IAwsScanningRegionRepository awsScanningRegionRepository;

        /// <summary>
        /// AwsRegionRepository assigned trough constructor
        /// </summary>
        private readonly IAwsRegionRepository awsRegionRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="AwsManager" /> class.
        /// </summary>
        /// <param name="awsServiceAgent">Agent for calling the AWS API when scanning.</param>
        /// <param name="containerRepository">ContainerRepository.</param>
        /// <param name="assetRepository">AssetRepository.</param>
        /// <param name="hostRepository">HostRepository.</param>
        /// <param name="amiRepository">AmiRepository.</param>
        /// <param name="scanConfig">scanConfig.</param>
        /// <param name="awsScanningRegionRepository">The aws scanning region repository.</param>
        /// <param name="awsRegionRepository">AwsRegionRepository.</param>
        /// <param name="dbContextFactory">The database context factory</param>
        /// <param name="dateTimeService">The service to return datetimes</param>
        /// <exception cref="ArgumentNullException">If a required argument is null.</exception>
        public AwsManager(IAwsServiceAgent awsServiceAgent, IContainerRepository containerRepository, IAssetRepository assetRepository, IHostRepository hostRepository, IAmiRepository amiRepository, IScanConfig scanConfig, IAwsScanningRegionRepository awsScanningRegionRepository, IAwsRegionRepository awsRegionRepository, IDbContextFactory dbContextFactory, Utilities.IDateTimeService dateTimeService)
        {
            this.containerRepository = containerRepository ?? throw new ArgumentNullException(nameof(containerRepository));
            this.amiRepository = amiRepository ?? throw new ArgumentNullException(nameof(amiRepository));
            this.hostRepository = hostRepository ?? throw new ArgumentNullException(nameof(hostRepository));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            // Every dependency is required. A null argument fails at construction rather than
            // partway through a scan.
            this.awsServiceAgent = awsServiceAgent ?? throw new ArgumentNullException(nameof(awsServiceAgent));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.awsScanningRegionRepository = awsScanningRegionRepository ?? throw new ArgumentNullException(nameof(awsScanningRegionRepository));
            this.awsRegionRepository = awsRegionRepository ?? throw new ArgumentNullException(nameof(awsRegionRepository));
        }

        /// <summary>
        /// Uses the service agent to scan AWS EC2 instances and then updates the database with the results.
        /// </summary>
        /// <param name="accessKey">AWS auth access key.</param>
        /// <param name="secretKey">AWS auth secret key.</param>
        /// <param name="regionCode">AWS Region for the scan.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="vpcIds">A single Vpc Id to scan if scanning a single VPC, null otherwise.</param>
        /// <returns>Ec2ScannedData of the containers, amis, hosts and instances.</returns>
        public Ec2ScannedData ScanAwsEc2(string accessKey, string secretKey, string regionCode, IDbContext dbContext, List<string> vpcIds = null)
        {
            this.LogMessage("Starting ScanAwsEc2 for accessKey: " + accessKey, null, LogLevel.Verbose);

            // Get scanned data from the service agent
            DateTime dbDateTime = this.dateTimeService.GetDatabaseDateTime();
            // One database time stamps every record that this scan creates or updates, so the seen
            // and changed dates match across all of them.
            Ec2ScannedData ec2Data = this.awsServiceAgent.Scan(accessKey, secretKey, regionCode, dbDateTime, vpcIds);

            List<Container> containers = ec2Data.Containers;
            List<Ami> amis = ec2Data.Amis;
            List<Host> hosts = ec2Data.Hosts;

            // Nothing is written or removed when the scan finds no containers, so an empty result
            // (for example, from bad credentials) never wipes existing records.
            if (!containers.AnyAndNotNull())
            {
                // Callers get null here rather than an empty Ec2ScannedData, so they must check
                // for null.
                return null;
            }

            // Retrieve data from the database (we need to check existing data so we don't duplicate it)
            IList<Ami> dbAmis = this.amiRepository.GetAll(dbContext);

            IList<Host> dbHosts = this.hostRepository.GetAll(dbContext);

            // The assets of the stored instances form a working list. New instance and container
            // assets are added to it during processing.
            List<Instance> dbInstances = this.containerRepository.GetAllContainerInstances(dbContext);
            List<Asset> dbAmiAssets = dbInstances.Select(x => x.Asset).ToList();

            IList<Container> dbContainers = this.containerRepository.GetAll(dbContext);
            List<Asset> dbContainerAssets = this.containerRepository.GetAllContainerAssets(dbContext);

            // Whether we are activated can not change now (it can change if an AWS/VMWare parent scan and a Windows scan on an ESXi / EC2 instance happen at virtually the same time, but then it won't matter
            // if we reset the MAKEACTIVE status)
            bool makeActive = this.scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;

            // Processing runs against dbContext and links each scanned instance and container to
            // an existing or new asset, AMI and host. Nothing is saved until SaveAwsContainers
            // runs.
            this.ProcessEc2Containers(dbContext, dbDateTime, containers, amis, hosts, dbAmis, dbHosts, dbInstances, dbAmiAssets, dbContainers, dbContainerAssets, makeActive);

            // Remove stale containers and instances
            using (var removeDbContext = this.dbContextFactory.Create())
            {
                // Stale records are looked up through a separate context so they are matched
                // against what is stored before the scanned containers below are saved.
                List<Container> dbScannedContainers = this.GetDbContainers(regionCode, vpcIds, containers, removeDbContext);
                List<Instance> dbScannedInstances = this.GetInstances(regionCode, vpcIds, removeDbContext);
                this.RemoveStaleContainersAndInstances(containers, dbScannedContainers, dbScannedInstances, removeDbContext);
            }

            // Save our Container/Asset objects in the DB, this needs to be after the update of db expensive resources because
            // for some reason they need a savechanges in between, otherwise they're never saved. Don't know why but whatev, we need this
            // to pass context to save some time
            this.SaveAwsContainers(containers, dbContext);

            // Remove expensive resources that are no longer in use
            using (var removeExpensiveResourcesDbContext = dbContextFactory.Create())
            {
                this.LogMessage("Removing unused hosts ...", null, LogLevel.Verbose);
                // Hosts are removed before AMIs. Each removal saves on its own, so a failure in
                // the AMI removal leaves the host removal committed.
                this.RemoveHostsWithoutInstance(removeExpensiveResourcesDbContext);
                this.LogMessage("Removing unused amis ...", null, LogLevel.Verbose);
                this.RemoveAmisWithoutInstance(removeExpensiveResourcesDbContext);
            }

            return ec2Data;
        }

        /// <summary>
        /// Processes the ec2 containers.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        /// <param name="dbDateTime">The database date time.</param>
        /// <param name="containers">The containers.</param>
        /// <param name="amis">The amis.</param>
        /// <param name="hosts">The hosts.</param>
        /// <param name="dbAmis">The database amis.</param>
        /// <param name="dbHosts">The database hosts.</param>
        /// <param name="dbInstances">The database instances.</param>
        /// <param name="dbAmiAssets">The database ami assets.</param>
        /// <param name="dbContainers">The database containers.</param>
        /// <param name="dbContainerAssets">The database container assets.</param>
        /// <param name="makeActive">if set to <c>true</c> [make active].</param>
        private void ProcessEc2Containers(IDbContext dbContext, DateTime dbDateTime, List<Container> containers, List<Ami> amis, List<Host> hosts, IList<Ami> dbAmis, IList<Host> dbHosts, List<Instance> dbInstances, List<Asset> dbAmiAssets, IList<Container> dbContainers, List<Asset> dbContainerAssets, bool makeActive)
        {
            foreach (Container container in containers)
            {
                this.UpdateData(dbContext, dbDateTime, amis, hosts, dbAmis, dbHosts, dbInstances, dbAmiAssets, makeActive, container);

                // Throws when a container has no instances. Its first instance id serves as the
                // unique for a container without a VPC id.
                string unique = container.Instances.Select(x => x.InstanceId).First();
                string containerAssetUnique = this.GetAssetFromContainer(container, unique, dbDateTime).AssetUnique;
                Asset dbAsset = string.IsNullOrEmpty(container.VpcId) ? dbContainers.FirstOrDefault(a => string.IsNullOrEmpty(a.VpcId) && a.Asset != null && string.Equals(a.Asset.AssetUnique, containerAssetUnique, StringComparison.InvariantCultureIgnoreCase))?.Asset : dbContainers.FirstOrDefault(a => a.VpcId == container.VpcId)?.Asset;
                this.UpdateOrAddAndSaveContainerAsset(dbContainerAssets, makeActive, container, unique, dbAsset, dbContext, dbDateTime);
            }
        }

        /// <summary>
        /// Updates the data.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        /// <param name="dbDateTime">The database date time.</param>
        /// <param name="amis">The amis.</param>
        /// <param name="hosts">The hosts.</param>
        /// <param name="dbAmis">The database amis.</param>
        /// <param name="dbHosts">The database hosts.</param>
        /// <param name="dbInstances">The database instances.</param>
        /// <param name="dbAmiAssets">The database ami assets.</param>
        /// <param name="makeActive">if set to <c>true</c> [make active].</param>
        /// <param name="container">The container.</param>
        private void UpdateData(IDbContext dbContext, DateTime dbDateTime, List<Ami> amis, List<Host> hosts, IList<Ami> dbAmis, IList<Host> dbHosts, List<Instance> dbInstances, List<Asset> dbAmiAssets, bool makeActive, Container container)
        {
            foreach (Instance instance in container.Instances)
            {
                Instance dbInstance = dbInstances.FirstOrDefault((x) => x.InstanceId == instance.InstanceId);
                // The asset is reloaded by its unique through the current context, so changes to
                // it are tracked by the context that saves the containers.
                Asset asset = dbInstance?.Asset == null ? null : this.assetRepository.GetAssetByAssetUnique(dbInstance.Asset.AssetUnique, dbContext);

                // With no linked asset, the instance is matched to an existing asset by MAC
                // address. That keeps an asset found by another scan from being duplicated.
                if (asset == null)
                {
                    this.RemoveNetworkInterfacesWithoutAssets(dbContext, instance);
                }

                this.UpdateOrAddAndSaveInstanceAsset(dbContext, dbDateTime, dbAmiAssets, makeActive, instance, asset);

                UpdateOrAddAmis(amis, dbAmis, instance);
                UpdateOrAddHosts(hosts, dbHosts, instance);
            }
        }

        /// <summary>
        /// Removes the network interfaces without assets.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        /// <param name="instance">The instance.</param>
        private void RemoveNetworkInterfacesWithoutAssets(IDbContext dbContext, Instance instance)
        {
            List<string> macAddresses = instance.NetworkInterfaces.Select(x => x.MacAddress).ToList();

            // An instance without network interfaces cannot be matched by MAC, so it gets a new
            // asset.
            if (macAddresses.Count == 0)
            {
                return;
            }

            Asset asset = this.GetAssetForMacAddresses(macAddresses, dbContext);

            if (asset != null)
            {
                // Only the Id is set here. The asset itself is loaded and attached in
                // UpdateOrAddAndSaveInstanceAsset.
                instance.AssetId = asset.Id;
            }
        }

        /// <summary>
        /// Updates the or add and save instance asset if existing.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        /// <param name="dbDateTime">The database date time.</param>
        /// <param name="dbAmiAssets">The database ami assets.</param>
        /// <param name="makeActive">if set to <c>true</c> [make active].</param>
        /// <param name="instance">The instance.</param>
        /// <param name="asset">The asset.</param>
        private void UpdateOrAddAndSaveInstanceAsset(IDbContext dbContext, DateTime dbDateTime, List<Asset> dbAmiAssets, bool makeActive, Instance instance, Asset asset)
        {
            // A nonzero AssetId means the instance was matched by MAC just above. That asset keeps
            // its other fields and only gains the virtual host type and the AWS scanned-by flag.
            if (!instance.AssetId.Equals(0))
            {
                Asset dbAssetToUpdate = this.assetRepository.GetAsset(instance.AssetId, dbContext);
                dbAssetToUpdate.HostType = PrineMex.Domain.Enums.HostType.Virtual;
                dbAssetToUpdate.ScannedBy |= ScannedBy.AmazonWebService;
                instance.Asset = dbAssetToUpdate;
            }
            else
            {
                this.UpdateOrAddInstanceAsset(dbDateTime, dbAmiAssets, makeActive, instance, asset);
            }
        }

        /// <summary>
        /// Updates the or add instance asset.
        /// </summary>
        /// <param name="dbDateTime">The database date time.</param>
        /// <param name="dbAmiAssets">The database ami assets.</param>
        /// <param name="makeActive">if set to <c>true</c> [make active].</param>
        /// <param name="instance">The instance.</param>
        /// <param name="asset">The asset.</param>
        private void UpdateOrAddInstanceAsset(DateTime dbDateTime, List<Asset> dbAmiAssets, bool makeActive, Instance instance, Asset asset)
        {
            if (asset == null)
            {
                this.AddInstanceAsset(dbDateTime, dbAmiAssets, instance);

                return;
            }

            // Assets typed as SNMP equipment or Linux are linked but not overwritten, so details
            // from those scans take precedence over EC2 data.
            if (asset.Assettype != AssetTypes.SNMP_EQUIPMENT && asset.Assettype != AssetTypes.LINUX)
            {
                // A fresh asset built from the instance supplies the values, and the lock flags on
                // the stored asset decide which fields are kept.
                UpdateAssetWithAsset(this.GetAssetFromInstance(instance, dbDateTime), asset, makeActive, dbDateTime);
                instance.Asset = asset;
            }
            else
            {
                instance.Asset = asset;
            }
        }

        /// <summary>
        /// Adds the instance asset.
        /// </summary>
        /// <param name="dbDateTime">The database date time.</param>
        /// <param name="dbAmiAssets">The database ami assets.</param>
        /// <param name="instance">The instance.</param>
        private void AddInstanceAsset(DateTime dbDateTime, List<Asset> dbAmiAssets, Instance instance)
        {
            // Add instance asset, this is our Asset that holds the container Asset, we have no instance here
            var instanceAssetToAdd = this.GetAssetFromInstance(instance, dbDateTime);
            // The new asset is added to the shared list, so later instances in this run that look
            // through the list see it.
            dbAmiAssets.Add(instanceAssetToAdd);
            instance.Asset = instanceAssetToAdd;
        }

        /// <summary>
        /// Updates the or add and save container asset.
        /// </summary>
        /// <param name="dbAmiAssets">The database ami assets.</param>
        /// <param name="makeActive">if set to <c>true</c> [make active].</param>
        /// <param name="container">The container.</param>
        /// <param name="unique">The unique.</param>
        /// <param name="dbAsset">The database asset.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="dbDateTime">The database date time.</param>
        private void UpdateOrAddAndSaveContainerAsset(List<Asset> dbAmiAssets, bool makeActive, Container container, string unique, Asset dbAsset, IDbContext dbContext, DateTime dbDateTime)
        {
            var containerToAdd = this.GetAssetFromContainer(container, unique, dbDateTime);

            // A stored container asset is updated in place and keeps its Id. Without one, a new
            // asset is built and linked.
            if (dbAsset != null)
            {
                // Container asset exists, update
                Asset dbAssetToUpdate = this.assetRepository.GetAssetByAssetUnique(dbAsset.AssetUnique, dbContext);
                UpdateAssetWithAsset(containerToAdd, dbAssetToUpdate, makeActive, dbDateTime);
                container.Asset = dbAssetToUpdate;
            }
            else
            {
                // Container asset does not exist, add
                dbAmiAssets.Add(containerToAdd);
                container.Asset = containerToAdd;
            }
        }

        /// <summary>
        /// Gets the database containers.
        /// </summary>
        /// <param name="regionCode">The region code.</param>
        /// <param name="vpcIds">The vpc ids.</param>
        /// <param name="containers">The containers.</param>
        /// <param name="dbContext">The database context.</param>
        /// <returns>Container list.</returns>
        private List<Container> GetDbContainers(string regionCode, List<string> vpcIds, List<Container> containers, IDbContext dbContext)
        {
            List<Container> dbScannedContainers;
            if (vpcIds != null)
            {
                // The stored containers are looked up by the VPC ids of the scanned containers,
                // not by the ids that were requested.
                List<string> scannedContainerVpcIDs = containers.Select(x => x.VpcId).ToList();
                dbScannedContainers = this.containerRepository.GetContainersByVpcId(scannedContainerVpcIDs, dbContext);
            }
            else
            {
                dbScannedContainers = this.containerRepository.GetContainersByRegion(regionCode, dbContext);
            }

            return dbScannedContainers;
        }

        /// <summary>
        /// Gets the instances.
        /// </summary>
        /// <param name="regionCode">The region code.</param>
        /// <param name="vpcIds">The vpc ids.</param>
        /// <param name="dbContext">The database context.</param>
        /// <returns>Instance list.</returns>
        private List<Instance> GetInstances(string regionCode, List<string> vpcIds, IDbContext dbContext)
        {
            List<Instance> dbScannedInstances;
            if (vpcIds != null)
            {
                // Only the first VPC id is used. Rescan always passes a single VPC id.
                string vpcId = vpcIds.First();
                dbScannedInstances = this.containerRepository.GetInstancesByVpcId(vpcId, dbContext);
            }
            else
            {
                dbScannedInstances = this.containerRepository.GetInstancesByRegion(regionCode, dbContext);
            }

            return dbScannedInstances;
        }

        /// <summary>
        /// Removes the stale containers and instances.
        /// </summary>
        /// <param name="containers">The containers.</param>
        /// <param name="dbScannedContainers">The database scanned containers.</param>
        /// <param name="dbScannedInstances">The database scanned instances.</param>
        /// <param name="dbContext">The database context.</param>
        private void RemoveStaleContainersAndInstances(List<Container> containers, List<Container> dbScannedContainers, List<Instance> dbScannedInstances, IDbContext dbContext)
        {
            // Remove stale containers and instances
            this.RemoveStaleContainers(dbScannedContainers, dbContext);
            this.RemoveStaleAssetsAndInstances(containers, dbScannedInstances, dbContext, dbScannedContainers);
        }

        /// <summary>
        /// Saves the aws containers.
        /// </summary>
        /// <param name="containers">The containers.</param>
        /// <param name="dbContext">The database context.</param>
        public void SaveAwsContainers(List<Container> containers, IDbContext dbContext)
        {
            this.LogMessage(". Saving containers ...", null, LogLevel.Verbose);

            foreach (Container container in containers)
            {
                // A failure to save one container is logged and does not stop the others from
                // being saved.
                try
                {
                    this.LogMessage(" - Updating/inserting container: " + container.VpcId + " ...", null, LogLevel.Verbose);
                    // Each container is saved on its own, so the containers before a failing one
                    // stay committed.
                    this.containerRepository.AddOrUpdateAndSave(container, dbContext);
                    this.LogMessage(" - Saved container.", null, LogLevel.Verbose);
                }
                catch (Exception ex)
                {
                    this.LogMessage(" - Could not save container.", null, LogLevel.Verbose);
                    Logging.LogSection(LogSection.HttpService, LogLevel.Error, ex, " - Could not save container.");
                }
            }
        }

        /// <summary>
        /// Rescan an AWS EC2 instance.
        /// </summary>
        /// <param name="assetId">Id of the asset to rescan.</param>
        public void Rescan(int assetId)
        {
            this.LogMessage(string.Format("Will now scan AWS EC2 for asset id: {0}", assetId), null, LogLevel.Verbose);

            try
            {
                using (var cm = new ContextManager(this.dbContextFactory))
                {
                    // Check if asset exists, if not, log it
                    if (this.assetRepository.FindById(assetId, cm.Context) == null)
                    {
                        this.LogMessage(string.Format("No asset with asset id: {0}", assetId), null, LogLevel.Verbose);
                    }

                    // Get our container, but we can only retrieve it by our asset id if our asset is the container asset
                    Container container = this.containerRepository.FindByAssetId(assetId, cm.Context);

                    // If we don't get our container we get our instance and from there our container
                    if (container == null)
                    {
                        // Get instance by asset id
                        Instance instance = this.containerRepository.GetInstanceByAssetId(assetId, cm.Context);

                        if (instance == null)
                        {
                            // An asset that is neither a container asset nor an instance asset is
                            // not rescanned, and nothing is logged for it.
                            return;
                        }

                        // Get container
                        container = this.containerRepository.GetContainerByContainerId(instance.AwsContainerId, cm.Context);

                        if (container == null)
                        {
                            return;
                        }
                    }

                    // Rescan container
                    this.RescanContainer(container, cm.Context);

                    // Save data
                    cm.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.HttpService, LogLevel.Error, ex, string.Format("Failed to scan AWS EC2 for asset id: {0}", assetId));
            }
        }

        /// <summary>
        /// Creates an AwsScanningRegion for each available aws region for specified account.
        /// </summary>
        /// <param name="allRegions">Record for aws account.</param>
        /// <param name="context">The database context.</param>
        /// <returns>List of aws scanning regions, one for each available aws region.</returns>
        public List<AwsScanningRegion> CreateAllAwsScanningRegions(AwsScanningRegion allRegions, IDbContext context)
        {
            var availableRegions = this.awsRegionRepository.GetAll(context);
            var result = new List<AwsScanningRegion>();

            foreach (var region in availableRegions)
            {
                AwsScanningRegion regionRecord = new AwsScanningRegion()
                {
                    Id = allRegions.Id,
                    RegionId = (int)region.Id,
                    Region = region,
                    ScanNow = true,
                    Enabled = true,
                };

                result.Add(regionRecord);
            }

            return result;
        }

        /// <summary>
        /// Rescan the container.
        /// </summary>
        /// <param name="container">Container to be rescanned.</param>
        /// <param name="dbContext">DbContext.</param>
        private void RescanContainer(Container container, IDbContext dbContext)
        {
            this.LogMessage(string.Format("Will now scan AWS with vpcId: {0} and assetId: {1}", container.VpcId, container.AssetId), null, LogLevel.Verbose);

            // Validate the container region..
            if (!this.awsServiceAgent.IsValidRegion(container.RegionCode))
            {
                return;
            }

            // Get the container scanning region
            var scanningRegion = this.awsScanningRegionRepository.GetScanningRegionByRegionCode(container.RegionCode, dbContext);

            var credentialsForSpecificRegion = new List<ICredential>();

            // If there is no specific scanning region for this region (=container), then the user will only have credentials for all aws regions
            // otherwise the specific scanning region will be set, which will have credentials for that specific region
            if (scanningRegion != null)
            {
                // The region record holds credentials only when the user set up that region on its
                // own. Otherwise the list stays empty and only the general AWS credentials apply.
                credentialsForSpecificRegion = this.scanConfig.CredentialManager.GetCredentialsForAwsScanningRegion(scanningRegion.Id).ToList();
            }

            // Inactive credentials and credentials bound to a server name are excluded.
            var generalAwsCredentials = this.scanConfig.CredentialManager.GetCredentialsForType(CredentialType.Aws).Where(c => string.IsNullOrWhiteSpace(c.ServerName) && c.Active).ToList();

            // Select first fitting credential for this region
            SystemCredential scanCredential = credentialsForSpecificRegion.Union(generalAwsCredentials).Select(c => c.ToSystemCredential()).ToList().OrderBy(c => c.Priority).FirstOrDefault(x => string.Equals(x.NetAddress, container.VpcId, StringComparison.InvariantCultureIgnoreCase));

            if (scanCredential == null)
            {
                Logging.LogSection(LogSection.HttpService, LogLevel.Information, string.Format("Could not rescan the AWS EC2 instance. No valid credentials found for VPC: {0} and assetId: {1}.", container.VpcId, container.AssetId));
                return;
            }

            // Rescan
            this.ScanAwsEc2(scanCredential.Username, scanCredential.Password, container.RegionCode, dbContext, new List<string> { container.VpcId });
        }

        /// <summary>
        /// Removes the stale assets and instances.
        /// </summary>
        /// <param name="containers">The containers.</param>
        /// <param name="instances">The instances.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="dbScannedContainers">The previously scanned containers.</param>
        private void RemoveStaleAssetsAndInstances(List<Container> containers, List<Instance> instances, IDbContext dbContext, List<Container> dbScannedContainers)
        {
            // Remove stale assets and instances
            List<Container> staleContainers = dbScannedContainers.Count > 0 ? dbScannedContainers : containers;

            IList<Asset> staleAssets = this.FindMissingAssets(staleContainers, instances, dbContext);
            // An asset is removed only when its AssetUnique matches neither an instance id nor a
            // VPC id from this scan, compared ignoring case. Stored uniques built by
            // Asset.CreateAssetUnique are checked against these raw ids as they stand.
            IList<Asset> assetsToRemove = GetAssetIdsDifferenceDown(staleAssets, containers);

            foreach (var dbAsset in assetsToRemove)
            {
                this.assetRepository.RemoveBy(a => a.Id == dbAsset.Id, dbContext);
            }

            dbContext.SaveChanges();
        }

        /// <summary>
        /// Gets the asset ids difference down.
        /// </summary>
        /// <param name="allAssets">All assets.</param>
        /// <param name="containers">The containers.</param>
        /// <returns>IList of assets.</returns>
        private static IList<Asset> GetAssetIdsDifferenceDown(IList<Asset> allAssets, IList<Container> containers)
        {
            IList<Asset> removeList = new List<Asset>();
            IList<Instance> instances = containers.SelectMany(x => x.Instances).ToList();

            List<string> uniques = new List<string>();
            uniques.AddRange(instances.Select(x => x.InstanceId));
            uniques.AddRange(containers.Select(x => x.VpcId));

            foreach (Asset asset in allAssets)
            {
                if (!uniques.Contains(asset.AssetUnique, StringComparer.InvariantCultureIgnoreCase))
                {
                    removeList.Add(asset);
                }
            }

            return removeList;
        }

        /// <summary>
        /// Finds missing assets, assets that are no longer scanned.
        /// </summary>
        /// <param name="containers">The containers.</param>
        /// <param name="instances">The instances.</param>
        /// <param name="dbContext">The database context.</param>
        /// <returns>IList of Assets.</returns>
        private IList<Asset> FindMissingAssets(IList<Container> containers, IList<Instance> instances, IDbContext dbContext)
        {
            IList<Asset> assets = new List<Asset>();

            foreach (Container container in containers)
            {
                // A container with no asset stored under its VPC id adds nothing to the result.
                Asset asset = this.assetRepository.GetAssetByAssetUnique(container.VpcId, dbContext);

                if (asset != null)
                {
                    assets.Add(asset);
                }
            }

            foreach (Instance instance in instances)
            {
                // An instance with no asset stored under its instance id adds nothing to the
                // result.
                Asset asset = this.assetRepository.GetAssetByAssetUnique(instance.InstanceId, dbContext);

                if (asset != null)
                {
                    assets.Add(asset);
                }
            }

            return assets;
        }

        /// <summary>
        /// Gets the asset for mac addresses.
        /// </summary>
        /// <param name="macAddresses">The mac addresses.</param>
        /// <param name="dbContext">The database context.</param>
        /// <returns>Matching asset or null.</returns>
        private Asset GetAssetForMacAddresses(List<string> macAddresses, IDbContext dbContext)
        {
            return this.assetRepository.GetAssetByMacAddress(macAddresses, dbContext);
        }

        /// <summary>
        /// Checks if the credentials provided are valid.
        /// </summary>
        /// <param name="accessKey">The AWS access key id.</param>
        /// <param name="secretKey">The AWS secret key.</param>
        /// <param name="scanningRegion">The scanning region.</param>
        /// <returns>
        ///   <c>true</c> if valid, <c>false</c> otherwise.
        /// </returns>
        public CredentialCheckResult IsValidCredentialsAndRegion(string accessKey, string secretKey, AwsScanningRegion scanningRegion)
        {
            // Check if credentials are valid in Amazon
            return this.awsServiceAgent.IsValidCredentials(accessKey, secretKey, scanningRegion, string.Empty);
        }

        /// <summary>
        /// Gets the asset from an instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="now">The date time now.</param>
        /// <returns>The asset.</returns>
        private Asset GetAssetFromInstance(Instance instance, DateTime now)
        {
            var macAddresses = new List<string>();

            foreach (var networkInterface in instance.NetworkInterfaces)
            {
                macAddresses.Add(networkInterface.MacAddress);
            }

            var assetMacAddresses = new List<AssetMacAddress>();

            foreach (var macAddress in macAddresses)
            {
                var assetMacAddress = new AssetMacAddress { Mac = macAddress };

                assetMacAddresses.Add(assetMacAddress);
            }

            // Throws when the instance has no network interfaces, because Mac is read from the
            // first interface.
            var asset = new Asset
            {
                AssetName = string.IsNullOrEmpty(instance.Name) ? instance.InstanceId : instance.Name,
                Assettype = AssetTypes.AMAZON_EC2_INSTANCE,
                IPAddress = instance.PrivateIpAddress,
                IPNumeric = IpTools.IPtoIPnumeric(instance.PrivateIpAddress),
                HostType = PrineMex.Domain.Enums.HostType.Virtual,
                ScannedBy = ScannedBy.AmazonWebService,
                LocationID = -1,
                Mac = instance.NetworkInterfaces[0].MacAddress,
                Description = string.Empty,
                AssetTypeLock = false,
                AssetCustom = new List<AssetCustom> { new AssetCustom { Manufacturer = "Amazon" } },
                AssetMacAddresses = assetMacAddresses,
                ManualMAC = false,
                Firstseen = now,
                Lastseen = now,
                Lasttried = now,
                LastSaved = now,
                LastChanged = now,
                Scanserver = this.scanConfig.ThisServer,
                ServiceVersion = this.scanConfig.ServiceVersion
            };

            // AssetUnique must be set here, it cannot be set from the domain because of some circular dependency
            asset.AssetUnique = Domain.Asset.CreateAssetUnique(asset.Assettype, string.Empty, asset.AssetName, string.Empty, string.Empty, string.Empty, string.Empty, instance.InstanceId, string.Empty, 0);

            return asset;
        }

        /// <summary>
        /// Updates the asset with asset.
        /// </summary>
        /// <param name="fromAsset">From asset.</param>
        /// <param name="toAsset">To asset.</param>
        /// <param name="makeActive">if set to <c>true</c> [make active].</param>
        /// <param name="now">The date time now.</param>
        private static void UpdateAssetWithAsset(Asset fromAsset, Asset toAsset, bool makeActive, DateTime now)
        {
            // A null lock counts as unlocked. Only an explicit true keeps the stored value.
            if (toAsset.AssetNameLock == null || toAsset.AssetNameLock != true)
            {
                toAsset.AssetName = fromAsset.AssetName;
            }

            if (toAsset.AssetTypeLock == null || toAsset.AssetTypeLock != true)
            {
                toAsset.Assettype = fromAsset.Assettype;
            }

            if (toAsset.Descriptionlock == null || toAsset.Descriptionlock != true)
            {
                toAsset.Description = fromAsset.Description;
            }

            // These fields have no lock and are always overwritten by the scan.
            toAsset.LocationID = fromAsset.LocationID;
            toAsset.AssetUnique = fromAsset.AssetUnique;
            toAsset.IPAddress = fromAsset.IPAddress;
            toAsset.IPNumeric = fromAsset.IPNumeric;
            toAsset.HostType = fromAsset.HostType;
            toAsset.Lastseen = fromAsset.Lastseen;
            toAsset.Lasttried = fromAsset.Lasttried;
            toAsset.LastSaved = fromAsset.LastSaved;
            toAsset.LastChanged = fromAsset.LastChanged;
            toAsset.Scanserver = fromAsset.Scanserver;
            toAsset.ServiceVersion = fromAsset.ServiceVersion;
            // OR-ing keeps flags from other scanners, for example an asset that was also found by
            // a Windows scan.
            toAsset.ScannedBy |= ScannedBy.AmazonWebService;

            // Custom fields are copied only when both assets have a first AssetCustom record, and
            // only index 0 is touched.
            if (toAsset.AssetCustom != null && toAsset.AssetCustom.AnyAndNotNull())
            {
                if (fromAsset.AssetCustom != null && fromAsset.AssetCustom.AnyAndNotNull())
                {
                    var toAssetCustom = toAsset.AssetCustom[0];

                    // There seems to be no value used for the state in most places,
                    // but we apply it nonetheless since it's the records that are most suited for it.
                    if (makeActive)
                    {
                        toAssetCustom.State = fromAsset.AssetCustom[0].State;
                    }

                    if (toAssetCustom.ManufacturerLock == null || toAssetCustom.ManufacturerLock != true)
                    {
                        toAssetCustom.Manufacturer = fromAsset.AssetCustom[0].Manufacturer;
                    }

                    if (toAssetCustom.LockSystemSku == null || toAssetCustom.LockSystemSku != true)
                    {
                        toAssetCustom.SystemSku = fromAsset.AssetCustom[0].SystemSku;
                    }

                    if (toAssetCustom.PurchaseDateLock == null || toAssetCustom.PurchaseDateLock != true)
                    {
                        toAssetCustom.PurchaseDate = fromAsset.AssetCustom[0].PurchaseDate;
                    }

                    if (toAssetCustom.WarrantyDateLock == null || toAssetCustom.WarrantyDateLock != true)
                    {
                        toAssetCustom.Warrantydate = fromAsset.AssetCustom[0].Warrantydate;
                    }

                    if (toAssetCustom.ContactLock == null || toAssetCustom.ContactLock != true)
                    {
                        toAssetCustom.Contact = fromAsset.AssetCustom[0].Contact;
                    }

                    if (toAssetCustom.LocationLock == null || toAssetCustom.LocationLock != true)
                    {
                        toAssetCustom.Location = fromAsset.AssetCustom[0].Location;
                    }

                    // The custom record's change date is set even when every lock blocks the field
                    // updates.
                    toAssetCustom.Lastchanged = now;
                }
            }

            // The stored MAC list is made to match the scanned one exactly.
            var macAddressesToAdd = fromAsset.AssetMacAddresses.Select(x => x.Mac).ToList();

            UpdateMacAddresses(toAsset, macAddressesToAdd);
        }

        /// <summary>
        /// Updates the mac addresses.
        /// </summary>
        /// <param name="toAsset">The toAsset.</param>
        /// <param name="macAddressesToAdd">The mac addresses to add.</param>
        private static void UpdateMacAddresses(Asset toAsset, List<string> macAddressesToAdd)
        {
            // Remove the current ones so we can properly update
            var assetMacAddressesToRemove = toAsset.AssetMacAddresses.Where(x => !macAddressesToAdd.Contains(x.Mac)).ToList();
            foreach (var assetMacAddress in assetMacAddressesToRemove)
            {
                toAsset.AssetMacAddresses.Remove(assetMacAddress);
            }

            // Each scanned MAC is added at most once if it is not already present. Duplicates in
            // the scanned list are added only once when they are absent, because the check list is
            // not refreshed inside the loop.
            List<string> macAddressesToAddCheck = toAsset.AssetMacAddresses.Select(x => x.Mac).ToList();
            foreach (var macToAdd in macAddressesToAdd.Where(macToAdd => !macAddressesToAddCheck.Contains(macToAdd)))
            {
                toAsset.AssetMacAddresses.Add(new AssetMacAddress { Mac = macToAdd });
            }
        }

        /// <summary>
        /// Removes the hosts without instance.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        private void RemoveHostsWithoutInstance(IDbContext dbContext)
        {
            var hostsWithoutInstances = this.hostRepository.GetHostsThatHaveNoInstances(dbContext);
            this.hostRepository.RemoveAndSaveMultiple(hostsWithoutInstances, dbContext);
        }

        /// <summary>
        /// Removes the amis without instance.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        private void RemoveAmisWithoutInstance(IDbContext dbContext)
        {
            var amisWithoutInstances = this.amiRepository.GetAmisThatHaveNoInstances(dbContext);
            this.amiRepository.RemoveAndSaveMultiple(amisWithoutInstances, dbContext);
        }

        /// <summary>
        /// Updates the or add amis.
        /// </summary>
        /// <param name="amis">The amis.</param>
        /// <param name="dbAmis">The database amis.</param>
        /// <param name="instance">The instance.</param>
        private static void UpdateOrAddAmis(IEnumerable<Ami> amis, IList<Ami> dbAmis, Instance instance)
        {
            // An instance whose image id is not among the scanned AMIs keeps whatever AMI it had.
            var ami = GetAmiByAmiId(instance.ImageId, amis);

            if (ami == null)
            {
                return;
            }

            var dbAmi = dbAmis.FirstOrDefault(x => x.ImageId.Equals(ami.ImageId, StringComparison.InvariantCultureIgnoreCase));

            if (dbAmi == null)
            {
                // The new AMI is added to the shared list, so other instances with the same image
                // id in this run reuse this object instead of inserting a second copy.
                dbAmis.Add(ami);
                instance.Ami = ami;

                return;
            }

            // The stored AMI keeps its identity and takes the scanned values, matched by image id
            // ignoring case.
            UpdateAmiWithAmi(ami, dbAmi);
            instance.Ami = dbAmi;
        }

        /// <summary>
        /// Updates the ami with ami.
        /// </summary>
        /// <param name="fromAmi">From ami.</param>
        /// <param name="toAmi">To ami.</param>
        private static void UpdateAmiWithAmi(Ami fromAmi, Ami toAmi)
        {
            toAmi.Architecture = fromAmi.Architecture;
            toAmi.CreationDate = fromAmi.CreationDate;
            toAmi.Description = fromAmi.Description;
            toAmi.EnaSupport = fromAmi.EnaSupport;
            toAmi.Hypervisor = fromAmi.Hypervisor;
            toAmi.ImageLocation = fromAmi.ImageLocation;
            toAmi.ImageOwnerAlias = fromAmi.ImageOwnerAlias;
            toAmi.ImageType = fromAmi.ImageType;
            toAmi.LastChanged = fromAmi.LastChanged;
            toAmi.Name = fromAmi.Name;
            toAmi.OwnerId = fromAmi.OwnerId;
            toAmi.Platform = fromAmi.Platform;
            toAmi.Public = fromAmi.Public;
            toAmi.RootDeviceName = fromAmi.RootDeviceName;
            toAmi.State = fromAmi.State;
            toAmi.StateReason = fromAmi.StateReason;
            toAmi.RootDeviceType = fromAmi.RootDeviceType;
            toAmi.SriovNetSupport = fromAmi.SriovNetSupport;
            toAmi.VirtualizationType = fromAmi.VirtualizationType;
        }

        /// <summary>
        /// Gets the ami by ami id.
        /// </summary>
        /// <param name="amiId">The ami id.</param>
        /// <param name="search">The search.</param>
        /// <returns>Ami or null.</returns>
        private static Ami GetAmiByAmiId(string amiId, IEnumerable<Ami> search)
        {
            return search.FirstOrDefault(a => string.Equals(a.ImageId, amiId, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Updates the or add hosts.
        /// </summary>
        /// <param name="hosts">The hosts.</param>
        /// <param name="dbHosts">The database hosts.</param>
        /// <param name="instance">The instance.</param>
        private static void UpdateOrAddHosts(List<Host> hosts, IList<Host> dbHosts, Instance instance)
        {
            // The first host whose InstanceIds contains this instance, ignoring case, is used.
            var host = GetHostForInstance(hosts, instance.InstanceId);

            if (host == null)
            {
                return;
            }

            var dbHost = dbHosts.FirstOrDefault(h => string.Equals(h.HostId, host.HostId, StringComparison.InvariantCultureIgnoreCase));

            if (dbHost == null)
            {
                // As with AMIs, the new host is shared through the list, so instances on the same
                // host in this run link to one object.
                dbHosts.Add(host);
                instance.Host = host;

                return;
            }

            UpdateHostWithHost(host, dbHost);
            instance.Host = dbHost;
        }

        /// <summary>
        /// Updates the host with host.
        /// </summary>
        /// <param name="fromHost">From host.</param>
        /// <param name="toHost">To host.</param>
        private static void UpdateHostWithHost(Host fromHost, Host toHost)
        {
            toHost.AutoPlacement = fromHost.AutoPlacement;
            toHost.AvailabilityZone = fromHost.AvailabilityZone;
            toHost.AvailableVCpus = fromHost.AvailableVCpus;
            toHost.Cores = fromHost.Cores;
            toHost.TotalVCpus = fromHost.TotalVCpus;
            toHost.Sockets = fromHost.Sockets;
            toHost.InstanceType = fromHost.InstanceType;
            toHost.ReleaseTime = fromHost.ReleaseTime;
            toHost.AvailableCapacity = fromHost.AvailableCapacity;
            toHost.TotalCapacity = fromHost.TotalCapacity;
            toHost.State = fromHost.State;
        }

        /// <summary>
        /// Gets the host for instance.
        /// </summary>
        /// <param name="hosts">The hosts.</param>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>Host or null.</returns>
        private static Host GetHostForInstance(IEnumerable<Host> hosts, string instanceId)
        {
            // When several hosts list the same instance id, the first one in list order wins.
            return hosts.ToList().FirstOrDefault(a => a.InstanceIds.Any(i => string.Equals(i, instanceId, StringComparison.InvariantCultureIgnoreCase)));
        }

        /// <summary>
        /// Gets the container asset.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="newUnique">The new unique.</param>
        /// <param name="now">The date time now.</param>
        /// <returns>The asset.</returns>
        private Asset GetAssetFromContainer(Container container, string newUnique, DateTime now)
        {
            var asset = new Asset()
            {
                AssetName = string.IsNullOrEmpty(container.VpcId) ? "Default VPC" : (string.IsNullOrEmpty(container.Name) ? container.VpcId : container.Name),
                Assettype = string.IsNullOrEmpty(container.VpcId) ? AssetTypes.AMAZON_EC2_NON_VPC : AssetTypes.AWS_CONTAINER,
                AssetCustom = new List<AssetCustom> { new AssetCustom { Manufacturer = "Amazon" } },
                Firstseen = now,
                Lastseen = now,
                Lasttried = now,
                LastSaved = now,
                LastChanged = now,
                Scanserver = this.scanConfig.ThisServer,
                ServiceVersion = this.scanConfig.ServiceVersion,
                LocationID = -1,
                ScannedBy = ScannedBy.AmazonWebService
            };

            // AssetUnique must be set here, it cannot be set from the domain because of some circular dependency
            asset.AssetUnique = GetContainerAssetUnique(container, newUnique, asset);

            return asset;
        }

        /// <summary>
        /// Gets the container asset unique.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="newUnique">The new unique.</param>
        /// <param name="asset">The asset.</param>
        /// <returns>The unique.</returns>
        private static string GetContainerAssetUnique(Container container, string newUnique, Asset asset)
        {
            // A container without a VPC id falls back to the first instance id passed in, so its
            // unique stays stable between scans as long as that instance remains first.
            return Asset.CreateAssetUnique(asset.Assettype, string.Empty, asset.AssetName, string.IsNullOrEmpty(container.VpcId) ? newUnique : container.VpcId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0);
        }

        /// <summary>
        /// Removes the stale containers.
        /// </summary>
        /// <param name="containers">The containers.</param>
        /// <param name="dbContext">The database context.</param>
        private void RemoveStaleContainers(IReadOnlyCollection<Container> containers, IDbContext dbContext)
        {
            // An empty list returns before anything is removed or saved.
            if (containers.Count == 0)
            {
                return;
            }

            // These are the container database Ids, not VPC ids.
            var vpcIdsToKeep = containers.Select(x => x.Id).ToArray();

            this.containerRepository.RemoveBy(c => vpcIdsToKeep.Contains(c.Id), dbContext);
            dbContext.SaveChanges();
        }

        private void LogMessage(string message, Exception ex, LogLevel logLevel)
        {
            Logging.LogSection(LogSection.HttpService, logLevel, ex, message);
        }

        /// <summary>
        /// Marks all tasks as Scan Now = false
        /// </summary>
        /// <param name="scanServer">the AWS Scan Server</param>
        /// <param name="dbContextFactory">The database context factory.</param>
        public void Interrupt(string scanServer, IDbContextFactory dbContextFactory)
        {
            this.LogMessage("AWS Scanner is Interrupting", null, LogLevel.Verbose);
            // This uses the factory passed in, not the injected one, and commits all the changes
            // in a single save.
            using (var context = dbContextFactory.Create())
            {
                var regions = this.awsScanningRegionRepository.GetByServerName(scanServer, context);
                foreach (var r in regions)
                {
                    // Only the ScanNow flag is cleared. Enabled and other settings are left as
                    // they are, so the regions are picked up again at the next scheduled scan.
                    r.ScanNow = false;
                }

                context.SaveChanges();
            }
        }
    }
}
