namespace LS.Enums
{
    /// <summary>
    /// What a calendar notification tells of its event: a reminder, or that the event was
    /// deleted or removed (and the deletion dismissed). The values are the
    /// ones the page script tests (0 reminder, 4 removed, 5 deleted).
    /// </summary>
    public enum EventInfoType
    {
        Reminder = 0,
        Delete = 1,
        DismissedDelete = 2,
        Removed = 4,
        Deleted = 5
    }
}
