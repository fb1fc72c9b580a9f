using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;

namespace PrineMex.DL.Repositories
{
    public partial class AssetRepository
    {
        /// <summary>
        /// Assets with a MAC address that no recognition fingerprint has yet.
        /// </summary>
        public IList<Asset> GetAssetsNotYetAddedToRecognition(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var fingerPrints = contextManager.Context.Set<DeviceFingerPrint>();
                return GetDbSet(contextManager.Context)
                    .Where(a => a.Mac != null && a.Mac != "" && !fingerPrints.Any(f => f.MacAddress == a.Mac))
                    .ToList();
            }
        }
    }
}
