/*
 * Declares data access for Notification records, adding a call that returns all notifications as a
 * List.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Notifications;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Notifications
{
		public interface INotificationRepository : IRepositoryBase<Notification>, ILsGenericRepository<Notification>
		{
				List<Notification> GetAllNotifications(IDbContext context);
		}
}
