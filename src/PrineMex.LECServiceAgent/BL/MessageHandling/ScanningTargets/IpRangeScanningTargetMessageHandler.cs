/*
 * Handles IP-range scanning-target messages by plugging a dto-to-domain mapping and a cache key
 * into the generic scanning-target handler. Update and delete are not overridden, so they run
 * entirely in the base class and no separate schedule upkeep happens here.
 */
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling.ScanningTargets;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class IpRangeScanningTargetMessageHandler : ScanningTargetMessageHandler<IpRangeScanningTarget, IpRangeScanningTargetDto>
    {
        public IpRangeScanningTargetMessageHandler(IIpRangeScanningTargetRepository repository
            , IDbContextFactory dbContextFactory
            , ISystemUpdateRepository systemUpdateRepository
            , IAssetJournalRepository assetJournalRepository
            , IDateTimeService dateTimeService
            , ICloudConfigurationRepository cloudConfigurationRepository
            , IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        { }

        /// <summary>
        /// Marks the IpRange cache items through the system-update repository when the base handler
        /// asks for cache invalidation.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IpRange);
        }

        /// <summary>
        /// Copies the shared target fields and the IP-scan settings: start and end address, ping
        /// timeout and ping switch, SSH and SIP ports, and the Windows-ignore flags. Unlike the
        /// Intune and Office 365 mappings, it sets ScanSchedule but not ScheduleId or LastUpdate.
        /// </summary>
        protected override IpRangeScanningTarget MapToDomainObject(IpRangeScanningTargetDto dtoObject)
        {
            var scanningTarget = new IpRangeScanningTarget
            {
                ServerName = dtoObject.ServerName,
                Enabled = dtoObject.Enabled,
                ScanNow = dtoObject.ScanNow,
                LastScanned = dtoObject.LastScanned,
                Description = dtoObject.Description,
                ErrorText = dtoObject.ErrorText,
                CloudId = dtoObject.CloudId,
                Id = dtoObject.ScanningTargetId,
                Ipstart = dtoObject.Ipstart,
                Ipend = dtoObject.Ipend,
                PingTimeout = dtoObject.PingTimeout,
                IpIgnoreWindows = dtoObject.IpIgnoreWindows,
                DontPing = dtoObject.DontPing,
                LastIPscan = dtoObject.LastIPscan,
                NoSsh = dtoObject.NoSsh,
                SshPort = dtoObject.SshPort,
                SavePingedIp = dtoObject.SavePingedIp,
                IpIgnoreKnownWindows = dtoObject.IpIgnoreKnownWindows,
                SipPort = dtoObject.SipPort,
                ScanSchedule = dtoObject.ScanSchedule,
            };

            return scanningTarget;
        }
    }
}
