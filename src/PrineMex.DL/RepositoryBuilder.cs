/*
 * Builds one fixed table of repository instances per application domain, keyed by the hash of each
 * class name, and hands those instances out by type. The static constructor creates a single
 * DbContextFactory and passes it to every repository, so all callers of GetRepository share the
 * same instances and the same factory. GetRepository turns T back into the class name, dropping
 * the leading character of an interface name, then hashes the name and indexes the table. A
 * repository is reachable only if it has a line in the initializer, since this class has no other
 * way to register one.
 */
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Azure;
using PrineMex.DL.Repositories.Citrix;
using PrineMex.DL.Repositories.Configuration;
using PrineMex.DL.Repositories.Lec;
using PrineMex.DL.Repositories.Powershell;
using PrineMex.DL.Repositories.ScanningTargets;
using PrineMex.DL.Repositories.Vmware;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.DateSources;
using System.Collections.Generic;

namespace PrineMex.DL
{
    public static class RepositoryBuilder
    {
        /// <summary>
        /// The key is string.GetHashCode of the simple class name, computed both here and in
        /// GetRepository within the same process, so the hash only has to stay consistent for the
        /// life of the process; namespaces are not part of the key.
        /// </summary>
        private static readonly Dictionary<int, ILsRepository> RepositoryDictionary;

        /// <summary>
        /// The runtime runs this once, before the first GetRepository call. If it throws, for
        /// instance because two names hash alike and the initializer's Add rejects the duplicate
        /// key, every later use of the class throws TypeInitializationException.
        /// </summary>
        static RepositoryBuilder()
        {
            // One factory serves all entries, so every repository draws its contexts from the same
            // source.
            var dbContextFactory = new DbContextFactory();
            // Created only to be handed to OidTargetRepository below; it gets no table entry of
            // its own, so GetRepository cannot return it.
            var dynamicGroupRepository = new DynamicGroupRepository();

            // Each entry pairs nameof(SomeClass) with a new instance of that same class, and
            // GetRepository depends on that pairing: a key built from one name holding a value of
            // another type would make its as T cast yield null.
            RepositoryDictionary = new Dictionary<int, ILsRepository>
            {
                {nameof(AsServerRepository).GetHashCode(), new AsServerRepository(dbContextFactory)},
                {nameof(CitrixPoolRepository).GetHashCode(), new CitrixPoolRepository(dbContextFactory)},
                {nameof(CitrixHostRepository).GetHashCode(), new CitrixHostRepository(dbContextFactory)},
                {nameof(EchoRelayConfigRepository).GetHashCode(), new EchoRelayConfigRepository(dbContextFactory)},
                {nameof(EchoGroupRepository).GetHashCode(), new EchoGroupRepository(dbContextFactory, new DummyDateTimeService())},
                {nameof(EchoAssetRepository).GetHashCode(), new EchoAssetRepository(dbContextFactory)},
                {nameof(SystemConfigRepository).GetHashCode(), new SystemConfigRepository(dbContextFactory)},
                {nameof(SystemRegistryRepository).GetHashCode(), new SystemRegistryRepository(dbContextFactory)},
                {nameof(SystemFileRepository).GetHashCode(), new SystemFileRepository(dbContextFactory)},
                {nameof(SystemSerialRepository).GetHashCode(), new SystemSerialRepository(dbContextFactory)},
                {nameof(VcenterRepository).GetHashCode(), new VcenterRepository(dbContextFactory)},
                {nameof(AssetRepository).GetHashCode(), new AssetRepository(dbContextFactory)},
                {nameof(EsxiRepository).GetHashCode(), new EsxiRepository(dbContextFactory)},
                {nameof(AssetGroupRepository).GetHashCode(), new AssetGroupRepository(dbContextFactory)},
                {nameof(AssetMacAddressRepository).GetHashCode(), new AssetMacAddressRepository(dbContextFactory)},
                {nameof(DatacenterRepository).GetHashCode(), new DatacenterRepository(dbContextFactory)},
                {nameof(VmwareGuestRepository).GetHashCode(), new VmwareGuestRepository(dbContextFactory)},
                {nameof(SnmpInfoRepository).GetHashCode(), new SnmpInfoRepository(dbContextFactory)},
                {nameof(AssetErrorRepository).GetHashCode(), new AssetErrorRepository(dbContextFactory)},
                {nameof(AssetCustomRepository).GetHashCode(), new AssetCustomRepository(dbContextFactory)},
                {nameof(PowershellDefinitionRepository).GetHashCode(), new PowershellDefinitionRepository(dbContextFactory)},
                {nameof(PowershellResultLastscanRepository).GetHashCode(), new PowershellResultLastscanRepository(dbContextFactory)},
                {nameof(PowershellResultRepository).GetHashCode(), new PowershellResultRepository(dbContextFactory)},
                {nameof(SoftwareRepository).GetHashCode(), new SoftwareRepository(dbContextFactory)},
                {nameof(OidTargetRepository).GetHashCode(), new OidTargetRepository(dbContextFactory, dynamicGroupRepository)},
                {nameof(OidDataRepository).GetHashCode(), new OidDataRepository(dbContextFactory)},
                {nameof(OidKeyRepository).GetHashCode(), new OidKeyRepository(dbContextFactory)},
                {nameof(AdComputerScanningTargetRepository).GetHashCode(), new AdComputerScanningTargetRepository(dbContextFactory)},
                {nameof(AdPathEventLogScanningTargetRepository).GetHashCode(), new AdPathEventLogScanningTargetRepository(dbContextFactory)},
                {nameof(AdUserPathScanningTargetRepository).GetHashCode(), new AdUserPathScanningTargetRepository(dbContextFactory)},
                {nameof(AssetGroupScanningTargetRepository).GetHashCode(), new AssetGroupScanningTargetRepository(dbContextFactory)},
                {nameof(AssetTypeScanningTargetRepository).GetHashCode(), new AssetTypeScanningTargetRepository(dbContextFactory)},
                {nameof(AwsScanningRegionRepository).GetHashCode(), new AwsScanningRegionRepository(dbContextFactory)},
                {nameof(AzureScanningTargetRepository).GetHashCode(), new AzureScanningTargetRepository(dbContextFactory)},
                {nameof(IntuneScanningTargetRepository).GetHashCode(), new IntuneScanningTargetRepository(dbContextFactory)},
                {nameof(IpRangeScanningTargetRepository).GetHashCode(), new IpRangeScanningTargetRepository(dbContextFactory)},
                {nameof(Office365ScanningTargetRepository).GetHashCode(), new Office365ScanningTargetRepository(dbContextFactory)},
                {nameof(ReportScanningTargetRepository).GetHashCode(), new ReportScanningTargetRepository(dbContextFactory)},
                {nameof(WindowsComputerEventLogScanningTargetRepository).GetHashCode(), new WindowsComputerEventLogScanningTargetRepository(dbContextFactory)},
                {nameof(WindowsComputerScanningTargetRepository).GetHashCode(), new WindowsComputerScanningTargetRepository(dbContextFactory)},
                {nameof(WorkgroupScanningTargetRepository).GetHashCode(), new WorkgroupScanningTargetRepository(dbContextFactory)},
                {nameof(ScanScheduleRepository).GetHashCode(), new ScanScheduleRepository(dbContextFactory)},
                {nameof(AdDomainScanningTargetRepository).GetHashCode(), new AdDomainScanningTargetRepository(dbContextFactory)},
                {nameof(SystemCredentialRepository).GetHashCode(), new SystemCredentialRepository(dbContextFactory)},
                {nameof(AzureScanningFilterRepository).GetHashCode(), new AzureScanningFilterRepository(dbContextFactory)},
                {nameof(NewFeatureRepository).GetHashCode(), new NewFeatureRepository(dbContextFactory)},
                {nameof(ScanningQueueStatusRepository).GetHashCode(), new ScanningQueueStatusRepository(dbContextFactory)},
                {nameof(RecognitionConfigurationRepository).GetHashCode(), new RecognitionConfigurationRepository(dbContextFactory)}
            };
        }

        /// <summary>
        /// T is the repository's class or its interface (the class name with an I in front), e.g.
        /// GetRepository&lt;IAssetRepository&gt;(). The Windows cluster repositories are not
        /// registered and find no entry.
        /// </summary>
        public static T GetRepository<T>() where T : class
        {
            // Example: T = IAssetRepository is an interface, so the name "IAssetRepository" loses
            // its first character to become "AssetRepository", whose hash matches the key from
            // nameof(AssetRepository); T = AssetRepository skips the Substring. If an interface's
            // name minus its first character is not a registered class name, or the class is not
            // registered, there is no key and the indexer throws KeyNotFoundException. An entry
            // that is found but not assignable to T comes back as null from as.
            return RepositoryDictionary[(typeof(T).IsInterface ? typeof(T).Name.Substring(1) : typeof(T).Name).GetHashCode()] as T;
        }
    }
}
