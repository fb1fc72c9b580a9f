/*
 * Reads permissions from the base DbSet and a raw SQL map of users to permissions. The DbSet
 * methods use the passed context directly, without a ContextManager, so the caller owns its
 * lifetime.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Repositories
{
    public partial class PermissionRepository : RepositoryBase<Permission>, IPermissionRepository
    {
        public PermissionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        public IEnumerable<UserPermissionInfo> GetUserPermissionInfo(IDbContext context)
        {

            // The first branch takes permissions linked straight to active users through
            // USR_ROLE_REL. The second takes permissions granted through roles via
            // ROLE_PERMISSION_REL and ROLE_USR_REL. UNION drops repeated pairs, so a user granted
            // a permission both ways appears once.
            const string sqlQuery = @"
                        SELECT DT.USERID AS UserId, DT.PERMISSIONID AS PermissionId FROM (
                            SELECT DISTINCT usr.ID UserId, uRel.PERMISSIONID FROM USR usr
                            INNER JOIN USR_ROLE_REL uRel
                            ON usr.ID = uRel.USRID 
                            WHERE usr.DeActivated = 0 -- Active users
                            UNION
                            SELECT DISTINCT ROLE_USR_REL.USR_ID UserId, ROLE_PERMISSION_REL.PERMISSION_ID 
                            FROM ROLE_PERMISSION_REL
                            INNER JOIN ROLE ON role.id = ROLE_PERMISSION_REL.ROLE_ID
                            INNER JOIN ROLE_USR_REL ON ROLE_USR_REL.ROLE_ID = role.id
                            WHERE role.id = ROLE_USR_REL.ROLE_ID
                            ) DT 
                        ";
            // Columns map to UserPermissionInfo by the UserId and PermissionId aliases. The query
            // runs only when the result is enumerated, so the context must still be open then.
            return ((DatabaseContext)context).Database.SqlQuery<UserPermissionInfo>(sqlQuery);
        }

        public Permission GetByPermissionId(int permissionId,IDbContext context)
        {
            // Returns null when no permission has this id.
            return GetDbSet(context).FirstOrDefault(p => p.Id == permissionId);
        }

        public List<Permission> GetByRoleId(int roleId, IDbContext context)
        {
            // Matches through the Roles navigation and gives an empty list when the role grants
            // nothing.
            return GetDbSet(context).Where(permission => permission.Roles.Any(role => role.Id == roleId)).ToList();
        }

        /// <summary>
        /// Filters by permission id; an empty array gives an empty list.
        /// </summary>
        public List<Permission> GetAll(IDbContext context, int[] permissionIds)
        {
            return GetDbSet(context).Where(p=> permissionIds.Contains(p.Id)).ToList();
        }

        public class UserPermissions
        {
            public int UserId { get; set; }
            public int LoginId { get; set; }
            public int PermissionId { get; set; }
        }
    }
}
