/*
 * Declares data access for VCenter entities. It has lookups by asset id, by id or by either,
 * optionally with assets or Esxi assets, and removal by id or by entity. The two text-file members
 * take no context, working with a VCenter or a file name.
 */
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Vmware
{
    public interface IVcenterRepository : IRepositoryBase<VCenter>, ILsGenericRepository<VCenter>
    {
        VCenter GetVCenterByAssetId(int assetId, EntityFramework.Toolkit.IDbContext context);
        VCenter GetVCenterById(int vCenterId, EntityFramework.Toolkit.IDbContext context);
        VCenter GetVCenterIncludingAssetsById(int vCenterId, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Takes the asset id first although the name lists the id first, so arguments must follow
        /// the parameter order, not the name.
        /// </summary>
        VCenter GetVCenterByIdOrAssetId(int assetId, int vCenterId, EntityFramework.Toolkit.IDbContext context);
        VCenter GetVCenterWithEsxiAssetsByIdOrAssetId(int assetId, int vCenterId, EntityFramework.Toolkit.IDbContext context);
        void RemoveVCenterIncludingAssets(int vCenterId, EntityFramework.Toolkit.IDbContext context);
        void RemoveVCenter(int vCenterId, EntityFramework.Toolkit.IDbContext context);
        void RemoveVCenter(VCenter vCenter, EntityFramework.Toolkit.IDbContext context);
        void WriteDataToTextFile(VCenter vCenter);
        VCenter ReadDataFromTextFile(string fileName);
    }
}
