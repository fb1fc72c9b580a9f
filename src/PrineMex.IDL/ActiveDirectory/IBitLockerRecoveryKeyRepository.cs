/*
 * Declares data access for BitLockerRecoveryKey records. One adObjectId can return several keys,
 * and keys are read by that id, removed by it, and added as a list.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IBitLockerRecoveryKeyRepository : IRepositoryBase<BitLockerRecoveryKey>, ILsGenericRepository<BitLockerRecoveryKey>
    {
        List<BitLockerRecoveryKey> GetByAdObjectId(int adObjectId, IDbContext context);

        void RemoveByAdObjectId(int adObjectId, IDbContext context);

        void AddAndSave(List<BitLockerRecoveryKey> keys, IDbContext context);
    }
}
