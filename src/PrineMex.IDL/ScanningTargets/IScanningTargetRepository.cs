/*
 * Declares the generic base for scanning-target repositories. Any ScanningTarget subtype gets the
 * shared repository members plus a list by server name.
 */
using System.Collections.Generic;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IScanningTargetRepository<T> : IRepositoryBase<T>, ILsGenericRepository<T>
        where T : ScanningTarget
    {
        List<T> GetByServerName(string serverName, EntityFramework.Toolkit.IDbContext context);
    }
}
