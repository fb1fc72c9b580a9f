using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of AirWatchScanningTarget rows; implemented by AirWatchScanningTargetRepository in the data layer.
    /// </summary>
    public interface IAirWatchScanningTargetRepository : IRepositoryBase<AirWatchScanningTarget>, ILsGenericRepository<AirWatchScanningTarget>
    {
        List<AirWatchScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
