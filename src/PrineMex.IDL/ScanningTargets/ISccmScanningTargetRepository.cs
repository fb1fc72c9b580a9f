using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of SccmScanningTarget rows; implemented by SccmScanningTargetRepository in the data layer.
    /// </summary>
    public interface ISccmScanningTargetRepository : IRepositoryBase<SccmScanningTarget>, ILsGenericRepository<SccmScanningTarget>
    {
        List<SccmScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
