/*
 * Declares data access for ChromeOs devices, found by asset id, by device id (singly or as a list)
 * or by OU path. Each query that returns devices takes a FetchType.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;

namespace PrineMex.IDL.ChromeOs
{
    /// <summary>
    /// The entity is written as Domain.ChromeOs.ChromeOs because, inside this namespace, the bare
    /// name ChromeOs resolves to the PrineMex.IDL.ChromeOs namespace rather than the type.
    /// </summary>
    public interface IChromeOsRepository : IRepositoryBase<Domain.ChromeOs.ChromeOs>, ILsGenericRepository<Domain.ChromeOs.ChromeOs>
    {
        Domain.ChromeOs.ChromeOs GetChromeOsByAssetId(int id, FetchType fetchType, IDbContext context);

        List<Domain.ChromeOs.ChromeOs> GetAllByOuPath(string ouPath, FetchType fetchType, IDbContext context);

        List<Domain.ChromeOs.ChromeOs> GetAllChromeOsByDeviceIds(List<string> ids, FetchType fetchType, IDbContext context);

        Domain.ChromeOs.ChromeOs GetChromeOsByDeviceId(string id, FetchType fetchType, IDbContext context);

        string GetOuByAssetId(int id, IDbContext context);
    }
}
