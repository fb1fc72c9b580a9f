using System;
using System.Collections.Generic;
using System.Web;
using LS.Models;
using LS.Models.Dto;

namespace LS.CF
{
    /// <summary>
    /// The notification options: which notification categories the console shows
    /// (dbo.NotificationCategories.IsSelected).
    /// </summary>
    public static class NotificationOptions
    {
        public static void Load(object sender, EventArgs e, ref List<NotificationCategory> notificationCategories)
        {
            notificationCategories = ModelLoader.Load<NotificationCategory>(
                DB.ExecuteDataset("SELECT Id AS NotificationCategoryId, CategoryName, IsSelected FROM dbo.NotificationCategories ORDER BY CategoryName"));
            foreach (NotificationCategory category in notificationCategories)
            {
                category.Description = Tr.Do("Notifications of the category " + category.CategoryName, Tr.TranslationEncoding.Raw);
            }
        }

        /// <summary>
        /// enableNotificationCategory: switches category "id" on or off ("category" true/false).
        /// </summary>
        public static void LoadActions()
        {
            HttpRequest request = HttpContext.Current.Request;
            int id;
            if (request["action"] == "enableNotificationCategory" && int.TryParse(request["id"], out id) && id != -1)
            {
                DB.ExecuteNonQuery("UPDATE dbo.NotificationCategories SET IsSelected = @selected WHERE Id = @id",
                    DB.NewDBParameter("@selected", string.Equals(request["category"], "true", StringComparison.OrdinalIgnoreCase)), DB.NewDBParameter("@id", id));
            }
        }
    }
}
