using System;
using System.Collections.Generic;

namespace LS.Models.Exchange
{
    /// <summary>
    /// A user of a scanned Exchange server (tsysExchangeUsers; UserId is its id) with the
    /// server, the licences it is assigned, its mailboxes and the groups it is a member of. The
    /// user tab shows every other property that has a value.
    /// </summary>
    public class ExchangeUser
    {
        public int UserId { get; set; }
        public int ServerId { get; set; }
        /// <summary>
        /// The domain of the user the tab is for.
        /// </summary>
        public string Domain { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string SamAccountName { get; set; }
        public string UserPrincipalName { get; set; }
        public string WindowsEmailAddress { get; set; }
        public bool? AccountDisabled { get; set; }
        public string Title { get; set; }
        public string Department { get; set; }
        public string Company { get; set; }
        public string Office { get; set; }
        public string Manager { get; set; }
        public string Phone { get; set; }
        public string MobilePhone { get; set; }
        public string City { get; set; }
        public string CountryOrRegion { get; set; }
        public string OrganizationalUnit { get; set; }
        public string RecipientType { get; set; }
        public string RecipientTypeDetails { get; set; }
        public bool? IsDirSynced { get; set; }
        public DateTime? WhenCreatedUTC { get; set; }
        public DateTime? WhenChangedUTC { get; set; }

        public ExchangeServer Server { get; set; }
        public List<ExchangeLicense> Licenses { get; set; } = new List<ExchangeLicense>();
        public List<ExchangeMailbox> Mailboxes { get; set; } = new List<ExchangeMailbox>();
        public List<ExchangeGroup> Groups { get; set; } = new List<ExchangeGroup>();
    }
}
