using System.Data;

namespace LS.Controllers
{
    /// <summary>
    /// The messages the scanning service's cloud agent delivers to web console users
    /// (Notifications, one row per message; NotificationUsers, one row per user who has still to
    /// see it).
    /// </summary>
    public static class NotificationController
    {
        /// <summary>
        /// The user's messages: NotificationId, NotificationCategoryId and Content (HTML).
        /// </summary>
        public static DataTable GetNotificationsByUser(int userId)
        {
            return DB.ExecuteDataset(@"SELECT Notifications.NotificationId, Notifications.NotificationCategoryId, Notifications.Content
FROM Notifications INNER JOIN NotificationUsers ON NotificationUsers.NotificationId = Notifications.NotificationId
WHERE NotificationUsers.UserId = @userId ORDER BY Notifications.NotificationId", DB.NewDBParameter("@userId", userId));
        }

        /// <summary>
        /// The user has closed the message: it is no longer shown to the user.
        /// </summary>
        public static void DeleteNotificationForUser(int notificationId, int userId)
        {
            DB.ExecuteNonQuery("DELETE FROM NotificationUsers WHERE NotificationId = @notificationId AND UserId = @userId",
                DB.NewDBParameter("@notificationId", notificationId), DB.NewDBParameter("@userId", userId));
        }
    }
}
