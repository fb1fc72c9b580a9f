using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Recognition;

namespace PrineMex.DL.Repositories.Recognition
{
    public partial class AssetRadarDeviceRepository
    {
        /// <summary>
        /// Devices with a MAC address that no recognition fingerprint has yet.
        /// </summary>
        public List<AssetRadarDevice> GetAssetRadarDevicesNotYetAddedToRecognition(IDbContext contextManagerContext)
        {
            using (var ctx = new ContextManager(DbContextFactory, contextManagerContext))
            {
                var fingerPrints = ctx.Context.Set<DeviceFingerPrint>();
                return GetDbSet(ctx.Context)
                    .Where(x => x.MacAddress != null && x.MacAddress != "" && !fingerPrints.Any(f => f.MacAddress == x.MacAddress))
                    .ToList();
            }
        }
    }
}
