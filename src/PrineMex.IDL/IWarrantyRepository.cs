/*
 * Declares data access for Warranty entities, adding a query that returns the integer asset ids of
 * failed warranties to rescan.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
    public interface IWarrantyRepository : IRepositoryBase<Warranty>, ILsGenericRepository<Warranty>, ILsRepository
    {
        List<int> GetAllFailedAssetWarrantiesToRescan([NotNull] IDbContext context);
    }
}
