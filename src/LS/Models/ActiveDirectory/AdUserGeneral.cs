using System;
using System.Collections.Generic;
using System.Data;

namespace LS.Models.ActiveDirectory
{
    /// <summary>
    /// The general directory data of a user (tblADusers) with the groups the user is in and the
    /// computers the user last logged on to.
    /// </summary>
    public class AdUserGeneral
    {
        public AdUserGeneral()
        {
            WebPages = new List<string>();
            AdGroups = new List<AdGroup>();
            LastComputerLogons = new DataTable();
        }

        public int AdObjectId { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string FirstName { get; set; }
        public string Initials { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Upn { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
        public string Ou { get; set; }
        public string ProfilePath { get; set; }
        public string LogonScript { get; set; }
        public string HomeDirectory { get; set; }

        /// <summary>
        /// The user's directory photo, base64-encoded; empty when the user has none.
        /// </summary>
        public string Picture { get; set; }

        public DateTime? WhenCreated { get; set; }
        public DateTime? WhenChanged { get; set; }

        /// <summary>
        /// When the scanning service last read the user from the directory.
        /// </summary>
        public DateTime? LastChanged { get; set; }

        public List<string> WebPages { get; set; }
        public List<AdGroup> AdGroups { get; set; }
        public DataTable LastComputerLogons { get; set; }
    }
}
