using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Citrix
{
    public interface ICitrixPoolRepository : IRepositoryBase<CitrixPool>, ILsGenericRepository<CitrixPool>
    {
        /// <summary>
        /// Removes the pool and saves the context in one call.
        /// </summary>
        void RemoveAndSave(CitrixPool pool, IDbContext context);
        CitrixPool GetPoolByMacAddress(string macAddress, IDbContext context);
        /// <summary>
        /// The parameter is named macAddress even though this method looks up by IP address.
        /// </summary>
        CitrixPool GetPoolByIpAddress(string macAddress, IDbContext context);
        CitrixPool GetPoolById(int poolId, IDbContext context);
        CitrixPool GetPoolByAssetId(int assetId, IDbContext context);
        /// <summary>
        /// Finds the pool through the IP address of its master host.
        /// </summary>
        CitrixPool GetPoolByMasterHostIpAddress(string hostIpAddress, IDbContext context);
        /// <summary>
        /// Deletes all the CitrixHosts and CitrixGuests with id's.
        /// </summary>
        /// <param name="hostIds"></param>
        /// <param name="guestIds"></param>
        /// <param name="context"></param>
        /// <returns>The sum of hosts and guest deleted</returns>
        int DeleteHostsAndGuests(List<int> hostIds, List<int> guestIds, IDbContext context);
        /// <summary>
        /// Delete a CitrixPool and the reference to the DeviceAsset.
        /// </summary>
        /// <param name="assetId">The assetId.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        int DeletePoolByAssetId(int assetId, IDbContext context);
    }
}
