using System;

namespace PrineMex.Domain.ChromeOs
{
    /// <summary>
    /// Entity mapped by ChromeOsRecentUserMap.
    /// </summary>
    public class ChromeOsRecentUser
    {
        public int Id { get; set; }

        public int ChromeOsId { get; set; }

        public string Email { get; set; }

        public string Type { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
