/*
 * Declares data access for SystemFile entities, adding a read of the files returned for scanning.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface ISystemFileRepository : IRepositoryBase<SystemFile>, ILsGenericRepository<SystemFile>, ILsRepository
  {
    IList<SystemFile> GetFilesToScan([NotNull] IDbContext context);
  }
}
