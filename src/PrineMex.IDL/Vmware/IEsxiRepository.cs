/*
 * Declares data access for Esxi entities. Lookups go by MAC address with serial, or with UUID and
 * serial, and by asset id, Esxi id or either. Removal works by id or by entity, optionally
 * including assets. Every member takes the caller's database context.
 */
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Vmware
{
    public interface IEsxiRepository : IRepositoryBase<Esxi>, ILsGenericRepository<Esxi>
    {
        Esxi GetEsxiByMacAddressAndSerial(string macAddress, string serial, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Unlike the MAC and serial lookup, this one also matches on UUID and by its name brings
        /// the Esxi asset along.
        /// </summary>
        Esxi GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(string macAddress, string uuid, string serial, EntityFramework.Toolkit.IDbContext context);
        Esxi GetEsxiByAssetId(int assetId, EntityFramework.Toolkit.IDbContext context);
        Esxi GetEsxiByEsxiId(int esxiId, EntityFramework.Toolkit.IDbContext context);
        Esxi GetEsxiIncludingAssetsById(int esxiId, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Takes the asset id first and the Esxi id second, in the order the name gives.
        /// </summary>
        Esxi GetEsxiByAssetIdOrEsxiId(int assetId, int esxiId, EntityFramework.Toolkit.IDbContext context);
        void RemoveEsxi(int esxiId, EntityFramework.Toolkit.IDbContext context);
        void RemoveEsxi(Esxi esxi, EntityFramework.Toolkit.IDbContext context);
        void RemoveEsxiIncludingAssets(int esxiId, EntityFramework.Toolkit.IDbContext context);
    }
}
