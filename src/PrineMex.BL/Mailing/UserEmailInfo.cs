/*
 * Mutable holder pairing a user id with one e-mail address and its display name.
 */
namespace PrineMex.BL.Mailing
{
    public class UserEmailInfo
    {
        public UserEmailInfo(int userId, string address, string displayname)
        {
            UserId = userId;
            Address = address;
            Displayname = displayname;
        }

        public int UserId { get; set; }
        public string Address { get; set; }
        public string Displayname { get; set; }
    }
}
