/*
 * Looks up and updates HyperVGuest rows by asset id or by name. Each method builds a
 * ContextManager from the factory and the caller's context, so several calls can share one
 * context. The id lookups return the Id of the first matching row, or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EntityFramework.Toolkit;

using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.HyperV;
using PrineMex.IDL.HyperV;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.HyperV
{
    public class HyperVGuestRepository : RepositoryBase<HyperVGuest>, IHyperVGuestRepository
    {
        public HyperVGuestRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public int? GetHyperVGuestIdByGuestAssetId(int assetId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                var hyperVGuest = GetDbSet(contextManager.Context).FirstOrDefault(x => x.GuestAssetId == assetId);
                // Only the first match is used, so if several rows share a GuestAssetId the rest
                // are ignored.
                return hyperVGuest == null ? (int?)null : hyperVGuest.Id;
            }
        }

        public List<HyperVGuest> GetHyperVGuestByGuestAssetId(List<int> assetIds, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // Each row's AssetId is checked against the list, so an empty list gives an empty
                // result.
                return GetDbSet(contextManager.Context).Where(x => assetIds.Contains(x.AssetId)).ToList();
            }
        }

        public int? GetHyperVGuestIdByName(string name, int hostAssetId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // A row must match both the name and an AssetId equal to hostAssetId.
                var hyperVGuest = GetDbSet(contextManager.Context).FirstOrDefault(x => x.Name == name && x.AssetId == hostAssetId);
                return hyperVGuest == null ? (int?)null : hyperVGuest.Id;
            }
        }

        public void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                var hyperVGuest = GetDbSet(contextManager.Context).FirstOrDefault(x => x.GuestAssetId == oldGuestAssetId);
                // If no row has the old id, nothing is written. Otherwise only the first matching
                // row is changed and saved.
                if (hyperVGuest != null)
                {
                    hyperVGuest.GuestAssetId = newGuestAssetId;
                    UpdateAndSave(hyperVGuest, contextManager.Context);
                }
            }
        }
    }
}
