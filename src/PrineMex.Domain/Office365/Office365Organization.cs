using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Entity mapped by Office365OrganizationMap.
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

        public virtual ICollection<Office365Domain> Domains { get; set; } = new List<Office365Domain>();

        public virtual List<Office365User> Users { get; set; } = new List<Office365User>();

        public virtual ICollection<Office365Group> Groups { get; set; } = new List<Office365Group>();

        public virtual ICollection<Office365Mailbox> Mailboxes { get; set; } = new List<Office365Mailbox>();

        public virtual ICollection<Office365AssignedPlan> AssignedPlans { get; set; } = new List<Office365AssignedPlan>();

        public virtual ICollection<Office365Contact> Contacts { get; set; } = new List<Office365Contact>();

        public virtual ICollection<Office365ActiveSyncDevice> ActiveSyncDevices { get; set; } = new List<Office365ActiveSyncDevice>();

        public virtual List<Office365License> Licenses { get; set; } = new List<Office365License>();
    }
}
