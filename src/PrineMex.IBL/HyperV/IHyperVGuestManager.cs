/*
 * Contract for looking up, re-pointing and removing Hyper-V guest records inside a context
 * supplied by the caller. The id lookups return nullable ints, so a missing guest can come back as
 * null.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.HyperV;
using System.Collections.Generic;

namespace PrineMex.IBL.HyperV
{
    public interface IHyperVGuestManager
    {
        int? GetHyperVGuestIdByName( string name, int hostAssetId, IDbContext context );
        void UpdateGuestAssetId( int oldGuestAssetId, int newGuestAssetId, IDbContext context );
        /// <summary>
        /// String-typed overload of the int version above.
        /// </summary>
        void UpdateGuestAssetId( string oldGuestAssetId, string newGuestAssetId, IDbContext context );
        int? GetHyperVGuestIdByGuestAssetId( int assetId, IDbContext context );
        List< HyperVGuest > GetHyperVGuestByGuestAssetId( List< int > assetIds, IDbContext context );
        void RemoveByHyperVGuestId( int hyperVGuestId, IDbContext context );
    }
}
