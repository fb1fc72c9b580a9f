/*
 * Declares data access for CitrixHost records. It supports removal by host id, a lookup by asset
 * id, and a MAC address lookup that returns a list rather than a single host.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Citrix
{
    public interface ICitrixHostRepository : IRepositoryBase<CitrixHost>, ILsGenericRepository<CitrixHost>
    {
        void Remove(int hostId, IDbContext context);
        IList<CitrixHost> GetHostsByMacAddress(string macAddress, IDbContext context);
        CitrixHost GetByAssetId(int assetId, IDbContext context);
    }
}
