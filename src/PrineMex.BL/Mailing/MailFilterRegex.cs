namespace PrineMex.BL.Mailing
{
    public partial class MailFilterRegex
    {
        /// <summary>
        /// The list a filter belongs to: blacklist filters refuse whole mails, attachment filters
        /// mark single attachments.
        /// </summary>
        public enum ListType
        {
            blacklist = 1,
            attachment = 2
        }
    }
}
