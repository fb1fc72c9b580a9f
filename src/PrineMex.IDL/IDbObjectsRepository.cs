/*
 * Declares data access for DbObject entities, adding one lookup by the object's name string.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface IDbObjectsRepository : IRepositoryBase<DbObject>, ILsGenericRepository<DbObject>, ILsRepository
  {
    DbObject GetDbObjectByDbObjName(string dbObjName, [NotNull] IDbContext context);
  }
}
