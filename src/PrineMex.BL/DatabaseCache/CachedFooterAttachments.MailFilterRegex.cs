using PrineMex.BL.Mailing;

namespace PrineMex.BL.DatabaseCache
{
    public partial class CachedFooterAttachments
    {
        /// <summary>
        /// Every footer entry names a file (a signature image) kept out of the tickets, so each one
        /// is on the blacklist.
        /// </summary>
        public MailFilterRegex.ListType ListType
        {
            get { return MailFilterRegex.ListType.blacklist; }
        }

        public static explicit operator MailFilterRegex(CachedFooterAttachments footer)
        {
            return new MailFilterRegex(footer.Filename, footer.Type);
        }
    }
}
