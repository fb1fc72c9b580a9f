namespace PrineMex.BL.Mailing
{
    /// <summary>
    /// Names under which the mail threads report.
    /// </summary>
    public static class MailLogger
    {
        /// <summary>
        /// The tag of the mail polling thread's database connections.
        /// </summary>
        public const string MailTag = "Mail";
    }
}
