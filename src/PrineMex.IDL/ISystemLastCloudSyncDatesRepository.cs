using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of SystemLastCloudSyncDates rows; implemented by SystemLastCloudSyncDatesRepository in the data layer.
    /// </summary>
    public interface ISystemLastCloudSyncDatesRepository : IRepositoryBase<SystemLastCloudSyncDates>, ILsGenericRepository<SystemLastCloudSyncDates>
    {
    }
}
