/*
 * Declares data access for HyperVGuest records. Id lookups by name plus host asset id, or by guest
 * asset id, return a nullable int; there is also a batch lookup by guest asset ids and a call that
 * replaces an old guest asset id with a new one.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.HyperV;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.HyperV
{
    public interface IHyperVGuestRepository : IRepositoryBase<HyperVGuest>, ILsGenericRepository<HyperVGuest>
    {
        int? GetHyperVGuestIdByName(string name, int hostAssetId, IDbContext context);
        void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context);
        int? GetHyperVGuestIdByGuestAssetId(int assetId, IDbContext context);
        List<HyperVGuest> GetHyperVGuestByGuestAssetId(List<int> assetIds, IDbContext context);
    }
}
