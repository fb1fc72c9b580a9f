/*
 * Declares data access for ExchangeServer records, found by mailserver id or by asset id. The
 * asset id lookup takes a full flag that defaults to true.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Exchange;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Exchange
{
		public interface IExchangeServerRepository : IRepositoryBase<ExchangeServer>, ILsGenericRepository<ExchangeServer>
		{
				ExchangeServer GetByMailserverId(int mailserverId, IDbContext context);
				ExchangeServer GetByAssetId(int assetId, IDbContext context, bool full = true);
				void RemoveAndSave(ExchangeServer mailserver, IDbContext context);
		}
}
