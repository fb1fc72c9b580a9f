using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of WindowsComputerBaseScanningTarget rows; implemented by AdComputerScanningTargetRepository in the data layer.
    /// </summary>
    public interface IAdComputerScanningTargetRepository : IRepositoryBase<WindowsComputerBaseScanningTarget>, ILsGenericRepository<WindowsComputerBaseScanningTarget>
    {
        List<WindowsComputerBaseScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}
