using System;

namespace LS.Models.ChromeOs
{
    /// <summary>
    /// A user who recently signed in to a Chrome OS device, with the Active Directory user of
    /// the same e-mail address when there is one.
    /// </summary>
    public class ChromeOsRecentUser
    {
        public int Id { get; set; }
        public int ChromeOsId { get; set; }
        public string Email { get; set; }
        public string Type { get; set; }
        public DateTime LastChanged { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string Displayname { get; set; }
    }
}
