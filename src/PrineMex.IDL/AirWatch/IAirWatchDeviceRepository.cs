/*
 * Declares data access for AirWatchDevice records. A device is found either by its integer asset
 * id or by a uuid string, and the uuid lookup also takes a FetchType.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AirWatch
{
    public interface IAirWatchDeviceRepository : IRepositoryBase<AirWatchDevice>, ILsGenericRepository<AirWatchDevice>
    {
        AirWatchDevice FindByAssetId(int assetId, IDbContext context);
        AirWatchDevice FindByUuid(string uuid, FetchType fetchType, IDbContext context);
    }
}
