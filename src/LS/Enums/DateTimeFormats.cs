namespace LS.Enums
{
    /// <summary>
    /// The date and time formats a user's settings give (User.GetJMoment).
    /// </summary>
    public enum DateTimeFormats
    {
        Date,
        DateOnly,
        DateFormat,
        DateAndTime,
        DateTime,
        TIME24,
        TimeOnly,
        WeekAndTime
    }
}
