/*
 * Repository for notifications that adds a read returning every notification with its Users
 * loaded, working on the caller's context directly instead of a ContextManager.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Notifications;
using PrineMex.IDL;
using PrineMex.IDL.Notifications;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using System.Data.Common;

namespace PrineMex.DL.Repositories.Notifications
{
    public class NotificationRepository : RepositoryBase<Notification>, INotificationRepository
    {
        public NotificationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<Notification> GetAllNotifications(IDbContext context)
        {
            // Include loads Users in the same query instead of one later load per notification,
            // and ToList runs it at once.
            return GetDbSet(context).Include(n => n.Users).ToList();
        }
    }
}
