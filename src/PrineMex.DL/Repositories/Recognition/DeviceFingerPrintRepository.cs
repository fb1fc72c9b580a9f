using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Recognition
{
    /// <summary>
    /// Device fingerprints, keyed by MAC address, protocol and message type.
    /// </summary>
    public class DeviceFingerPrintRepository : RepositoryBase<DeviceFingerPrint>, IDeviceFingerPrintRepository
    {
        public DeviceFingerPrintRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public IList<DeviceFingerPrint> GetByMacAddress(string mac, IDbContext context)
        {
            return FindBy(x => x.MacAddress == mac, context);
        }

        public IList<DeviceFingerPrint> GetByMacAddresses(List<string> macs, IDbContext context)
        {
            return FindBy(x => macs.Contains(x.MacAddress), context);
        }

        public bool DoesFingerPrintExists(string macAddress, int protocol, int messageType, IDbContext context)
        {
            return Any(x => x.MacAddress == macAddress && x.Protocol == protocol && x.MessageType == messageType, context);
        }

        public DeviceFingerPrint GetUniqueFingerPrint(string macAddress, int protocol, int messageType, IDbContext context)
        {
            return FirstOrDefault(x => x.MacAddress == macAddress && x.Protocol == protocol && x.MessageType == messageType, context);
        }

        /// <summary>
        /// Removes fingerprints unchanged since the date whose MAC address belongs to no asset and
        /// no asset radar device; returns the number of rows removed.
        /// </summary>
        public int RemoveOldAndUnlinked(DateTime dateTimeToDelete)
        {
            using (var cm = new ContextManager(DbContextFactory))
            {
                var assets = cm.Context.Set<Asset>();
                var devices = cm.Context.Set<AssetRadarDevice>();
                return RemoveBy(x => x.LastChanged < dateTimeToDelete
                    && !assets.Any(a => a.Mac == x.MacAddress)
                    && !devices.Any(d => d.MacAddress == x.MacAddress), cm.Context);
            }
        }
    }
}
