using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of IntuneScanningTarget rows; implemented by IntuneScanningTargetRepository in the data layer.
    /// </summary>
    public interface IIntuneScanningTargetRepository : IRepositoryBase<IntuneScanningTarget>, ILsGenericRepository<IntuneScanningTarget>
    {
        List<IntuneScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
