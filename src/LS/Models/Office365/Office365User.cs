using System;
using System.Collections.Generic;

namespace LS.Models.Office365
{
    /// <summary>
    /// A user of an Office 365 tenant (CUST_AZURE_USERS). Userdomain and Username are those of
    /// the directory user with the same user principal name, the Manager* values those of the
    /// manager (ManagerUpn).
    /// </summary>
    public class Office365User
    {
        public int Id { get; set; }
        public Guid ObjectId { get; set; }
        public int OrganizationId { get; set; }
        public string UserPrincipalName { get; set; }
        public string DisplayName { get; set; }
        public string Mail { get; set; }
        public bool? AccountEnabled { get; set; }
        public string AgeGroup { get; set; }
        public string City { get; set; }
        public string Company { get; set; }
        public string ConsentProvidedForMinor { get; set; }
        public string CreationType { get; set; }
        public string Department { get; set; }
        public bool? DirSyncEnabled { get; set; }
        public string FacsimileTelephoneNumber { get; set; }
        public string GivenName { get; set; }
        public bool? IsCompromised { get; set; }
        public string ImmutableId { get; set; }
        public bool? IsGlobalAdministrator { get; set; }
        public bool IsLicensed { get; set; }
        public string JobTitle { get; set; }
        public DateTime? LastDirSyncTime { get; set; }
        public string LegalAgeGroupClassification { get; set; }
        public string MailNickName { get; set; }
        public string Mobile { get; set; }
        public string OnPremisesSecurityIdentifier { get; set; }
        public string OtherMails { get; set; }
        public string PasswordPolicies { get; set; }
        public string PasswordProfile { get; set; }
        public string PhysicalDeliveryOfficeName { get; set; }
        public string PostalCode { get; set; }
        public string PreferredLanguage { get; set; }
        public DateTime? RefreshTokensValidFromDateTime { get; set; }
        public string State { get; set; }
        public string Street { get; set; }
        public string Surname { get; set; }
        public string TelephoneNumber { get; set; }
        public string UsageLocation { get; set; }
        public string UserType { get; set; }
        public string ManagerUpn { get; set; }
        public string DistinguishedName { get; set; }
        public bool? ResetPasswordOnNextLogon { get; set; }
        public string Name { get; set; }

        public string Userdomain { get; set; }
        public string Username { get; set; }
        public string ManagerUserdomain { get; set; }
        public string ManagerUsername { get; set; }
        public string ManagerDisplayName { get; set; }

        public Office365Organization Organization { get; set; }

        /// <summary>
        /// The tenant's domain of the user principal name.
        /// </summary>
        public Office365Domain Domain { get; set; }

        public List<Office365License> Licenses { get; set; } = new List<Office365License>();
        public List<Office365AssignedPlan> AssignedPlans { get; set; } = new List<Office365AssignedPlan>();
        public List<Office365Group> Groups { get; set; } = new List<Office365Group>();
        public List<Office365Mailbox> Mailboxes { get; set; } = new List<Office365Mailbox>();
    }
}
