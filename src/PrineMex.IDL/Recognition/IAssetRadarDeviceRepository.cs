/*
 * Declares data access for AssetRadarDevice entities on top of the shared base and generic
 * repositories. It adds removal older than a cutoff, MAC address lookups, existing-device and
 * last-seen queries, and a list of devices not yet added to recognition. Every added member takes
 * a database context, though its place in the parameter list varies.
 */
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Toolkit;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.Recognition
{
    public interface IAssetRadarDeviceRepository : IRepositoryBase<AssetRadarDevice>, ILsGenericRepository<AssetRadarDevice>
    {
        void RemoveOlderThanAndSave(DateTime olderThanDateTime, EntityFramework.Toolkit.IDbContext context);
        List<AssetRadarDevice> GetAssetRadarDevicesByMac(EntityFramework.Toolkit.IDbContext contextManagerContext, string macAddress);
        IEnumerable<AssetRadarDevice> GetExistingDevices(EntityFramework.Toolkit.IDbContext context, DateTime beforeLastSeen);
        IList<MacAddressLastSeen> GetLastSeenByMacAddresses(List<string> macAddresses, EntityFramework.Toolkit.IDbContext context);
        List<AssetRadarDevice> GetAssetRadarDevicesNotYetAddedToRecognition(EntityFramework.Toolkit.IDbContext contextManagerContext);
    }
}
