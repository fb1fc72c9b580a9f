using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanSchedules;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of ScanSchedule rows; implemented by ScanScheduleRepository in the data layer.
    /// </summary>
    public interface IScanScheduleRepository : IRepositoryBase<ScanSchedule>, ILsGenericRepository<ScanSchedule>
    {
        ScanSchedule GetSchedule(int scheduleId, IDbContext context);
    }
}
