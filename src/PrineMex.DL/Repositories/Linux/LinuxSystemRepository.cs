/*
 * Exposes Linux system records through the generic repository base alone, adding no queries or
 * members of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxSystemRepository : RepositoryBase<LinuxSystem>, ILinuxSystemRepository
    {
        public LinuxSystemRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
