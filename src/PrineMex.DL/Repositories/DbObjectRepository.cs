using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// This looks up DbObject rows by name, and the caller passes in the context to use.
    /// </summary>
    public class DbObjectRepository : RepositoryBase<DbObject>, IDbObjectsRepository
    {
        public DbObjectRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Get database object from database wit the given name.
        /// </summary>
        /// <param name="dbObjName">Given database object name.</param>
        /// <param name="context">the database context.</param>
        /// <returns>A <see cref="DbObject"/> object which contains the required information from the database.</returns>
        public DbObject GetDbObjectByDbObjName(string dbObjName, IDbContext context)
        {
            // FirstOrDefault runs on what FindBy returns, so duplicate names give one arbitrary
            // row and an unknown name gives null.
            return FindBy(x => x.DbObjName == dbObjName, context).FirstOrDefault();
        }
    }
}
