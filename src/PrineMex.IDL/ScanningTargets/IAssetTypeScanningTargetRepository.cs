using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of AssetTypeScanningTarget rows; implemented by AssetTypeScanningTargetRepository in the data layer.
    /// </summary>
    public interface IAssetTypeScanningTargetRepository : IRepositoryBase<AssetTypeScanningTarget>, ILsGenericRepository<AssetTypeScanningTarget>
    {
    }
}
