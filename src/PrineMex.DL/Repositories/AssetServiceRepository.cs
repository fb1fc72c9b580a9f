using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The Windows services found on assets; the service itself (name, caption) is an
    /// AssetServiceUni row.
    /// </summary>
    public class AssetServiceRepository : RepositoryBase<AssetService>, IAssetServiceRepository
    {
        public AssetServiceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// The asset's started services with this name; names compare as the database collation
        /// does.
        /// </summary>
        public IList<AssetService> GetStartedByAssetIdAndServiceName(int assetId, string serviceName, IDbContext context)
        {
            return FindBy(s => s.AssetId == assetId && s.Started == 1 && s.AssetServiceUni.Name == serviceName, context);
        }

        /// <summary>
        /// When the asset's services were last written by a scan; DateTime.MinValue when it has none.
        /// </summary>
        public DateTime GetLastScannedByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(s => s.AssetId == assetId)
                    .Select(s => (DateTime?)s.LastChanged).Max() ?? DateTime.MinValue;
            }
        }
    }
}
