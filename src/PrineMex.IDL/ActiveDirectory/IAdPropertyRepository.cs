/*
 * Declares data access for AdProperty records on top of IRepositoryBase and ILsGenericRepository.
 * It adds a list lookup and a bulk removal, both keyed by adObjectId.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IAdPropertyRepository : IRepositoryBase<AdProperty>, ILsGenericRepository<AdProperty>
    {
        List<AdProperty> GetAllByAdObjectId(int adObjectId, IDbContext context);
        void RemoveAllFromAdObjectAndSave(int adObjectId, IDbContext context);
    }
}
