/*
 * Gives access to SystemRegistry rows, where the registries to scan are every stored row.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemRegistryRepository : RepositoryBase<SystemRegistry>, ISystemRegistryRepository
    {
        public SystemRegistryRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <inheritdoc cref="ISystemRegistryRepository.GetRegistriesToScan(IDbContext)" />
        public IList<SystemRegistry> GetRegistriesToScan(IDbContext context)
        {
            // Returns all rows unfiltered, so an empty table gives an empty list.
            return GetAll(context);
        }
    }
}
