/*
 * Tells Entity Framework how the ExchangeServer entity is stored: its table and schema, its key,
 * and each property's column name, store type, nullability and length. It also sets up one-to-many
 * links from a server to its users, groups, mailboxes, licenses and ActiveSync devices. All of
 * this is set in the constructor, so it only takes effect once an instance is added to a model
 * builder's configurations. The store type of every column comes from the inherited GetDbType
 * helper given a DbType member, not from a literal type name.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;
using PrineMex.Domain.Exchange;


namespace PrineMex.DL.Mappings.Exchange
{
    public class ExchangeServerMap : LsEntityTypeConfiguration<ExchangeServer>
    {
        /// <summary>
        /// The parameterless constructor passes the inherited LsLSDBSchemaName to the schema
        /// overload, so both constructors run the same mapping. Only the schema the table lives in
        /// can differ.
        /// </summary>
        public ExchangeServerMap() : this(LsLSDBSchemaName)
        {
        }

        public ExchangeServerMap(string schema)
        {
            // The schema given here decides which schema EF reads and writes for ExchangeServers.
            // Mapping this entity under two schemas needs two instances built with different
            // schema arguments.
            ToTable("ExchangeServers", schema);
            HasKey(t => t.Id);
            // Identity means EF sends no ID on insert and reads back the value the database
            // generates. A new server's Id is therefore only meaningful after SaveChanges.
            Property(t => t.Id).HasColumnName("ID").HasColumnType(GetDbType(DbType.DBINT)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AssetId is required but has no relationship configured here. EF treats it as a plain
            // int column and does not check that the asset exists.
            Property(t => t.AssetId).HasColumnName("assetID").HasColumnType(GetDbType(DbType.DBINT)).IsRequired();
            // Name is the only required text column. EF validation rejects a null Name or one
            // longer than 256 characters before any SQL is sent.
            Property(t => t.Name).HasColumnName("Name").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsRequired().HasMaxLength(256);
            // Optional text columns are nullable, and their lengths are checked by EF validation.
            // For example, a 1,025-character DataPath fails on save.
            Property(t => t.DataPath).HasColumnName("dataPath").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            Property(t => t.Edition).HasColumnName("Edition").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            Property(t => t.ExchangeLegacyDN).HasColumnName("exchangeLegacyDN").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            // ExchangeLegacyServerRole is the only column stored with the DBTINYINT type.
            Property(t => t.ExchangeLegacyServerRole).HasColumnName("exchangeLegacyServerRole").HasColumnType(GetDbType(DbType.DBTINYINT)).IsOptional();
            // The optional DBBIT flags from here down are nullable, so a null value stays distinct
            // from false when loaded.
            Property(t => t.CustomerFeedbackEnabled).HasColumnName("customerFeedbackEnabled").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.InternetWebProxy).HasColumnName("InternetWebProxy").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            Property(t => t.IsHubTransportServer).HasColumnName("IsHubTransportServer").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsClientAccessServer).HasColumnName("IsClientAccessServer").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsExchange2007OrLater).HasColumnName("IsExchange2007OrLater").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsEdgeServer).HasColumnName("IsEdgeServer").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsMailboxServer).HasColumnName("IsMailboxServer").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsE14OrLater).HasColumnName("IsE14OrLater").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsE15OrLater).HasColumnName("IsE15OrLater").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsProvisionedServer).HasColumnName("IsProvisionedServer").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsUnifiedMessagingServer).HasColumnName("IsUnifiedMessagingServer").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsFrontendTransportServer).HasColumnName("IsFrontendTransportServer").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.NetworkAddress).HasColumnName("NetworkAddress").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            Property(t => t.OrganizationalUnit).HasColumnName("OrganizationalUnit").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(300);
            Property(t => t.AdminDisplayVersion).HasColumnName("AdminDisplayVersion").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            Property(t => t.Site).HasColumnName("Site").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(300);
            Property(t => t.ServerRole).HasColumnName("serverRole").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(100);
            Property(t => t.ErrorReportingEnabled).HasColumnName("ErrorReportingEnabled").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.StaticDomainControllers).HasColumnName("StaticDomainControllers").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            Property(t => t.StaticGlobalCatalogs).HasColumnName("StaticGlobalCatalogs").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            Property(t => t.StaticConfigDomainController).HasColumnName("StaticConfigDomainController").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            Property(t => t.StaticExcludedDomainControllers).HasColumnName("StaticExcludedDomainControllers").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            Property(t => t.MonitoringGroup).HasColumnName("MonitoringGroup").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            Property(t => t.CurrentDomainControllers).HasColumnName("CurrentDomainControllers").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            Property(t => t.CurrentGlobalCatalogs).HasColumnName("CurrentGlobalCatalogs").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            Property(t => t.CurrentConfigDomainController).HasColumnName("CurrentConfigDomainController").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            Property(t => t.ProductId).HasColumnName("ProductId").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(50);
            Property(t => t.IsExchangeTrialEdition).HasColumnName("IsExchangeTrialEdition").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.IsExpiredExchangeTrialEdition).HasColumnName("IsExpiredExchangeTrialEdition").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.MailboxProvisioningAttributes).HasColumnName("MailboxProvisioningAttributes").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(300);
            Property(t => t.RemainingTrialPeriod).HasColumnName("RemainingTrialPeriod").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(50);
            Property(t => t.Identity).HasColumnName("Identity").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            Property(t => t.IsValid).HasColumnName("IsValid").HasColumnType(GetDbType(DbType.DBBIT)).IsOptional();
            Property(t => t.ExchangeVersion).HasColumnName("ExchangeVersion").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            // The column name differs from the property name. Raw SQL against this table must use
            // ExchangeserverDistinguishedName, not DistinguishedName.
            Property(t => t.DistinguishedName).HasColumnName("ExchangeserverDistinguishedName").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(1024);
            // Guid is stored with the DBVARBINARY type and is optional, with no length limit set.
            Property(t => t.Guid).HasColumnName("Guid").HasColumnType(GetDbType(DbType.DBVARBINARY)).IsOptional();
            // The UTC timestamps use the DBDATETIMEOFFSET type, the same store type as
            // LastScanned.
            Property(t => t.WhenChangedUTC).HasColumnName("WhenChangedUTC").HasColumnType(GetDbType(DbType.DBDATETIMEOFFSET)).IsOptional();
            Property(t => t.WhenCreatedUTC).HasColumnName("WhenCreatedUTC").HasColumnType(GetDbType(DbType.DBDATETIMEOFFSET)).IsOptional();
            Property(t => t.OrganizationId).HasColumnName("OrganizationId").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            Property(t => t.OriginatingServer).HasColumnName("OriginatingServer").HasColumnType(GetDbType(DbType.DBVARCHAR)).IsOptional().HasMaxLength(256);
            // Computed means EF never writes LastScanned on insert or update and reads it back
            // after each save. Values set in code are ignored by the database.
            Property(t => t.LastScanned).HasColumnName("LastScanned").HasColumnType(GetDbType(DbType.DBDATETIMEOFFSET)).IsOptional().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
            // WithRequired with no argument gives ExchangeUser no navigation back to its server,
            // only the ServerId foreign key. Every user row must carry a ServerId; a user without
            // one cannot be saved through this relationship.
            HasMany<ExchangeUser>(t => t.Users).WithRequired().HasForeignKey(x => x.ServerId);
            HasMany<ExchangeGroup>(t => t.Groups).WithRequired().HasForeignKey(x => x.ServerId);
            HasMany<ExchangeMailbox>(t => t.Mailboxes).WithRequired().HasForeignKey(x => x.ServerId);
            HasMany<ExchangeLicense>(t => t.Licenses).WithRequired().HasForeignKey(x => x.ServerId);
            // The same required, ServerId-keyed link is used for all five child collections. A
            // server's Id therefore has to exist before any of its children can be inserted.
            HasMany<ExchangeActiveSyncDevice>(t => t.ActiveSyncDevices).WithRequired().HasForeignKey(x => x.ServerId);
        }
    }
}
