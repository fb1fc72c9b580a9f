/*
 * Typed repository for MacOsInfo records with no members of its own, so all its data access comes
 * from RepositoryBase and the injected context factory.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Mac;
using PrineMex.IDL;
using PrineMex.IDL.Mac;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;

namespace PrineMex.DL.Repositories.Mac
{
    public class MacOsInfoRepository : RepositoryBase<MacOsInfo>, IMacOsInfoRepository
    {
        public MacOsInfoRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
