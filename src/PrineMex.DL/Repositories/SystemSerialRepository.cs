/*
 * Gives access to SystemSerial rows and picks out the ones marked for scanning.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemSerialRepository : RepositoryBase<SystemSerial>, ISystemSerialRepository
    {
        public SystemSerialRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<SystemSerial> GetSerialsToScan(IDbContext context)
        {
            // Only rows whose Enabled flag is true are returned.
            return FindBy(s => s.Enabled, context);
        }
    }
}
