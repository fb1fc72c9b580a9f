/*
 * Declares data access for OidKey records, adding a list lookup by integer target id.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Oid
{
		public interface IOidKeyRepository : IRepositoryBase<OidKey>, ILsGenericRepository<OidKey>
		{
				IList<OidKey> GetOidKeys(int targetId, IDbContext context);
		}
}
