/*
 * Configures how the ExchangeUser entity is stored in the tsysExchangeUsers table, including the
 * key, column names, SQL types, nullability and string length limits. All of the mapping is built
 * in the constructor through fluent Property calls, so a configured instance carries the complete
 * table layout. The parameterless constructor chains to the schema-taking one, which makes "dbo"
 * the default schema. Every column type name is passed through GetDbType from the base class
 * rather than used directly. The last step declares a one-to-many link to group members, which is
 * keyed on their UserId.
 */
using PrineMex.Domain.Exchange;
using System;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace PrineMex.DL.Mappings.Exchange
{
    /// <summary>
    /// Maps ExchangeUser onto a single table; no other table takes part in the mapping besides the
    /// group-member relationship declared at the end of the constructor.
    /// </summary>
    public class ExchangeUserMap : LsEntityTypeConfiguration<ExchangeUser>
    {
        #region Methods

        /// <summary>
        /// Uses the same column layout as the schema constructor and differs only in the schema,
        /// which is fixed to "dbo".
        /// </summary>
        public ExchangeUserMap() : this ("dbo") { }
        /// <summary>
        /// Only the table name receives the schema value; column names and types do not depend on
        /// it. Group members are configured as a required dependent of the user with foreign key
        /// UserId, so a member row cannot exist without a user, and the model has no navigation
        /// back to the user.
        /// </summary>
        public ExchangeUserMap(string schema)
        {
            // Table & Column Mapings
            this.ToTable ("tsysExchangeUsers", schema);
            // The property is named Id, but the key column it maps to is "assetid", so raw SQL or
            // views over this table must refer to assetid.
            this.HasKey(t => t.Id);
            // With the Identity option the database assigns the key on insert, so any Id set on a
            // new entity is not written, and the generated value is read back after the save.
            this.Property(t => t.Id).HasColumnName ("assetid").HasColumnType (GetDbType("int")).IsRequired ().HasDatabaseGeneratedOption (System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // ServerId is a required plain int column, and this map configures no relationship for
            // it; it is only a stored number here.
            this.Property(t => t.ServerId).HasColumnName ("serverid").HasColumnType (GetDbType("int")).IsRequired ();
            // Name and ServerId are the only required columns apart from the key. Name is NOT NULL
            // with a limit of 256 characters, and every column that follows is optional.
            this.Property(t => t.Name).HasColumnName ("Name").HasColumnType (GetDbType("nvarchar")).IsRequired ().HasMaxLength (256);
            this.Property(t => t.SamAccountName).HasColumnName ("SamAccountName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // The column name uses snake case ("is_security_principal") even though the property
            // is PascalCase; the same applies to "Sid_history" below.
            this.Property(t => t.IsSecurityPrincipal).HasColumnName ("is_security_principal").HasColumnType (GetDbType("bit")).IsOptional ();
            this.Property(t => t.Sid).HasColumnName ("Sid").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property(t => t.SidHistory).HasColumnName ("Sid_history").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property(t => t.UserPrincipalName).HasColumnName ("UserPrincipalName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            // Bit columns marked optional allow NULL in the table, so a stored row can hold no
            // value at all for this flag.
            this.Property (t => t.ResetPasswordOnNextLogon).HasColumnName ("ResetPasswordOnNextLogon").HasColumnType (GetDbType("bit")).IsOptional ();
            this.Property (t => t.CertificateSubject).HasColumnName ("CertificateSubject").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            this.Property (t => t.RemotePowerShellEnabled).HasColumnName ("RemotePowerShellEnabled").HasColumnType (GetDbType("bit")).IsOptional ();
            this.Property (t => t.MicrosoftOnlineServicesId).HasColumnName ("MicrosoftOnlineServicesID").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // The column name keeps a lowercase first letter, and the value is stored as text of
            // up to 1024 characters, not as a numeric column.
            this.Property (t => t.UserAccountControl).HasColumnName ("userAccountControl").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            this.Property (t => t.OrganizationalUnit).HasColumnName ("OrganizationalUnit").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (300);
            this.Property (t => t.IsLinked).HasColumnName ("IsLinked").HasColumnType (GetDbType("bit")).IsOptional ();
            this.Property (t => t.LinkedMasterAccount).HasColumnName ("LinkedMasterAccount").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.IsSoftDeletedByRemove).HasColumnName ("IsSoftDeletedByRemove").HasColumnType (GetDbType("bit")).IsOptional ();
            this.Property (t => t.IsSoftDeletedByDisable).HasColumnName ("IsSoftDeletedByDisable").HasColumnType (GetDbType("bit")).IsOptional ();
            // Both soft-delete flags above and this timestamp are separate optional columns, and
            // nothing in this map requires them to be set together.
            this.Property (t => t.WhenSoftDeleted).HasColumnName ("WhenSoftDeleted").HasColumnType (GetDbType("datetimeoffset")).IsOptional ();
            this.Property (t => t.LegacyExchangeDN).HasColumnName ("LegacyExchangeDN").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.AccountDisabled).HasColumnName ("AccountDisabled").HasColumnType (GetDbType("bit")).IsOptional ();
            this.Property (t => t.AuthenticationPolicy).HasColumnName ("AuthenticationPolicy").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // Fields that may hold several values, such as mailbox locations and administrative
            // units, are stored as a single nvarchar(1024) string; this map defines no child table
            // for them.
            this.Property (t => t.MailboxLocations).HasColumnName ("MailboxLocations").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            this.Property (t => t.AdministrativeUnits).HasColumnName ("AdministrativeUnits").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            this.Property (t => t.AssistantName).HasColumnName ("AssistantName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.City).HasColumnName ("City").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.Company).HasColumnName ("Company").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.CountryOrRegion).HasColumnName ("CountryOrRegion").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.Department).HasColumnName ("Department").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // DirectReports is the only ntext column, so unlike the other text columns it has no
            // length limit set here.
            this.Property (t => t.DirectReports).HasColumnName ("DirectReports").HasColumnType (GetDbType("ntext")).IsOptional ();
            this.Property (t => t.DisplayName).HasColumnName ("DisplayName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            this.Property (t => t.Fax).HasColumnName ("Fax").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.FirstName).HasColumnName ("FirstName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.LastName).HasColumnName ("LastName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // GeoCoordinates and Initials are limited to 50 characters, which is tighter than the
            // usual 256, so longer input will not fit.
            this.Property (t => t.GeoCoordinates).HasColumnName ("GeoCoordinates").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (50);
            this.Property (t => t.HomePhone).HasColumnName ("HomePhone").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.Initials).HasColumnName ("Initials").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (50);
            this.Property (t => t.IsDirSynced).HasColumnName ("IsDirSynced").HasColumnType (GetDbType("bit")).IsOptional ();
            this.Property (t => t.Manager).HasColumnName ("Manager").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.MobilePhone).HasColumnName ("MobilePhone").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // Notes allows up to 4000 characters, the largest bounded text limit in this table.
            this.Property (t => t.Notes).HasColumnName ("Notes").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (4000);
            this.Property (t => t.Office).HasColumnName ("Office").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.OtherFax).HasColumnName ("OtherFax").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.OtherHomePhone).HasColumnName ("OtherHomePhone").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.OtherTelephone).HasColumnName ("OtherTelephone").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // The call order differs here (HasMaxLength before IsOptional), but fluent
            // configuration order does not change the result, and the column is still optional
            // with 256 characters.
            this.Property (t => t.Pager).HasColumnName ("Pager").HasColumnType (GetDbType("nvarchar")).HasMaxLength (256).IsOptional ();
            this.Property (t => t.Phone).HasColumnName ("Phone").HasColumnType (GetDbType("nvarchar")).HasMaxLength (256).IsOptional ();
            this.Property (t => t.PhoneticDisplayName).HasColumnName ("PhoneticDisplayName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // PostalCode is limited to 40 characters, which is shorter than the other address
            // parts.
            this.Property (t => t.PostalCode).HasColumnName ("PostalCode").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (40);
            this.Property (t => t.PostOfficeBox).HasColumnName ("PostOfficeBox").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // RecipientType is held as text of up to 50 characters, while RecipientTypeDetails
            // below allows 256.
            this.Property (t => t.RecipientType).HasColumnName ("RecipientType").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (50);
            this.Property (t => t.RecipientTypeDetails).HasColumnName ("RecipientTypeDetails").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.SimpleDisplayName).HasColumnName ("SimpleDisplayName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.StateOrProvince).HasColumnName ("StateOrProvince").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.StreetAddress).HasColumnName ("StreetAddress").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            this.Property (t => t.Title).HasColumnName ("Title").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.UMDialPlan).HasColumnName ("UMDialPlan").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // The UM dial-plan fields are kept as text; AllowUMCallsFromNonUsers is nvarchar(256)
            // rather than bit, even though its name reads like a flag.
            this.Property (t => t.UMDtmfMap).HasColumnName ("UMDtmfMap").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            this.Property (t => t.AllowUMCallsFromNonUsers).HasColumnName ("AllowUMCallsFromNonUsers").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.WebPage).HasColumnName ("WebPage").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (500);
            this.Property (t => t.TelephoneAssistant).HasColumnName ("TelephoneAssistant").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.WindowsEmailAddress).HasColumnName ("WindowsEmailAddress").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.UMCallingLineIds).HasColumnName ("UMCallingLineIds").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // SeniorityIndex is stored as text limited to 16 characters, so values are compared
            // and sorted as strings in SQL.
            this.Property (t => t.SeniorityIndex).HasColumnName ("SeniorityIndex").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (16);
            this.Property (t => t.VoiceMailSettings).HasColumnName ("VoiceMailSettings").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            // The "Identity" column is an ordinary optional string and is unrelated to the
            // database-generated key, which remains Id/assetid.
            this.Property (t => t.Identity).HasColumnName ("Identity").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            // IsValid is an optional bit, and nothing in this mapping sets it or filters rows by
            // it.
            this.Property(t => t.IsValid).HasColumnName ("IsValid").HasColumnType (GetDbType("bit")).IsOptional ();
            this.Property (t => t.ExchangeVersion).HasColumnName ("ExchangeVersion").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (256);
            this.Property (t => t.DistinguishedName).HasColumnName ("DistinguishedName").HasColumnType (GetDbType("nvarchar")).IsOptional ().HasMaxLength (1024);
            // Guid is an optional uniqueidentifier that sits alongside the integer key; it is
            // neither the key nor unique according to this map.
            this.Property (t => t.Guid).HasColumnName ("Guid").HasColumnType (GetDbType("uniqueidentifier")).IsOptional ();
            // The change and creation timestamps are stored as datetimeoffset, so the offset is
            // kept together with the moment.
            this.Property (t => t.WhenChangedUTC).HasColumnName ("WhenChangedUTC").HasColumnType (GetDbType ("DateTimeOffset")).IsOptional ();
            this.Property (t => t.WhenCreatedUTC).HasColumnName ("WhenCreatedUTC").HasColumnType (GetDbType("DateTimeOffset")).IsOptional ();
            // Relationships
            this.HasMany(t => t.GroupMembers).WithRequired().HasForeignKey(q => q.UserId);
        }

        #endregion
    }
}
