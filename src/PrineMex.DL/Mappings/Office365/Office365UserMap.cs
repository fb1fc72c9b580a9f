/*
 * Maps the Office365User entity onto the CUST_AZURE_USERS table through the Entity Framework
 * fluent API, with all setup done in the constructor. It first names the table and schema, then
 * sets the key. Then, for each scalar property, it sets a column name, a column type taken from
 * the base class's GetDbType, a length limit for strings and whether a value is required. Last, it
 * links each user to its assigned plans as one-to-many.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    /// <summary>
    /// Configuration for one entity type; Entity Framework reads the rules below when it builds the
    /// model, so any change here changes the table schema the model expects.
    /// </summary>
    public class Office365UserMap : LsEntityTypeConfiguration<Office365User>
    {
        /// <summary>
        /// Delegates to the schema constructor, so both constructors apply exactly the same mapping
        /// and differ only in the schema string passed to ToTable.
        /// </summary>
        public Office365UserMap() : this("")
        {
        }

        /// <summary>
        /// Every rule is set while the object is being built, so the mapping is complete as soon as
        /// an instance exists and needs no further calls.
        /// </summary>
        public Office365UserMap(string schema)
        {
            // The table name is fixed here while the schema comes from the caller, which lets the
            // same mapping target the same table under different schemas.
            ToTable("CUST_AZURE_USERS", schema);

            // Id is the sole key, so entities are matched and tracked only by this value and not
            // by ObjectId or UserPrincipalName.
            this.HasKey(o => o.Id);
            // Properties
            this.Property(o => o.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType(DbType.Int32))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required GUID column with no key or index set here, so the mapping itself does not
            // stop two rows from sharing one ObjectId.
            this.Property(o => o.ObjectId)
                .HasColumnName("ObjectId")
                .HasColumnType(GetDbType(DbType.Guid))
                .IsRequired();

            // Plain required integer column; no relationship is configured for it in this mapping.
            this.Property(o => o.OrganizationId)
                .HasColumnName("OrganizationId")
                .HasColumnType(GetDbType(DbType.Int32))
                .IsRequired();

            // UserPrincipalName is the only required text column, so saving a user whose value is
            // null fails Entity Framework validation, as does one longer than 256 characters.
            this.Property(o => o.UserPrincipalName)
                .HasColumnName("UserPrincipalName")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsRequired();

            // Optional columns may be left null. The length limit still applies when a value is
            // set, so a 300-character DisplayName is rejected because 300 is over 256.
            this.Property(o => o.DisplayName)
                .HasColumnName("DisplayName")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            this.Property(o => o.Mail)
                .HasColumnName("Mail")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            // Flag columns such as this one are optional, so the table can hold null as a third
            // state next to true and false.
            this.Property(o => o.AccountEnabled)
                .HasColumnName("AccountEnabled")
                .HasColumnType(GetDbType(DbType.Boolean))
                .IsOptional();

            this.Property(o => o.AgeGroup)
                .HasColumnName("AgeGroup")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(50)
                .IsOptional();

            this.Property(o => o.City)
                .HasColumnName("City")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            this.Property(o => o.Company)
                .HasColumnName("Company")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            this.Property(o => o.ConsentProvidedForMinor)
                .HasColumnName("ConsentProvidedForMinor")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(50)
                .IsOptional();

            this.Property(o => o.CreationType)
                .HasColumnName("CreationType")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(150)
                .IsOptional();

            this.Property(o => o.Department)
                .HasColumnName("Department")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            this.Property(o => o.DirSyncEnabled)
                .HasColumnName("DirSyncEnabled")
                .HasColumnType(GetDbType(DbType.Boolean))
                .IsOptional();

            this.Property(o => o.FacsimileTelephoneNumber)
                .HasColumnName("FacsimileTelephoneNumber")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            this.Property(o => o.GivenName)
                .HasColumnName("GivenName")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            this.Property(o => o.IsCompromised)
                .HasColumnName("IsCompromised")
                .HasColumnType(GetDbType(DbType.Boolean))
                .IsOptional();

            // Kept as free text up to 250 characters; no format is checked at this layer.
            this.Property(o => o.ImmutableId)
                .HasColumnName("ImmutableId")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(250)
                .IsOptional();

            this.Property(o => o.IsGlobalAdministrator)
                .HasColumnName("IsGlobalAdministrator")
                .HasColumnType(GetDbType(DbType.Boolean))
                .IsOptional();

            this.Property(o => o.IsLicensed)
                .HasColumnName("IsLicensed")
                .HasColumnType(GetDbType(DbType.Boolean))
                .IsOptional();

            this.Property(o => o.JobTitle)
                .HasColumnName("JobTitle")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            // Optional date column; a user with no value here is stored as null.
            this.Property(o => o.LastDirSyncTime)
                .HasColumnName("LastDirSyncTime")
                .HasColumnType(GetDbType(DbType.DateTime))
                .IsOptional();

            this.Property(o => o.LegalAgeGroupClassification)
                .HasColumnName("LegalAgeGroupClassification")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            this.Property(o => o.MailNickName)
                .HasColumnName("MailNickName")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            this.Property(o => o.Mobile)
                .HasColumnName("Mobile")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(50)
                .IsOptional();

            this.Property(o => o.OnPremisesSecurityIdentifier)
                .HasColumnName("OnPremisesSecurityIdentifier")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            // Mapped to one string column of at most 500 characters, so whatever this property
            // holds must fit in that single value.
            this.Property(o => o.OtherMails)
                .HasColumnName("OtherMails")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            this.Property(o => o.PasswordPolicies)
                .HasColumnName("PasswordPolicies")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            // Stored as an ordinary optional string column of up to 256 characters, like the other
            // text fields.
            this.Property(o => o.PasswordProfile)
                .HasColumnName("PasswordProfile")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            this.Property(o => o.PhysicalDeliveryOfficeName)
                .HasColumnName("PhysicalDeliveryOfficeName")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            // IsOptional comes before HasMaxLength here, unlike the other entries; both calls
            // return the same configuration object, so the order makes no difference and the
            // column is still optional with a limit of 16.
            this.Property(o => o.PostalCode)
                .HasColumnName("PostalCode")
                .HasColumnType(GetDbType(DbType.String))
                .IsOptional()
                .HasMaxLength(16);

            this.Property(o => o.PreferredLanguage)
                .HasColumnName("PreferredLanguage")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(150)
                .IsOptional();

            // Optional date column with the same type mapping as LastDirSyncTime.
            this.Property(o => o.RefreshTokensValidFromDateTime)
                .HasColumnName("RefreshTokensValidFromDateTime")
                .HasColumnType(GetDbType(DbType.DateTime))
                .IsOptional();

            this.Property(o => o.State)
                .HasColumnName("State")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(300)
                .IsOptional();

            this.Property(o => o.Street)
                .HasColumnName("Street")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            this.Property(o => o.Surname)
                .HasColumnName("Surname")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            this.Property(o => o.TelephoneNumber)
                .HasColumnName("TelephoneNumber")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(50)
                .IsOptional();

            this.Property(o => o.UsageLocation)
                .HasColumnName("UsageLocation")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            this.Property(o => o.UserType)
                .HasColumnName("UserType")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(150)
                .IsOptional();

            // The manager is kept as a string of up to 256 characters, not as a relationship to
            // another user row, so no foreign key checks it.
            this.Property(o => o.ManagerUpn)
                .HasColumnName("ManagerUpn")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(256)
                .IsOptional();

            this.Property(o => o.DistinguishedName)
                .HasColumnName("DistinguishedName")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            this.Property(o => o.ResetPasswordOnNextLogon)
                .HasColumnName("ResetPasswordOnNextLogon")
                .HasColumnType(GetDbType(DbType.Boolean))
                .IsOptional();

            // Name is optional and separate from DisplayName, with a larger limit of 500
            // characters.
            this.Property(o => o.Name)
                .HasColumnName("Name")
                .HasColumnType(GetDbType(DbType.String))
                .HasMaxLength(500)
                .IsOptional();

            // Each user owns many assigned plans, and each plan points back through its UserId
            // foreign key to this user's Id. WithOptional() gives plans no navigation property
            // back to the user, and the relationship is optional, so a plan may have no user.
            // Under Entity Framework's default for optional links, deletes do not cascade:
            // deleting a user nulls UserId on the plans the context has loaded rather than
            // deleting them.
            this.HasMany(o => o.AssignedPlans)
                .WithOptional()
                .HasForeignKey(o => o.UserId);
        }
    }
}
