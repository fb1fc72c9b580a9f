/*
 * Loads roles from the Entity Framework set for Role, always with their Permissions. Each query
 * gets its context through a ContextManager built from the inherited factory and the caller's
 * context, and runs to completion before that manager is disposed.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class RoleRepository : RepositoryBase<Role>, IRoleRepository
    {
        public RoleRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns the role whose Id equals roleId, or null when none matches. The Include makes EF
        /// load that role's Permissions in the same query.
        /// </summary>
        public Role GetByRoleId(int roleId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Include(s => s.Permissions).FirstOrDefault(s => s.Id == roleId);
            }
        }

        /// <summary>
        /// Materializes every role, each with its Permissions, into a new list, which is empty when
        /// the table has no rows.
        /// </summary>
        public List<Role> GetAllRoles(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Include(s => s.Permissions).ToList();
            }
        }
    }
}
