/*
 * Declares data access for NotificationCategory records, adding one call that disables all
 * categories at once.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Notifications;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Notifications
{
		public interface INotificationCategoryRepository : IRepositoryBase<NotificationCategory>, ILsGenericRepository<NotificationCategory>
		{
				void DisableAll(IDbContext context);
		}
}
