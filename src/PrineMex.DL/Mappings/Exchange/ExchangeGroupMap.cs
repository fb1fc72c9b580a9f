/*
 * Maps the ExchangeGroup entity onto a relational table through Entity Framework's fluent
 * configuration, so the model builder knows its table, key, column names, database types,
 * nullability and string limits. Either constructor does all the work. The parameterless one
 * forwards the default schema to the other, which then declares the scalar columns and the two
 * one-to-many links to dependent member rows.
 */
namespace PrineMex.DL.Mappings.Exchange
{
    using System.Data.Entity.ModelConfiguration.Configuration;
    using System.ComponentModel.DataAnnotations.Schema;
    using PrineMex.Domain.Exchange;

    /// <summary>
    /// Each column's SQL type comes from GetDbType, given a type-name constant, rather than from a
    /// literal, so column types follow whatever that inherited helper returns.
    /// </summary>
    public class ExchangeGroupMap : LsEntityTypeConfiguration<ExchangeGroup>
    {
        /// <summary>
        /// Chaining keeps a single body of configuration, whichever schema is used.
        /// </summary>
        public ExchangeGroupMap() : this(Constants.DbSchema)
        {
        }

        /// <summary>
        /// The schema argument only affects the table's location. Column names, types and
        /// relationships are the same for every schema.
        /// </summary>
        public ExchangeGroupMap(string schema)
        {
            ToTable(Constants.ExchangeGroups, schema);

            HasKey(m => m.Id);

            // Because the key is an identity column, the database assigns Id on insert and EF
            // reads it back after SaveChanges. Any Id set on a new entity before saving is not
            // used as the stored value.
            Property(m => m.Id)
                .HasColumnName(Constants.Id)
                .HasColumnType(GetDbType(Constants.DbTypeInt))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // ServerId is a required int column, but no relationship is declared for it here. The
            // model builder therefore treats it as a plain value, not a foreign key.
            Property(m => m.ServerId)
                .HasColumnName(Constants.ServerId)
                .HasColumnType(GetDbType(Constants.DbTypeInt))
                .IsRequired();

            // Name is the only required text column; every other string column here allows NULL.
            // EF's validation on save rejects a value longer than 256 characters.
            Property(m => m.Name)
                .HasColumnName(Constants.Name)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsRequired()
                .HasMaxLength(256);

            Property(m => m.DisplayName)
                .HasColumnName(Constants.DisplayName)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.GroupType)
                .HasColumnName(Constants.GroupType)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.SamAccountName)
                .HasColumnName(Constants.SamAccountName)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.Sid)
                .HasColumnName(Constants.Sid)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.SidHistory)
                .HasColumnName(Constants.SidHistory)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.SimpleDisplayName)
                .HasColumnName(Constants.SimpleDisplayName)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.RecipientType)
                .HasColumnName(Constants.RecipientType)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.RecipientTypeDetails)
                .HasColumnName(Constants.RecipientTypeDetails)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.WindowsEmailAddress)
                .HasColumnName(Constants.WindowsEmailAddress)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            // Notes and DistinguishedName allow 1024 characters, while most other text columns
            // stop at 256.
            Property(m => m.Notes)
                .HasColumnName(Constants.Notes)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(1024);

            Property(m => m.PhoneticDisplayName)
                .HasColumnName(Constants.PhoneticDisplayName)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.OrganizationalUnit)
                .HasColumnName(Constants.OrganizationalUnit)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            // SeniorityIndex is stored as text limited to 16 characters, not as a number.
            Property(m => m.SeniorityIndex)
                .HasColumnName(Constants.SeniorityIndex)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(16);

            // The bit, uniqueidentifier and datetime columns are all optional. A missing value is
            // stored as NULL rather than as false, an empty GUID or a default date.
            Property(m => m.IsHierarchicalGroup)
                .HasColumnName(Constants.IsHierarchicalGroup)
                .HasColumnType(GetDbType(Constants.DbTypeBit))
                .IsOptional();

            Property(m => m.IsDirSynced)
                .HasColumnName(Constants.IsDirSynced)
                .HasColumnType(GetDbType(Constants.DbTypeBit))
                .IsOptional();

            Property(m => m.Identity)
                .HasColumnName(Constants.Identity)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.IsValid)
                .HasColumnName(Constants.IsValid)
                .HasColumnType(GetDbType(Constants.DbTypeBit))
                .IsOptional();

            Property(m => m.ExchangeVersion)
                .HasColumnName(Constants.ExchangeVersion)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(256);

            Property(m => m.DistinguishedName)
                .HasColumnName(Constants.DistinguishedName)
                .HasColumnType(GetDbType(Constants.DbTypeNVarchar))
                .IsOptional()
                .HasMaxLength(1024);

            Property(m => m.Guid)
                .HasColumnName(Constants.Guid)
                .HasColumnType(GetDbType(Constants.DbTypeUniqueIdentifier))
                .IsOptional();

            // The datetime column type is applied to both timestamps, whatever DateTimeKind the
            // property values carry.
            Property(m => m.WhenChangedUTC)
                .HasColumnName(Constants.WhenChangedUTC)
                .HasColumnType(GetDbType(Constants.DbTypeDateTime))
                .IsOptional();

            Property(m => m.WhenCreatedUTC)
                .HasColumnName(Constants.WhenCreatedUTC)
                .HasColumnType(GetDbType(Constants.DbTypeDateTime))
                .IsOptional();

            // WithRequired() with no argument means the dependent type has no navigation back to
            // the group. Every dependent row must carry a GroupId that references an existing
            // group.
            HasMany(m => m.GroupMembers)
                .WithRequired()
                .HasForeignKey(m => m.GroupId);

            // Here the foreign key ChildGroupId is optional. A dependent row may point at this
            // group through that column, or leave it NULL when there is no such link.
            HasMany(m => m.ChildGroupMembers)
                .WithOptional()
                .HasForeignKey(m => m.ChildGroupId);
        }
    }
}
