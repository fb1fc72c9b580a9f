/*
 * Read-only user record filled from one database row, with each column's DBNull turned into a
 * usable value by the Utils helpers.
 */
using System.Data;
using PrineMex.Utilities;

namespace PrineMex.BL.Mailing
{
    public class User
    {

        /// <summary>
        /// The row must contain the columns useremail, username, ntname, ntdomain and id, or the
        /// indexer throws.
        /// </summary>
        public User(DataRow row)
        {
            Email = Utils.FixDbNull<string>(row["useremail"]);
            Name = Utils.FixDbNull<string>(row["username"]);
            UserName = Utils.FixDbNull<string>(row["ntname"]);
            UserDomain = Utils.FixDbNull<string>(row["ntdomain"]);
            Id = Utils.FixDbNullInt(row["id"]);
        }

        public string Email { get; private set; }
        public string Name { get; private set; }
        public string UserName { get; private set; }
        public string UserDomain { get; private set; }
        public int Id { get; private set; }
    }
}
