/*
 * Declares data access for IntuneContainer records, adding a lookup by the appId string.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Intune;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Intune
{
		public interface IIntuneContainerRepository : IRepositoryBase<IntuneContainer>, ILsGenericRepository<IntuneContainer>
		{
				IntuneContainer GetByAppId(string appId, IDbContext dbContext);
		}
}
