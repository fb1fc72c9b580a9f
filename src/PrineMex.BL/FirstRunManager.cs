/*
 * Keeps fourteen repository and configuration dependencies for first-run work, and flags the
 * server record for the configured current server. UpdateMyAsServer looks that record up by name,
 * sets its scan and recognition flags, and saves it through the same database context the caller
 * passed in. If no record matches, nothing is written. The asset-recognition flag follows the
 * licence cache held by the scan configuration, so its value can differ between runs.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Notifications;
using PrineMex.DL;
using System;
using System.Data.Entity;
using System.Collections.Concurrent;
using Ralvorix.PassiveScanning;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Helper;
using PrineMex.BL.Proxy;
using PrineMex.Domain.IpLocation;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.IpLocation;
using PrineMex.IDL.Notifications;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using Rebex;

namespace PrineMex.BL
{
    public partial class FirstRunManager : IFirstRunManager
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IScanConfig _scanConfig;
        private readonly IAsServerRepository _asServerRepository;
        private readonly IIpRangeScanningTargetRepository _ipRangeScanningTargetRepository;
        private readonly IIpLocationRepository _ipRangeLocation;
        private readonly ISystemCredentialRepository _systemCredentialRepository;
        private readonly IAdUserPathScanningTargetRepository _adUserPathScanningTargetRepository;
        private readonly IWorkgroupScanningTargetRepository _workgroupScanningTargetRepository;
        private readonly IWindowsComputerScanningTargetRepository _windowsComputerScanningTargetRepository;
        private readonly IAdDomainScanningTargetRepository _adDomainScanningTargetRepository;
        private readonly ISystemInitialNetworkInterfaceRepository _initialInterfaceRepository;
        private readonly ISystemUpdateRepository _systemUpdateRepository;
        private readonly ISystemConfigRepository _systemConfigRepository;
        private readonly INotificationCategoryRepository _notificationCategoryRepository;

        /// <summary>
        /// Every dependency is checked here, and a null one throws ArgumentNullException with that
        /// parameter's name. A wiring mistake therefore fails when the object is built, not later
        /// when a repository is first used.
        /// </summary>
        public FirstRunManager(IDbContextFactory dbContextFactory, IScanConfig scanConfig,
            IAsServerRepository asServerRepository, IIpRangeScanningTargetRepository ipRangeScanningTargetRepository,
            IIpLocationRepository ipRangeLocation, ISystemCredentialRepository systemCredentialRepository,
            IAdUserPathScanningTargetRepository adUserPathScanningTargetRepository, IWorkgroupScanningTargetRepository workgroupScanningTargetRepository,
            IWindowsComputerScanningTargetRepository windowsComputerScanningTargetRepository, IAdDomainScanningTargetRepository adDomainScanningTargetRepository,
            ISystemInitialNetworkInterfaceRepository initialInterfaceRepository, ISystemUpdateRepository systemUpdateRepository, ISystemConfigRepository systemConfigRepository, 
            INotificationCategoryRepository notificationCategoryRepository)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException("asServerRepository"); 
            _ipRangeScanningTargetRepository = ipRangeScanningTargetRepository ?? throw new ArgumentNullException("ipRangeScanningTargetRepository");
            _ipRangeLocation = ipRangeLocation ?? throw new ArgumentNullException("ipRangeLocation");
            _systemCredentialRepository = systemCredentialRepository ?? throw new ArgumentNullException("systemCredentialRepository");
            _adUserPathScanningTargetRepository = adUserPathScanningTargetRepository ?? throw new ArgumentNullException("adUserPathScanningTargetRepository");
            _workgroupScanningTargetRepository = workgroupScanningTargetRepository ?? throw new ArgumentNullException("workgroupScanningTargetRepository");
            _windowsComputerScanningTargetRepository = windowsComputerScanningTargetRepository ?? throw new ArgumentNullException("windowsComputerScanningTargetRepository");
            _adDomainScanningTargetRepository = adDomainScanningTargetRepository ?? throw new ArgumentNullException("adDomainScanningTargetRepository");
            _initialInterfaceRepository = initialInterfaceRepository ?? throw new ArgumentNullException("initialInterfaceRepository");
            _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException("systemUpdateRepository");
            _systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException("systemConfigRepository");
            _notificationCategoryRepository = notificationCategoryRepository ?? throw new ArgumentNullException("notificationCategoryRepository");
        }

        

        /// <summary>
        /// The caller owns unitOfWork and its lifetime. Both the lookup and the save use it, so the
        /// read and the write happen in one context.
        /// </summary>
        private void UpdateMyAsServer(EntityFramework.Toolkit.IDbContext unitOfWork)
        {
            // Looks up the record whose server name equals _scanConfig.ThisServer. A null result
            // means there is no record to flag.
            AsServer mes = _asServerRepository.GetAsServerByServerName(_scanConfig.ThisServer, unitOfWork);

            // With no matching record the method returns silently, and no record is created.
            if (mes != null)
            {
                mes.IsAssetRadarCompatible = true; ;
                mes.IpScannow = true;
                mes.EnableWarrantyScanning = true;
                // Only this flag depends on the licence. The other three are set to true
                // unconditionally, so a licence without feature access still gets scanning enabled
                // but recognition turned off.
                mes.EnableAssetRecognition = _scanConfig.LicenseCache.License.HasAccessToFeatures();

                // Persists the changed flags in one call, using the context the caller supplied.
                _asServerRepository.UpdateAndSave(mes, unitOfWork);
            }
        }
    }
}
