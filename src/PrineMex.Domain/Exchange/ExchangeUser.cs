using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Entity mapped by ExchangeUserMap.
    /// </summary>
    public class ExchangeUser
    {
        public int Id { get; set; }

        public int ServerId { get; set; }

        public string Name { get; set; }

        public string SamAccountName { get; set; }

        public bool? IsSecurityPrincipal { get; set; }

        public string Sid { get; set; }

        public string SidHistory { get; set; }

        public string UserPrincipalName { get; set; }

        public bool? ResetPasswordOnNextLogon { get; set; }

        public string CertificateSubject { get; set; }

        public bool? RemotePowerShellEnabled { get; set; }

        public string MicrosoftOnlineServicesId { get; set; }

        public string UserAccountControl { get; set; }

        public string OrganizationalUnit { get; set; }

        public bool? IsLinked { get; set; }

        public string LinkedMasterAccount { get; set; }

        public bool? IsSoftDeletedByRemove { get; set; }

        public bool? IsSoftDeletedByDisable { get; set; }

        public DateTimeOffset? WhenSoftDeleted { get; set; }

        public string LegacyExchangeDN { get; set; }

        public bool? AccountDisabled { get; set; }

        public string AuthenticationPolicy { get; set; }

        public string MailboxLocations { get; set; }

        public string AdministrativeUnits { get; set; }

        public string AssistantName { get; set; }

        public string City { get; set; }

        public string Company { get; set; }

        public string CountryOrRegion { get; set; }

        public string Department { get; set; }

        public string DirectReports { get; set; }

        public string DisplayName { get; set; }

        public string Fax { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string GeoCoordinates { get; set; }

        public string HomePhone { get; set; }

        public string Initials { get; set; }

        public bool? IsDirSynced { get; set; }

        public string Manager { get; set; }

        public string MobilePhone { get; set; }

        public string Notes { get; set; }

        public string Office { get; set; }

        public string OtherFax { get; set; }

        public string OtherHomePhone { get; set; }

        public string OtherTelephone { get; set; }

        public string Pager { get; set; }

        public string Phone { get; set; }

        public string PhoneticDisplayName { get; set; }

        public string PostalCode { get; set; }

        public string PostOfficeBox { get; set; }

        public string RecipientType { get; set; }

        public string RecipientTypeDetails { get; set; }

        public string SimpleDisplayName { get; set; }

        public string StateOrProvince { get; set; }

        public string StreetAddress { get; set; }

        public string Title { get; set; }

        public string UMDialPlan { get; set; }

        public string UMDtmfMap { get; set; }

        public string AllowUMCallsFromNonUsers { get; set; }

        public string WebPage { get; set; }

        public string TelephoneAssistant { get; set; }

        public string WindowsEmailAddress { get; set; }

        public string UMCallingLineIds { get; set; }

        public string SeniorityIndex { get; set; }

        public string VoiceMailSettings { get; set; }

        public string Identity { get; set; }

        public bool? IsValid { get; set; }

        public string ExchangeVersion { get; set; }

        public string DistinguishedName { get; set; }

        public Guid? Guid { get; set; }

        public DateTimeOffset? WhenChangedUTC { get; set; }

        public DateTimeOffset? WhenCreatedUTC { get; set; }

        public virtual ICollection<ExchangeGroupMember> GroupMembers { get; set; } = new List<ExchangeGroupMember>();
    }
}
