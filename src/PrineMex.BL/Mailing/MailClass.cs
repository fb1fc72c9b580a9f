/*
 * Pairs one Rebex MailMessage with a UserType and a ReplyType, so a list of these can carry
 * several prepared messages side by side.
 */
using Rebex.Mail;

namespace PrineMex.BL.Mailing
{
    public class MailClass
    {
        private UserType id;

        private ReplyType replyType;

        private MailMessage email;

        public UserType Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public ReplyType ReplyType
        {
            get
            {
                return replyType;
            }

            set
            {
                replyType = value;
            }
        }

        public MailMessage Email
        {
            get
            {
                return email;
            }

            set
            {
                email = value;
            }
        }

        /// <summary>
        /// Assigns through the property setters. No argument is checked, so a null email is stored
        /// as is.
        /// </summary>
        public MailClass(UserType id, ReplyType replyType, MailMessage email)
        {
            Id = id;
            ReplyType = replyType;
            Email = email;
        }
    }
}
