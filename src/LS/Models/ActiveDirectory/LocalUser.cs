using System.Data;

namespace LS.Models.ActiveDirectory
{
    /// <summary>
    /// A local account of a Windows computer (tblUsers), shown for a user that is not in the
    /// directory.
    /// </summary>
    public class LocalUser
    {
        public LocalUser()
        {
            LastComputerLogons = new DataTable();
        }

        public int? AssetId { get; set; }
        public string Name { get; set; }
        public string Fullname { get; set; }
        public bool? Disabled { get; set; }
        public bool? Lockout { get; set; }
        public bool? PasswordChangeable { get; set; }
        public bool? PasswordExpires { get; set; }
        public bool? PasswordRequired { get; set; }
        public string Sid { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Whether this is the computer's built-in administrator (its SID ends in -500).
        /// </summary>
        public bool BuildInAdmin { get; set; }

        public DataTable LastComputerLogons { get; set; }
    }
}
