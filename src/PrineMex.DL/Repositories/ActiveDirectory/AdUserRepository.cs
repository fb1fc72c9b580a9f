using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ActiveDirectory
{
    public class AdUserRepository : RepositoryBase<AdUser>, IAdUserRepository
    {
        public AdUserRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public AdUser GetByAdObjectId(int adObjectId, IDbContext context)
        {
            return FirstOrDefault(u => u.AdObjectId == adObjectId, context);
        }

        /// <summary>
        /// Deletes the user (name and domain) at once in the database.
        /// </summary>
        public void RemoveBy(string username, string userdomain, IDbContext context)
        {
            RemoveBy(u => u.Username == username && u.Userdomain == userdomain, context);
        }
    }
}
