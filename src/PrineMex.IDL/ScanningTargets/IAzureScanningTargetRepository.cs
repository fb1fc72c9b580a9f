using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of AzureScanningTarget rows; implemented by AzureScanningTargetRepository in the data layer.
    /// </summary>
    public interface IAzureScanningTargetRepository : IRepositoryBase<AzureScanningTarget>, ILsGenericRepository<AzureScanningTarget>
    {
        List<AzureScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
