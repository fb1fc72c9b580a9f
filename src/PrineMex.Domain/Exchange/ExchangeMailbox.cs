using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Entity mapped by ExchangeMailboxMap.
    /// </summary>
    public class ExchangeMailbox
    {
        public int Id { get; set; }

        public int ServerId { get; set; }

        public string DisplayName { get; set; }

        public string Identity { get; set; }

        public string Database { get; set; }

        public bool? MessageCopyForSentAsEnabled { get; set; }

        public bool? MessageCopyForSendOnBehalfEnabled { get; set; }

        public string MailboxProvisioningPreferences { get; set; }

        public bool? UseDatabaseRetentionDefaults { get; set; }

        public bool? RetainDeletedItemsUntilBackup { get; set; }

        public bool? DeliverToMailboxAndForward { get; set; }

        public bool? IsExcludedFromServingHierarchy { get; set; }

        public bool? IsHierarchyReady { get; set; }

        public bool? IsHierarchySyncEnabled { get; set; }

        public bool? LitigationHoldEnabled { get; set; }

        public bool? SingleItemRecoveryEnabled { get; set; }

        public bool? RetentionHoldEnabled { get; set; }

        public DateTime? EndDateForRetentionHold { get; set; }

        public DateTime? StartDateForRetentionHold { get; set; }

        public string RetentionComment { get; set; }

        public string RetentionUrl { get; set; }

        public DateTime? LitigationHoldDate { get; set; }

        public string LitigationHoldOwner { get; set; }

        public string LitigationHoldDuration { get; set; }

        public string ManagedFolderMailboxPolicy { get; set; }

        public string RetentionPolicy { get; set; }

        public string AddressBookPolicy { get; set; }

        public bool? CalendarRepairDisabled { get; set; }

        public string ExchangeSecurityDescriptor { get; set; }

        public string ExchangeUserAccountControl { get; set; }

        public bool? MessageTrackingReadStatusEnabled { get; set; }

        public string ExternalOofOptions { get; set; }

        public string ForwardingAddress { get; set; }

        public string RetainDeletedItemsFor { get; set; }

        public bool? IsMailboxEnabled { get; set; }

        public string Languages { get; set; }

        public string OfflineAddressBook { get; set; }

        public string ProhibitSendQuota { get; set; }

        public string ProhibitSendReceiveQuota { get; set; }

        public string RecoverableItemsQuota { get; set; }

        public string RecoverableItemsWarningQuota { get; set; }

        public bool? DowngradeHighPriorityMessagesEnabled { get; set; }

        public string ProtocolSettings { get; set; }

        public string RecipientLimits { get; set; }

        public bool? IsResource { get; set; }

        public bool? IsLinked { get; set; }

        public bool? IsShared { get; set; }

        public string LinkedMasterAccount { get; set; }

        public bool? ResetPasswordOnNextLogon { get; set; }

        public int? ResourceCapacity { get; set; }

        public string ResourceCustom { get; set; }

        public string ResourceType { get; set; }

        public int? SCLDeleteThreshold { get; set; }

        public bool? SCLDeleteEnabled { get; set; }

        public int? SCLRejectThreshold { get; set; }

        public bool? SCLRejectEnabled { get; set; }

        public int? SCLQuarantineThreshold { get; set; }

        public bool? SCLQuarantineEnabled { get; set; }

        public int? SCLJunkThreshold { get; set; }

        public bool? SCLJunkEnabled { get; set; }

        public bool? AntispamBypassEnabled { get; set; }

        public bool? UseDatabaseQuotaDefaults { get; set; }

        public string IssueWarningQuota { get; set; }

        public string RulesQuota { get; set; }

        public string Office { get; set; }

        public bool? UMEnabled { get; set; }

        public int? MaxSafeSenders { get; set; }

        public int? MaxBlockedSenders { get; set; }

        public string ThrottlingPolicy { get; set; }

        public string RoleAssignmentPolicy { get; set; }

        public string SharingPolicy { get; set; }

        public string MailboxPlan { get; set; }

        public Guid? ArchiveGuid { get; set; }

        public string ArchiveName { get; set; }

        public string ArchiveQuota { get; set; }

        public string ArchiveWarningQuota { get; set; }

        public bool? IsPersonToPersonTextMessagingEnabled { get; set; }

        public bool? IsMachineToPersonTextMessagingEnabled { get; set; }

        public string UserSMimeCertificate { get; set; }

        public bool? CalendarVersionStoreDisabled { get; set; }

        public string ImmutableId { get; set; }

        public DateTime? WhenMailboxCreated { get; set; }

        public bool? IsSoftDeletedByRemove { get; set; }

        public bool? IsSoftDeletedByDisable { get; set; }

        public bool? IsInactiveMailbox { get; set; }

        public DateTime? WhenSoftDeleted { get; set; }

        public string Alias { get; set; }

        public string LegacyExchangeDN { get; set; }

        public string MaxSendSize { get; set; }

        public string MaxReceiveSize { get; set; }

        public string PoliciesIncluded { get; set; }

        public string PoliciesExcluded { get; set; }

        public bool? EmailAddressPolicyEnabled { get; set; }

        public string PrimarySmtpAddress { get; set; }

        public string RecipientType { get; set; }

        public string RecipientTypeDetails { get; set; }

        public bool? OWAEnabled { get; set; }

        public string JournalRecipient { get; set; }

        public bool? ActiveSyncEnabled { get; set; }

        public string ExchangeGuid { get; set; }

        public virtual ICollection<ExchangeMailboxStatistics> Statistics { get; set; } = new List<ExchangeMailboxStatistics>();

        public virtual ICollection<ExchangeMailboxAddress> Addresses { get; set; } = new List<ExchangeMailboxAddress>();
    }
}
