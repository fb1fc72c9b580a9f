using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of AssetTypeScanningTarget rows; implemented by ReportScanningTargetRepository in the data layer.
    /// </summary>
    public interface IReportScanningTargetRepository : IRepositoryBase<AssetTypeScanningTarget>, ILsGenericRepository<AssetTypeScanningTarget>
    {
        List<AssetTypeScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
