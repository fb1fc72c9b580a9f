/*
 * Declares data access for Office365Organization records, adding a lookup by tenant Guid and a
 * remove-and-save call that takes the organization entity.
 */
using System;
using EntityFramework.Toolkit;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Office365
{
		public interface IOffice365OrganizationRepository : IRepositoryBase<Office365Organization>, ILsGenericRepository<Office365Organization>
		{
				Office365Organization GetByTenantId(Guid tenantId, IDbContext context);
				void RemoveAndSave(Office365Organization organization, IDbContext context);
		}
}
