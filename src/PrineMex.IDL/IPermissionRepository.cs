using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
    /// <summary>
    /// The PermissionRepository interface.
    /// </summary>
    public interface IPermissionRepository : IRepositoryBase<Permission>, ILsGenericRepository<Permission>, ILsRepository
    {

        /// <summary>
        /// Gets the user permission info.
        /// </summary>
        /// <param name="context">The db context.</param>
        IEnumerable<UserPermissionInfo> GetUserPermissionInfo([NotNull] IDbContext context);

        /// <summary>
        /// Gets the Permission by permissionId.
        /// </summary>
        /// <param name="permissionId">The permissionId.</param>
        /// <param name="context">The db context.</param>
        Permission GetByPermissionId(int permissionId, [NotNull] IDbContext context);

        /// <summary>
        /// Gets the Permissions by roleId.
        /// </summary>
        /// <param name="roleId">The roleId.</param>
        /// <param name="context">The db context.</param>
        List<Permission> GetByRoleId(int roleId, [NotNull] IDbContext context);

        /// <summary>
        /// Gets all permissions.
        /// </summary>
        /// <param name="context">The db context.</param>
        /// <param name="permissionIds"> Allows us to filter out permissions by id</param>
        List<Permission> GetAll(IDbContext context, [CanBeNull] int[] permissionIds);
    }
}
