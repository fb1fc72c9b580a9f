using PrineMex.BL.Mailing;

namespace PrineMex.BL.DatabaseCache
{
    public partial class CachedEmailFilter
    {
        /// <summary>
        /// Attachment filters mark single attachments by file name; filters on the subject, body,
        /// sender or domain refuse the whole mail.
        /// </summary>
        public MailFilterRegex.ListType ListType
        {
            get
            {
                return Type == MailFilterRegex.FilterType.attachement
                    ? MailFilterRegex.ListType.attachment
                    : MailFilterRegex.ListType.blacklist;
            }
        }

        public static explicit operator MailFilterRegex(CachedEmailFilter filter)
        {
            return new MailFilterRegex(filter.Filter, filter.Type);
        }
    }
}
