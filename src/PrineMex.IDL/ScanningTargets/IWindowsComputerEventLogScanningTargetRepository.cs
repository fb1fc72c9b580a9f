using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of BaseEventLogScanningTarget rows; implemented by WindowsComputerEventLogScanningTargetRepository in the data layer.
    /// </summary>
    public interface IWindowsComputerEventLogScanningTargetRepository : IRepositoryBase<BaseEventLogScanningTarget>, ILsGenericRepository<BaseEventLogScanningTarget>
    {
        List<BaseEventLogScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
