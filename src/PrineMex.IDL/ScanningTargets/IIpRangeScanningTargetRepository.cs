using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of IpRangeScanningTarget rows; implemented by IpRangeScanningTargetRepository in the data layer.
    /// </summary>
    public interface IIpRangeScanningTargetRepository : IRepositoryBase<IpRangeScanningTarget>, ILsGenericRepository<IpRangeScanningTarget>
    {
        List<IpRangeScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
