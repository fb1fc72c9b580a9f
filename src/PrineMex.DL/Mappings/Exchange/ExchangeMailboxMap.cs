/*
 * Maps the ExchangeMailbox entity onto the "ExchangeMailbox" table with Entity Framework's fluent
 * configuration. For each mapped property it sets the column name, the SQL type from GetDbType,
 * whether the column allows nulls, and a maximum length for string columns. It also sets up the
 * identity key, two one-to-many child collections keyed by MailboxId, and one property that is
 * left out of the table. All of this runs inside the schema-taking constructor; the parameterless
 * constructor only supplies Schema.DBO as the schema.
 */
using PrineMex.Domain.Exchange;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Exchange
{
    public class ExchangeMailboxMap : LsEntityTypeConfiguration<ExchangeMailbox>
    {
        /// <summary>
        /// Parameterless constructor that passes Schema.DBO to the other constructor, so both give
        /// the same mapping and differ only in the schema.
        /// </summary>
        public ExchangeMailboxMap()
            : this(Schema.DBO)
        {
        }
        /// <summary>
        /// Builds the whole mapping for the given schema; only the schema in ToTable depends on the
        /// argument, and the column settings are the same in every case.
        /// </summary>
        public ExchangeMailboxMap(string schema)
        {
            // The table name is fixed and only the schema varies, so a second schema must contain
            // a table of this exact name.
            ToTable("ExchangeMailbox", schema);
            // Id is the sole primary key, so EF tracks and looks up mailbox rows by this value
            // alone.
            HasKey(x => x.Id);
            // The database assigns Id as an identity column, so EF leaves it out of INSERT
            // statements and reads the generated value back after SaveChanges. The column name
            // IDExchangeMailbox differs from the property name, so raw SQL must use the column
            // name.
            Property(x => x.Id).HasColumnName("IDExchangeMailbox").HasColumnType(GetDbType(DbDataType.Int)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // ServerId is a required int stored as IDExchangeServer. No navigation to a server is
            // configured here, so this map declares no relationship for it.
            Property(x => x.ServerId).HasColumnName("IDExchangeServer").HasColumnType(GetDbType(DbDataType.Int)).IsRequired();
            // DisplayName is the only string column marked required, so every row must have a
            // non-null value of up to 256 characters.
            Property(x => x.DisplayName).HasColumnName("DisplayName").HasColumnType(GetDbType(DbDataType.NVarChar)).IsRequired().HasMaxLength((int?)256);
            // From here on, IsOptional makes each column nullable. For the Bit columns this allows
            // three stored states: true, false and null.
            Property(x => x.Identity).HasColumnName("Identity").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.Database).HasColumnName("Database").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.MessageCopyForSentAsEnabled).HasColumnName("MessageCopyForSentAsEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.MessageCopyForSendOnBehalfEnabled).HasColumnName("MessageCopyForSendOnBehalfEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            // MailboxProvisioningPreferences allows 1024 characters, four times the 256 used by
            // most text columns here.
            Property(x => x.MailboxProvisioningPreferences).HasColumnName("MailboxProvisioningPreferences").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)1024);
            Property(x => x.UseDatabaseRetentionDefaults).HasColumnName("UseDatabaseRetentionDefaults").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.RetainDeletedItemsUntilBackup).HasColumnName("RetainDeletedItemsUntilBackup").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.DeliverToMailboxAndForward).HasColumnName("DeliverToMailboxAndForward").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.IsExcludedFromServingHierarchy).HasColumnName("IsExcludedFromServingHierarchy").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.IsHierarchyReady).HasColumnName("IsHierarchyReady").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.IsHierarchySyncEnabled).HasColumnName("IsHierarchySyncEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.LitigationHoldEnabled).HasColumnName("LitigationHoldEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.SingleItemRecoveryEnabled).HasColumnName("SingleItemRecoveryEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.RetentionHoldEnabled).HasColumnName("RetentionHoldEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            // The retention hold start and end, and the other SmallDateTime columns below, use
            // whatever SQL type GetDbType returns for SmallDateTime. If that is SQL Server's
            // smalldatetime, values are stored only to the minute and must fall within that type's
            // range, which is narrower than datetime's.
            Property(x => x.EndDateForRetentionHold).HasColumnName("EndDateForRetentionHold").HasColumnType(GetDbType(DbDataType.SmallDateTime)).IsOptional();
            Property(x => x.StartDateForRetentionHold).HasColumnName("StartDateForRetentionHold").HasColumnType(GetDbType(DbDataType.SmallDateTime)).IsOptional();
            Property(x => x.RetentionComment).HasColumnName("RetentionComment").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            // RetentionUrl allows 500 characters, a limit that differs from the 256 of the
            // neighbouring text columns.
            Property(x => x.RetentionUrl).HasColumnName("RetentionUrl").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)500);
            Property(x => x.LitigationHoldDate).HasColumnName("LitigationHoldDate").HasColumnType(GetDbType(DbDataType.SmallDateTime)).IsOptional();
            Property(x => x.LitigationHoldOwner).HasColumnName("LitigationHoldOwner").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            // LitigationHoldDuration is stored as text of up to 50 characters, not as a number or
            // interval, so the database cannot do date arithmetic on it.
            Property(x => x.LitigationHoldDuration).HasColumnName("LitigationHoldDuration").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.ManagedFolderMailboxPolicy).HasColumnName("ManagedFolderMailboxPolicy").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.RetentionPolicy).HasColumnName("RetentionPolicy").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.AddressBookPolicy).HasColumnName("AddressBookPolicy").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.CalendarRepairDisabled).HasColumnName("CalendarRepairDisabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.ExchangeSecurityDescriptor).HasColumnName("ExchangeSecurityDescriptor").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.ExchangeUserAccountControl).HasColumnName("ExchangeUserAccountControl").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.MessageTrackingReadStatusEnabled).HasColumnName("MessageTrackingReadStatusEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.ExternalOofOptions).HasColumnName("ExternalOofOptions").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.ForwardingAddress).HasColumnName("ForwardingAddress").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.RetainDeletedItemsFor).HasColumnName("RetainDeletedItemsFor").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.IsMailboxEnabled).HasColumnName("IsMailboxEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.Languages).HasColumnName("Languages").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)100);
            Property(x => x.OfflineAddressBook).HasColumnName("OfflineAddressBook").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            // The quota and size columns are nvarchar(50), not numbers, so ORDER BY or range
            // filters on them compare text. For example, a value starting with "9" sorts after one
            // starting with "10", because '9' is greater than '1'.
            Property(x => x.ProhibitSendQuota).HasColumnName("ProhibitSendQuota").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.ProhibitSendReceiveQuota).HasColumnName("ProhibitSendReceiveQuota").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.RecoverableItemsQuota).HasColumnName("RecoverableItemsQuota").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.RecoverableItemsWarningQuota).HasColumnName("RecoverableItemsWarningQuota").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.DowngradeHighPriorityMessagesEnabled).HasColumnName("DowngradeHighPriorityMessagesEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.ProtocolSettings).HasColumnName("ProtocolSettings").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.RecipientLimits).HasColumnName("RecipientLimits").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.IsResource).HasColumnName("IsResource").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.IsLinked).HasColumnName("IsLinked").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.IsShared).HasColumnName("IsShared").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.LinkedMasterAccount).HasColumnName("LinkedMasterAccount").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.ResetPasswordOnNextLogon).HasColumnName("ResetPasswordOnNextLogon").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            // ResourceCapacity is a nullable int, so a mailbox that is not a resource can leave it
            // null instead of storing a zero.
            Property(x => x.ResourceCapacity).HasColumnName("ResourceCapacity").HasColumnType(GetDbType(DbDataType.Int)).IsOptional();
            Property(x => x.ResourceCustom).HasColumnName("ResourceCustom").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.ResourceType).HasColumnName("ResourceType").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)100);
            // Each SCL threshold is an optional int paired with a separate optional Enabled bit.
            // The mapping does not tie the two together, so a row can hold a threshold with its
            // flag null or false.
            Property(x => x.SCLDeleteThreshold).HasColumnName("SCLDeleteThreshold").HasColumnType(GetDbType(DbDataType.Int)).IsOptional();
            Property(x => x.SCLDeleteEnabled).HasColumnName("SCLDeleteEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.SCLRejectThreshold).HasColumnName("SCLRejectThreshold").HasColumnType(GetDbType(DbDataType.Int)).IsOptional();
            Property(x => x.SCLRejectEnabled).HasColumnName("SCLRejectEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.SCLQuarantineThreshold).HasColumnName("SCLQuarantineThreshold").HasColumnType(GetDbType(DbDataType.Int)).IsOptional();
            Property(x => x.SCLQuarantineEnabled).HasColumnName("SCLQuarantineEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.SCLJunkThreshold).HasColumnName("SCLJunkThreshold").HasColumnType(GetDbType(DbDataType.Int)).IsOptional();
            Property(x => x.SCLJunkEnabled).HasColumnName("SCLJunkEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.AntispamBypassEnabled).HasColumnName("AntispamBypassEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.UseDatabaseQuotaDefaults).HasColumnName("UseDatabaseQuotaDefaults").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            // IssueWarningQuota and RulesQuota follow the same text-quota pattern, with 50
            // characters each.
            Property(x => x.IssueWarningQuota).HasColumnName("IssueWarningQuota").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.RulesQuota).HasColumnName("RulesQuota").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.Office).HasColumnName("Office").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.UMEnabled).HasColumnName("UMEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            // MaxSafeSenders and MaxBlockedSenders are optional ints, so null and zero are stored
            // as different values.
            Property(x => x.MaxSafeSenders).HasColumnName("MaxSafeSenders").HasColumnType(GetDbType(DbDataType.Int)).IsOptional();
            Property(x => x.MaxBlockedSenders).HasColumnName("MaxBlockedSenders").HasColumnType(GetDbType(DbDataType.Int)).IsOptional();
            Property(x => x.ThrottlingPolicy).HasColumnName("ThrottlingPolicy").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.RoleAssignmentPolicy).HasColumnName("RoleAssignmentPolicy").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)100);
            Property(x => x.SharingPolicy).HasColumnName("SharingPolicy").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.MailboxPlan).HasColumnName("MailboxPlan").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            // ArchiveGuid uses the UniqueIdentifier type and is optional, so a mailbox without an
            // archive can store null here.
            Property(x => x.ArchiveGuid).HasColumnName("ArchiveGuid").HasColumnType(GetDbType(DbDataType.UniqueIdentifier)).IsOptional();
            Property(x => x.ArchiveName).HasColumnName("ArchiveName").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.ArchiveQuota).HasColumnName("ArchiveQuota").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.ArchiveWarningQuota).HasColumnName("ArchiveWarningQuota").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.IsPersonToPersonTextMessagingEnabled).HasColumnName("IsPersonToPersonTextMessagingEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.IsMachineToPersonTextMessagingEnabled).HasColumnName("IsMachineToPersonTextMessagingEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            // UserSMimeCertificate is limited to 1024 characters; anything longer will not fit in
            // this column.
            Property(x => x.UserSMimeCertificate).HasColumnName("UserSMimeCertificate").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)1024);
            Property(x => x.CalendarVersionStoreDisabled).HasColumnName("CalendarVersionStoreDisabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.ImmutableId).HasColumnName("ImmutableId").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            // WhenMailboxCreated and WhenSoftDeleted use the same SmallDateTime mapping as the
            // retention dates, with the same minute-level storage.
            Property(x => x.WhenMailboxCreated).HasColumnName("WhenMailboxCreated").HasColumnType(GetDbType(DbDataType.SmallDateTime)).IsOptional();
            // The two soft-delete flags and IsInactiveMailbox are separate nullable bits. The
            // mapping does not enforce how they combine, so any mix of true, false and null can be
            // stored.
            Property(x => x.IsSoftDeletedByRemove).HasColumnName("IsSoftDeletedByRemove").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.IsSoftDeletedByDisable).HasColumnName("IsSoftDeletedByDisable").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.IsInactiveMailbox).HasColumnName("IsInactiveMailbox").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.WhenSoftDeleted).HasColumnName("WhenSoftDeleted").HasColumnType(GetDbType(DbDataType.SmallDateTime)).IsOptional();
            Property(x => x.Alias).HasColumnName("Alias").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.LegacyExchangeDN).HasColumnName("LegacyExchangeDN").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.MaxSendSize).HasColumnName("MaxSendSize").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.MaxReceiveSize).HasColumnName("MaxReceiveSize").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.PoliciesIncluded).HasColumnName("PoliciesIncluded").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.PoliciesExcluded).HasColumnName("PoliciesExcluded").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.EmailAddressPolicyEnabled).HasColumnName("EmailAddressPolicyEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.PrimarySmtpAddress).HasColumnName("PrimarySmtpAddress").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            // RecipientType allows 50 characters, while RecipientTypeDetails below allows 256.
            Property(x => x.RecipientType).HasColumnName("RecipientType").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)50);
            Property(x => x.RecipientTypeDetails).HasColumnName("RecipientTypeDetails").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.OWAEnabled).HasColumnName("OWAEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            Property(x => x.JournalRecipient).HasColumnName("JournalRecipient").HasColumnType(GetDbType(DbDataType.NVarChar)).IsOptional().HasMaxLength((int?)256);
            Property(x => x.ActiveSyncEnabled).HasColumnName("ActiveSyncEnabled").HasColumnType(GetDbType(DbDataType.Bit)).IsOptional();
            // One mailbox has many ExchangeMailboxStatistics rows, each with a required MailboxId
            // foreign key. No navigation back to the mailbox is configured on the statistics side.
            // Under EF's default conventions a required one-to-many relationship deletes with
            // cascade, so removing a mailbox also removes its statistics rows.
            HasMany<ExchangeMailboxStatistics>(x => x.Statistics).WithRequired().HasForeignKey(x => x.MailboxId);
            // The same required one-to-many setup links ExchangeMailboxAddress rows through
            // MailboxId. Each address row must point to an existing mailbox, and the same default
            // cascade delete applies.
            HasMany<ExchangeMailboxAddress>(x => x.Addresses).WithRequired().HasForeignKey(x => x.MailboxId);
            // ExchangeGuid has no column. Its value is not saved, and it is at its default after a
            // mailbox is loaded from the database. Because it is unmapped, LINQ to Entities
            // queries that filter or sort on it cannot be translated to SQL.
            Ignore(x => x.ExchangeGuid);
        }
    }
}
