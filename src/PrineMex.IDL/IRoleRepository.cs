using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
    /// <summary>
    /// The RoleRepository interface.
    /// </summary>
    public interface IRoleRepository : IRepositoryBase<Role>, ILsGenericRepository<Role>, ILsRepository
    {
        /// <summary>
        /// Gets the Role by a roleId.
        /// </summary>
        /// <param name="roleId">The roleId.</param>
        /// <param name="context">The db context.</param>
        Role GetByRoleId(int roleId, [NotNull] IDbContext context);

        /// <summary>
        /// Gets all Roles.
        /// </summary>
        /// <param name="context">The db context.</param>
        List<Role> GetAllRoles([NotNull] IDbContext context);
    }
}
