/*
 * Repository for notification categories that adds one operation: clearing IsSelected on every
 * category by loading all categories and then updating each one.
 */
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Notifications;
using PrineMex.IDL;
using PrineMex.IDL.Notifications;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;

namespace PrineMex.DL.Repositories.Notifications
{
    public class NotificationCategoryRepository : RepositoryBase<NotificationCategory>, INotificationCategoryRepository
    {
        public NotificationCategoryRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void DisableAll(IDbContext context)
        {
            // ToList loads all categories before any update, so the loop walks a fixed list rather
            // than a query that is still open.
            foreach (NotificationCategory c in GetAll(context).ToList())
            {
                c.IsSelected = false;
                UpdateAndSave(c, context);
            }
        }
    }
}
