namespace LS.Enums
{
    /// <summary>
    /// Settings of the helpdesk setup row (htblSystemSettings, Application["hdsetup"]) by the
    /// column that holds them.
    /// </summary>
    public enum Setting
    {
        /// <summary>
        /// The helpdesk's time zone as the offset from the server's clock ("hh:mm:ss", may be
        /// negative).
        /// </summary>
        TimeZone = 1
    }
}
