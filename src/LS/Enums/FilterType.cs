namespace LS.Enums
{
    /// <summary>
    /// The kinds of ticket list filter; custom fields and folders are chosen in their own lists.
    /// </summary>
    public enum FilterType
    {
        Type = 0,
        State = 1,
        Priority = 2,
        Team = 3,
        Agent = 4,
        Source = 5,
        CustomFields = 6,
        Folders = 7
    }
}
