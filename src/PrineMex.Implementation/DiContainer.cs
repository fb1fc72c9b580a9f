using Ralvorix.PassiveScanning;
using Ralvorix.PassiveScanning.Domain;
using Ralvorix.Scanning;
using Ralvorix.Scanning.PowerShell;
using Ralvorix.Scanning.Wmi;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.AssetExclusion;
using PrineMex.BL.AutoUpdater;
using PrineMex.BL.AWS;
using PrineMex.BL.Citrix;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Echo;
using PrineMex.BL.Helper;
using PrineMex.BL.HTTP;
using PrineMex.BL.HyperV;
using PrineMex.BL.Licenses.LicenseFactories;
using PrineMex.BL.Office365;
using PrineMex.BL.Recognition;
using PrineMex.BL.Registry;
using PrineMex.BL.Vmware;
using PrineMex.BL.WindowsCluster;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Lec;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.AirWatch;
using PrineMex.IBL.AssetExclusion;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Azure;
using PrineMex.IBL.Citrix;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Helper;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.Intune;
using PrineMex.IBL.Office365;
using PrineMex.IBL.PerformanceCounters;
using PrineMex.BL.PerformanceCounters;
using PrineMex.IBL.Privacy;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.Vmware;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.ISA.HyperV;
using PrineMex.ISA.Recognition;
using PrineMex.ISA.Vmware;
using PrineMex.ISA.WindowsCluster;
using PrineMex.SA;
using PrineMex.SA.Citrix;
using PrineMex.SA.CreateLicenseToken;
using PrineMex.SA.HyperV;
using PrineMex.SA.Recognition;
using PrineMex.SA.Vmware;
using PrineMex.SA.WindowsCluster;
using PrineMex.Utilities;
using PrineMex.Utilities.Authentication;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.EventAggregator;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.BaseClasses;
using PrineMex.Config;
using PrineMex.Echo;
using PrineMex.Helper;
using PrineMex.HyperV;
using PrineMex.Interfaces;
using PrineMex.IpScanning;
using PrineMex.Queue;
using PrineMex.Recognition;
using PrineMex.UpgradeActions;
using PrineMex.WarrantyScanning;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.BL.Licenses;
using PrineMex.LECServiceAgent.BL.MessageHandling;
using PrineMex.LECServiceAgent.DL.Infrastructure;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.SA;
using PrineMex.SA.AirWatch;
using PrineMex.SA.ChromeOs;
using PrineMex.BL.ChromeOs;

using log4net;
using PrineMex.BL.Configuration;
using SimpleInjector;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Security.Authentication;

namespace PrineMex
{
    public class DiContainer
    {
        private static Container _container;
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void Initialize()
        {
            CreateContainer();
        }

        public static void Dispose()
        {
            // Disposing the container also disposes the singletons it created. Setting the field
            // to null afterwards makes later GetInstance calls fail instead of using a disposed
            // container.
            _container?.Dispose();
            _container = null;
        }

        private static void CreateContainer()
        {
            try
            {
                // Any earlier container is overwritten without being disposed. Call Dispose first
                // if the container is rebuilt.
                _container = new Container();
                // Set before any Register call so that every registration below without an
                // explicit lifestyle is a single shared instance for the life of the container.
                // Components that hold per-call state must not rely on this default.
                _container.Options.DefaultLifestyle = Lifestyle.Singleton;
                // The jobs are resolved by their class without a registration (SimpleInjector 5 refuses that by default).
                _container.Options.ResolveUnregisteredConcreteTypes = true;
                // Utilities

                _container.RegisterInstance<ICredentialEncryptionManager>(new CredentialEncryptionManager(true));
                // Plain Register calls let the container build the implementation through its
                // constructor. RegisterInstance, used elsewhere, supplies an object that already
                // exists instead.
                _container.Register<IManufactorProvider, ManufactorProvider>();

                _container.Register<IJobRunner, JobRunner>();

                // Queues
                _container.Register<IComputerWaitQueue, ComputerWaitQueue>();
                _container.Register<IIpWaitQueue, IpWaitQueue>();

                // Bussiness Layer
                _container.Register<IAssetManager, AssetManager>();
                _container.Register<IAssetGroupManager, AssetGroupManager>();
                _container.Register<IAssetFactory, AssetFactory>();
                _container.Register<IAssetMacAddressManager, AssetMacAddressManager>();
                _container.Register<IAssetUserRelationManager, AssetUserRelationManager>();

                _container.Register<IAdUserManager, AdUserManager>();
                _container.Register<ISoftwareManager, SoftwareManager>();
                _container.Register<IAssetCustomManager, AssetCustomManager>();
                _container.Register<IAssetErrorManager, AssetErrorManager>();
                _container.Register<IAssetTypeExcludeManager, AssetTypeExcludeManager>();
                _container.Register<IAssetExclusionReasonManager, AssetExclusionReasonManager>();

                _container.Register<IEventAggregator, EventAggregator>();

                _container.RegisterInstance<IDataEncryption>(new DataEncryption());

                _container.Register<IAssetJournalTrackerBlackList, AssetJournalTrackerBlackList>();

                _container.Register<ITableInfoReader, TableInfoReader>();

                _container.Register<IDatabaseSqlRepository, DatabaseSqlRepository>();
                _container.Register<IDatabaseSqlServerManager, DatabaseSqlServerManager>();

                _container.Register<IKinesisServiceAgentFactory, KinesisServiceAgentFactory>();
                _container.Register<IAwsKinesisManager, AwsKinesisManager>();

                _container.Register<IS3ServiceAgentFactory, S3ServiceAgentFactory>();
                _container.Register<IAwsS3Manager, AwsS3Manager>();

                _container.Register<IDbContextFactory, DbContextFactory>();
                // DB.Instance is handed over as it exists at this point and is not created by the
                // container.
                _container.RegisterInstance<IDB>(DB.Instance);
                _container.Register<IDynamicGroupRepository, DynamicGroupRepository>();

                _container.Register<IEchoGroupManager, EchoGroupManager>();
                _container.Register<IClientConfigManager, ClientConfigManager>();
                _container.Register<global::PrineMex.IBL.Echo.IEchoConfigurationServiceAgentFactory, global::PrineMex.BL.Echo.EchoConfigurationServiceAgentFactory>();
                _container.Register<IEchoRelayConfigManagerFactory, EchoRelayConfigManagerFactory>();

                _container.Register<IFolderConnecter, FolderConnecter>();
                _container.Register<IAssetJournalManager, AssetJournalManager>();
                _container.Register<IAsServerManager, AsServerManager>();
                _container.Register<IScanFileManager, ScanFileManager>();
                // SnmpScanner is exposed only as ICredentialUpdater. Anything that needs other
                // interfaces of it cannot resolve it through them.
                _container.Register<ICredentialUpdater, SnmpScanner>();
                _container.Register<IOidManager, OidManager>();
                _container.Register<IEchoManager, EchoManager>();
                _container.Register<IRegistryManager, RegistryManager>();

                _container.Register<IIpScan, IpScanner>();
                _container.Register<ICitrixScanning, CitrixScanning>();
                _container.Register<ICitrixClient, CitrixClient>();
                _container.Register<ICitrixManager, CitrixManager>();
                _container.Register<IVmwareGuestManager, VmwareGuestManager>();
                _container.Register<IEsxiManager, EsxiManager>();
                _container.Register<IVCenterManager, VCenterManager>();
                _container.Register<IVCenterClient, VCenterClient>();
                _container.Register<IServiceStart, ServiceStarter>();
                _container.Register<IScanHistory, ScanHistory>();
                _container.Register<IHypervScanning, HypervScanning>();

                _container.Register<IDateTimeService, DateTimeService>();
                _container.Register<IPassiveScanner, PassiveScanner>();

                _container.Register<IFirstRunManager, FirstRunManager>();
                _container.Register<IFirstRunHelper, FirstRunHelper>();
                _container.Register<IAzureServiceAgent, AzureServiceAgent>();
                // The caches are registered under their concrete types, so consumers must depend
                // on the class itself.
                _container.Register<AzureScanningTargetCache, AzureScanningTargetCache>();
                _container.Register<AwsScanningRegionCache, AwsScanningRegionCache>();

                _container.Register<IScanParser, EchoListener>();

                _container.Register<IAzureScanningManager, AzureScanningManager>();
                _container.Register<IEnterpriseLogger, EnterpriseLogger>();
                _container.Register<IVersionManager, VersionManager>();
                _container.Register<global::PrineMex.LECServiceAgent.Interfaces.ISA.IEnterpriseServiceAgent, EnterpriseServiceAgent>();
                _container.Register<IChromeOsServiceAgent, ChromeOsServiceAgent>();
                _container.Register<IChromeOsManager, ChromeOsManager>();
                _container.Register<IAwsServiceAgent, AwsServiceAgent>();
                _container.Register<IAwsManager, AwsManager>();
                _container.Register<IMetricsCloudCommunicator, MetricsCloudCommunicator>();
                _container.Register<IAutoUpdateApiManager, AutoUpdateApiManager>();
                _container.Register<IAutoUpdateHistoryManager, AutoUpdateHistoryManager>();
                _container.Register<IAsServerAutoUpdateManager, AsServerAutoUpdateManager>();
                _container.Register<IPrivacyManager, PrivacyManager>();

                _container.Register<IPerformanceCountersAgent, PerformanceCountersAgent>();
                _container.Register<IPerformanceCountersManager, PerformanceCountersManager>();

                _container.Register<ISccmServiceAgent, SccmServiceAgent>();
                _container.Register<ISccmScanningManager, SccmScanningManager>();

                _container.Register<IIntuneManager, IntuneManager>();
                _container.Register<IIntuneAgent, IntuneAgent>();

                _container.Register<IMemoryHelper, MemoryHelper>();

                // Scanning classes
                _container.Register<IScanningBase, ScanningBase>();
                _container.Register<IActiveDirectory, ActiveDirectory>();
                _container.Register<IEventLogScanning, EventLogScanning>();
                _container.Register<IActiveScanning, ActiveScanner>();
                _container.Register<ICleanup, CleanupService>();
                _container.Register<IWmiScanningManager, WmiScanningManager>();
                _container.Register<IWmiSqlServerManager, WmiSqlServerManager>();
                _container.Register<IWmiWindowsClusterNodeManager, WmiWindowsClusterNodeManager>();

                _container.Register<ISqlServerManager, SqlServerManager>();

                // WindowsCluster
                _container.Register<IWindowsClusterNodeManager, WindowsClusterNodeManager>();
                _container.Register<IWindowsClusterManager, WindowsClusterManager>();
                _container.Register<IWindowsClusterLogManager, WindowsClusterLogManager>();

                _container.Register<IWindowsClusterLogClient, WindowsClusterLogClient>();

                _container.Register<IHyperVGuestManager, HyperVGuestManager>();
                _container.Register<IHyperVLogManager, HyperVLogManager>();

                _container.Register<IHyperVLogClient, HyperVLogClient>();
                _container.Register<IPowerShellManager, PowerShellManager>();
                _container.Register<IHttpClientFactory, ProxySupportedHttpClientFactory>();
                _container.Register<IClientProxySettingsProvider, ClientProxySettingsProvider>();
                _container.Register<IAdComputerManager, AdComputerManager>();
                _container.Register<IThreadListManager, ThreadListManager>();
                _container.Register<ILsFallBackListManager, LsFallBackListManager>();
                _container.Register<IProcessTableManager, ProcessTableManager>();
                _container.Register<IScanProgressManager, ScanProgressManager>();
                _container.Register<IPushWaitQueueManager, PushWaitQueueManager>();
                _container.Register<IAdsiScheduleScanning, AdsiScheduleScanner>();
                _container.Register<IScanProgress, Helper.ScanProgress>();

                _container.Register<ISsdpDiscovery, SsdpDiscovery>();
                _container.Register<IAssetSaver, FileVersionScanner>();

                _container.Register<IAlertMailing, AlertMailer>();


                _container.Register<IComputerScanning, ComputerScanner>();
                _container.Register<IPushScanning, PushScanning>();
                _container.Register<ISchemaSetup, WaitTimeInitializer>();
                _container.Register<IAssetUpdater, DiscoveryRunner>();
                _container.Register<IRegistryScanning, RegistryScanner>();
                _container.Register<IAssetStatusWriter, DataSink>();
                _container.Register<IUserScanning, UserScanning>();
                _container.Register<IWorkgroupScanning, WorkgroupScanning>();
                _container.Register<IWarrantyScanning, WarrantyScanService>();
                _container.Register<IDellWarrantyScanner, DellWarrantyScanner>();
                _container.Register<IAuthenticationManager, AuthenticationManager>();

                // JobExecutorFactory is registered under two service types. Each Register call
                // gets its own singleton registration, so the round-trip and status factories are
                // two separate instances, not one shared object.
                _container.Register<IRoundTripJobExecutorFactory, JobExecutorFactory>();
                _container.Register<IStatusJobExecutorFactory, JobExecutorFactory>();

                // LEC
                _container.Register<IServiceIntegrationConfigurationFactory, ServiceIntegrationConfigurationFactory>();


                // This is read once while the container is built. A later change to the
                // configuration file does not affect the ScanConfiguration singleton once it has
                // been created.
                ConnectionStringSettings ralvorixConnectionConfiguration = ConfigurationManager.ConnectionStrings["ralvorix"];

                _container.Register<ISqlRepository, SqlRepository>();
                // ScanConfiguration is built by hand because it needs the "ralvorix" connection
                // string, which the container cannot supply. The delegate runs on first
                // resolution, not now, so a missing connection string entry surfaces as a null
                // reference when Verify or the first caller resolves it, and is then logged and
                // rethrown by the catch below.
                _container.Register<ScanConfiguration>(() =>
                    new ScanConfiguration(
                        ralvorixConnectionConfiguration.ConnectionString,
                        _container.GetInstance<IEchoRelayConfigManagerFactory>(),
                        _container.GetInstance<IRegistryManager>(),
                        _container.GetInstance<IDbContextFactory>(),
                        _container.GetInstance<ISqlRepository>(),
                        _container.GetInstance<IDateTimeService>()));
                // IScanConfig is forwarded to the ScanConfiguration registration instead of being
                // registered against the class directly, so both service types share the one
                // singleton and the same connection string and dependencies.
                _container.Register<IScanConfig>(() => _container.GetInstance<ScanConfiguration>());
                // Resolves through the shared ScanConfiguration singleton. With the singleton
                // default, whatever TsysIPLocations returns on first resolution is kept for the
                // life of the container.
                _container.Register<ITsysIpLocations>(() => _container.GetInstance<ScanConfiguration>().TsysIPLocations);

                _container.Register<IOffice365Client, Office365Client>();
                _container.Register<IOffice365Manager, Office365Manager>();
                _container.Register<IExchangeClient, ExchangeClient>();
                _container.Register<IExchangeManager, ExchangeManager>();
                _container.Register<INtlogMessageManager, NtlogMessageManager>();
                _container.Register<IRoleManager, RoleManager>();
                _container.Register<ISystemConfig, SystemConfig>();
                _container.Register<IAirWatchServiceAgent, AirWatchServiceAgent>();
                _container.Register<IAirWatchManager, AirWatchManager>();

                _container.Register<ILecMessageHandlerFactory, LecMessageHandlerFactory>();
                _container.Register<ILecCommandManager, LecCommandManager>();
                _container.Register<ILecConnectionManager, LecConnectionManager>();
                _container.Register<ICloudApiManager, CloudApiManager>();
                _container.Register<ICloudUnlinkingManager, CloudUnlinkingManager>();
                _container.Register<ISqsManager, SqsManager>();
                _container.Register<ISystemPackageScheduleManager, SystemPackageScheduleManager>();
                _container.Register<IScanningQueueStatusManager, ScanningQueueStatusManager>();
                _container.Register<IInstallationDataManager, InstallationDataManager>();

                // Licensing
                _container.Register<ILecLicenseManager, LecLicenseManager>();
                _container.Register<ICloudSyncStatusManager, CloudSyncStatusManager>();
                _container.Register<IEncodedLicenseInformationSource, TsysConfigLicenseInformationSource>();
                _container.Register<ILecLicenseChecker, LecLicenseChecker>();
                _container.Register<ILecAuthenticationManager, LecAuthenticationManager>();
                _container.Register<ICreateLicenseTokenServiceAgent, CreateLicenseTokenServiceAgent>();
                _container.Register<ICreateLicenseTokenManager, CreateLicenseTokenManager>();

                _container.Register<IRecognitionDataDispatcher, RecognitionDataDispatcher>();
                _container.Register<IRecognitionApiCommunicator, RecognitionApiCommunicator>();
                _container.Register<IRecognitionManager, RecognitionManager>();
                _container.Register<IRecognitionQueueManager, RecognitionQueueManager>();
                _container.Register<IRecognitionConfigurationManager, RecognitionConfigurationManager>();
                _container.Register<INegotiatedTermsManager, NegotiatedTermsManager>();
                _container.Register<IAssetTypeMapper, AssetTypeMapper>();

                _container.Register<UpgradeActionManager, UpgradeActionManager>();
                _container.Register<IPerformUnlinkCloudInstallationWithoutDataDeletion, PerformUnlinkCloudInstallationWithoutDataDeletion>();
                _container.Register<IPrefillRecognition, PrefillRecognition>();
                _container.Register<ICheckNegotiatedTerms, CheckNegotiatedTerms>();

                _container.Register<IScannedAssetRecognitionManager, ScannedAssetRecognitionManager>();
                _container.Register<IAssetRadarManager, AssetRadarManager>();

                _container.Register<IIpRescanner, IpRescanner>();
                _container.Register<ILicenseTokenManager, LicenseTokenManager>();

                // Repositories
                var repositoryInterfaces = _container.GetTypesToRegister(typeof(RepositoryBase<>),
                    new[] { typeof(AssetRepository).Assembly }, new TypesToRegisterOptions
                    {
                        IncludeGenericTypeDefinitions = false,
                        IncludeComposites = false
                    });

                //Register repositories manually, using their own interfaces
                var exclusions = new List<string> { "ILsRepository", "ICanRemoveOldAndUnlinked" };
                // Every concrete class deriving from RepositoryBase<> in the AssetRepository
                // assembly is registered under each of its own non-generic interfaces. Constructed
                // generic interfaces are skipped, and so are the names in the exclusions list,
                // which are matched by simple name only.
                foreach (var repository in repositoryInterfaces)
                {
                    // If two repositories implement the same interface, the second Register call
                    // for that service type makes the container throw, and that error is logged
                    // and rethrown below.
                    foreach (var repositoryInterface in repository.GetInterfaces().Where(
                        a => !a.IsConstructedGenericType && !exclusions.Contains(a.Name)))
                        _container.Register(repositoryInterface, repository);
                }

                // Every IMessageHandler implementation in the AssetMessageHandler assembly is
                // registered as one collection, so adding a handler class there is enough to
                // include it.
                _container.Collection.Register<IMessageHandler>(typeof(AssetMessageHandler).Assembly);

                //Check to make sure no configuration errors occured
                _container.Verify();
            }
            catch (Exception ex)
            {
                // Any failure while registering or verifying is logged and rethrown, so start-up
                // fails rather than running with a partial container.
                Log.Error("Error instantiating DI Container", ex);
                throw;
            }
        }

        /// <summary>
        /// Resolves from the shared static container. A resolution error is logged with the service
        /// name and rethrown, and calling this before Initialize or after Dispose throws because
        /// _container is null.
        /// </summary>
        public static TService GetInstance<TService>() where TService : class
        {
            try
            {
                // The cast through "as" gives null only if the resolved object is not a TService.
                // It never turns a failed resolution into null, because failures throw.
                return _container.GetInstance(typeof(TService)) as TService;
            }

            catch (Exception ex)

            {
                Log.Error("Error creating instance for " + typeof(TService).Name, ex);
                throw;
            }
        }
    }
}
