using System;
using System.Collections.Generic;

namespace LS.Models.Office365
{
    /// <summary>
    /// A scanned Office 365 tenant (Office365Organizations).
    /// </summary>
    public class Office365Organization
    {
        public int Id { get; set; }
        public Guid TenantId { get; set; }
        public string Displayname { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string CountryName { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
        public string Street { get; set; }
        public string TelephoneNumber { get; set; }
        public DateTime? CompanyLastDirSyncTime { get; set; }
        public bool? DirSyncEnabled { get; set; }

        /// <summary>
        /// When Office 365 was last scanned.
        /// </summary>
        public DateTime LastScan { get; set; }

        public List<Office365User> Users { get; set; } = new List<Office365User>();

        /// <summary>
        /// The users that are global administrators of the tenant.
        /// </summary>
        public List<Office365User> Administrators { get; set; } = new List<Office365User>();

        public List<Office365Domain> Domains { get; set; } = new List<Office365Domain>();
    }
}
