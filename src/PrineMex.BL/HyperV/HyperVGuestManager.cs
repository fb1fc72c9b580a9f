/*
 * Passes Hyper-V guest lookups, guest asset id updates and removals straight to the injected
 * repository. Every call uses the IDbContext the caller supplies, so the unit of work stays with
 * the caller.
 */
using System;
using System.Collections.Generic;
using PrineMex.IBL.HyperV;
using PrineMex.Domain.HyperV;
using PrineMex.IDL.HyperV;
using EntityFramework.Toolkit;

namespace PrineMex.BL.HyperV
{
    public class HyperVGuestManager : IHyperVGuestManager
    {
        private readonly IHyperVGuestRepository _hyperVGuestRepository;

        public HyperVGuestManager(IHyperVGuestRepository hyperVGuestRepository)
        {
            // A null repository fails at construction, not on first use.
            _hyperVGuestRepository = hyperVGuestRepository ?? throw new ArgumentNullException(nameof(hyperVGuestRepository));
        }

        public int? GetHyperVGuestIdByGuestAssetId(int assetId, IDbContext context)
        {
            return _hyperVGuestRepository.GetHyperVGuestIdByGuestAssetId(assetId, context);
        }

        public List<HyperVGuest> GetHyperVGuestByGuestAssetId(List<int> assetIds, IDbContext context)
        {
            return _hyperVGuestRepository.GetHyperVGuestByGuestAssetId(assetIds, context);
        }

        public int? GetHyperVGuestIdByName(string name, int hostAssetId, IDbContext context)
        {
            return _hyperVGuestRepository.GetHyperVGuestIdByName(name, hostAssetId, context);
        }

        public void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context)
        {
            _hyperVGuestRepository.UpdateGuestAssetId(oldGuestAssetId, newGuestAssetId, context);
        }

        public void UpdateGuestAssetId(string oldGuestAssetId, string newGuestAssetId, IDbContext context)
        {
            // Convert.ToInt32 turns a null string into 0, throws FormatException for non-numeric
            // text and OverflowException for values outside the int range. For example, "42" and
            // "43" update guest asset 42 to 43.
            UpdateGuestAssetId(Convert.ToInt32(oldGuestAssetId), Convert.ToInt32(newGuestAssetId), context);
        }

        public void RemoveByHyperVGuestId(int hyperVGuestId, IDbContext context)
        {
            // Removes the guest whose Id equals the given value, through the repository's
            // predicate-based RemoveBy.
            _hyperVGuestRepository.RemoveBy(x => x.Id == hyperVGuestId, context);
        }
    }
}
