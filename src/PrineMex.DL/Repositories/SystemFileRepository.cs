/*
 * Gives access to SystemFile rows, where the set of files to scan is simply every stored row.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemFileRepository : RepositoryBase<SystemFile>, ISystemFileRepository
    {
        public SystemFileRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <inheritdoc cref="ISystemFileRepository.GetFilesToScan(IDbContext)" />
        public IList<SystemFile> GetFilesToScan(IDbContext context)
        {
            // No filter is applied, so an empty table yields an empty list.
            return GetAll(context);
        }
    }
}
