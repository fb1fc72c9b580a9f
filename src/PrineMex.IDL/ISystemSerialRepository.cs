/*
 * Declares data access for SystemSerial entities, adding a read of the serial entries returned for
 * scanning.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
    public interface ISystemSerialRepository : IRepositoryBase<SystemSerial>, ILsGenericRepository<SystemSerial>, ILsRepository
    {
        IList<SystemSerial> GetSerialsToScan([NotNull] IDbContext context);
    }
}
