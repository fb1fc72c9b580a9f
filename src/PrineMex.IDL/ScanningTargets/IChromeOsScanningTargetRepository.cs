using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of ChromeOsScanningTarget rows; implemented by ChromeOsScanningTargetRepository in the data layer.
    /// </summary>
    public interface IChromeOsScanningTargetRepository : IRepositoryBase<ChromeOsScanningTarget>, ILsGenericRepository<ChromeOsScanningTarget>
    {
        List<ChromeOsScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
