using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of BaseEventLogScanningTarget rows; implemented by AdPathEventLogScanningTargetRepository in the data layer.
    /// </summary>
    public interface IAdPathEventLogsScanningTargetRepository : IRepositoryBase<BaseEventLogScanningTarget>, ILsGenericRepository<BaseEventLogScanningTarget>
    {
    }
}
