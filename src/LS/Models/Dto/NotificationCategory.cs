namespace LS.Models.Dto
{
    /// <summary>
    /// A category of notifications shown in the console's notification list
    /// (dbo.NotificationCategories); -1 is the system category, which cannot be switched off.
    /// </summary>
    public class NotificationCategory
    {
        public int NotificationCategoryId { get; set; }
        public string CategoryName { get; set; }
        public string Description { get; set; }
        public bool IsSelected { get; set; }
    }
}
