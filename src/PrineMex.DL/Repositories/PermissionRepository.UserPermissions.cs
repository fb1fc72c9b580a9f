/*
 * Reads, through raw SQL, which permission ids each login holds and streams them as one
 * UserPermissionInfo per login.
 */
using Ralvorix.PassiveScanning.SharedClasses;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public partial class PermissionRepository : RepositoryBase<Permission>, IPermissionRepository
    {
        public IEnumerable<UserPermissionInfo> GetUserPermissions()
        {
            // A row is kept if the login is a root admin or the permission is in read mode; a
            // permission reached through several groups comes back once per group.
            string query = "select spg.LoginId,per.PermissionId from UserSignInInfo usgn left outer join SecurityPermissionGroup spg on usgn.LoginId = spg.LoginId inner join PermissionGroup pg on spg.PermissionGroupId = pg.PermissionGroupId inner join PermissionGroupLevelPermission pglp on pg.PermissionGroupId = pglp.PermissionGroupId inner join Permission per on  pglp.PermissionId = per.PermissionId where usgn.IsRootAdmin = 1 or per.ReadMode = 1 ;";

            // Because this is an iterator, nothing runs until the caller enumerates, and the
            // context stays open until enumeration ends or the enumerator is disposed.
            using (ContextManager contextManager = new ContextManager(this.DbContextFactory, null, null, (int)EventLogContent.Active | (int)EventLogContent.PerfMon, "PermissionRepository/GetUserPermissions", "Call context"))
            {
                var permissionsByLogin = ((DatabaseContext)contextManager.Context).Database.SqlQuery<UserPermissions>(query).GroupBy(x => x.LoginId);
                foreach (var groupedPermissions in permissionsByLogin)
                {
                    // For example, rows (7,1), (7,3) and (9,1) yield login 7 with [1,3] and login
                    // 9 with [1].
                    yield return new UserPermissionInfo(groupedPermissions.Key, groupedPermissions.Select(x => x.PermissionId).ToList());
                }
            }
        }
    }
}
