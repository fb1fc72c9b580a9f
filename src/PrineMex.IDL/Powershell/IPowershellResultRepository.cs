/*
 * Declares data access for PowershellResult entities, extending the shared base and generic
 * repositories with a per-asset result list read through the caller's context.
 */
using System.Collections.Generic;
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Powershell
{
    public interface IPowershellResultRepository : IRepositoryBase<PowershellResult>, ILsGenericRepository<PowershellResult>
    {
        List<PowershellResult> GetPowershellResultsByAssetId(int assetid, EntityFramework.Toolkit.IDbContext context);
    }
}
