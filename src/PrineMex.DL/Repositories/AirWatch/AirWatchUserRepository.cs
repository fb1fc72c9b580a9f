using EntityFramework.Toolkit;
using PrineMex.Domain.AirWatch;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.AirWatch;
using PrineMex.IDL.Toolkit;
using System.Linq;

namespace PrineMex.DL.Repositories.AirWatch
{
    public class AirWatchUserRepository : RepositoryBase<AirWatchUser>,
        IAirWatchUserRepository
    {

        public AirWatchUserRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns the first user whose Uuid equals the given string. First
        /// throws if no user matches.
        /// </summary>
        public AirWatchUser GetUserByUuid(string uuid, IDbContext context)
        {
            // Uses the caller's context when one is given, otherwise one from the factory.
            using (var c = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(c.Context).First(u => u.Uuid == uuid);
            }
        }
    }
}
