namespace PrineMex.Domain.Notifications
{
    /// <summary>
    /// Entity mapped by NotificationCategoryMap.
    /// </summary>
    public class NotificationCategory
    {
        public int Id { get; set; }

        public string CategoryName { get; set; }

        public bool IsSelected { get; set; }
    }
}
