namespace LS.Enums
{
    /// <summary>
    /// What UpdateController refreshes after an update check.
    /// </summary>
    public enum UpdateItem
    {
        /// <summary>
        /// The versions of the scanning servers that the page header compares with the newest.
        /// </summary>
        ClearVersionNotifications = 1
    }
}
