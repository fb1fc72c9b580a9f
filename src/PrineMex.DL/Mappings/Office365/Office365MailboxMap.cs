/*
 * Maps the Office365Mailbox entity to the Office365Mailboxes table through the
 * LsEntityTypeConfiguration base. The parameterless constructor passes the fixed schema name
 * "passivenetworkscanning" to the schema overload. That overload names the table and makes Id an
 * identity key that the database generates. It then maps each property to a column with a type
 * from GetDbType, a length cap and whether the column is required.
 */
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    /// <summary>
    /// Class Office365MailboxMap.
    /// </summary>
    public class Office365MailboxMap : LsEntityTypeConfiguration<Office365Mailbox>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Office365MailboxMap"/> class.
        /// </summary>
        public Office365MailboxMap() : this("passivenetworkscanning")
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Office365MailboxMap"/> class.
        /// </summary>
        /// <param name="schema">The schema name.</param>
        public Office365MailboxMap(string schema)
        {
            // Only the schema varies between instances; the table name stays the same in every
            // schema.
            ToTable("Office365Mailboxes", schema);

            // Primary Key
            this.HasKey(t => t.Id);

            // Properties
            this.Property(o => o.Id).HasColumnName("ID").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // OrganizationId is the only required column besides the key, so every text column
            // below accepts nulls.
            this.Property(o => o.OrganizationId).HasColumnName("OrganizationID").HasColumnType(GetDbType("int")).IsRequired();
            this.Property(o => o.DisplayName).HasColumnName("DisplayName").HasColumnType(GetDbType("nvarchar")).HasMaxLength(256).IsOptional();
            this.Property(o => o.PrimaryEmail).HasColumnName("PrimaryEmail").HasColumnType(GetDbType("nvarchar")).HasMaxLength(256).IsOptional();
            // EmailAddresses allows 4000 characters, against 256 for the other address and name
            // columns.
            this.Property(o => o.EmailAddresses).HasColumnName("EmailAddresses").HasColumnType(GetDbType("nvarchar")).HasMaxLength(4000).IsOptional();
            this.Property(o => o.Alias).HasColumnName("Alias").HasColumnType(GetDbType("nvarchar")).HasMaxLength(256).IsOptional();
            // Both recipient-type columns are capped at 100 characters, the shortest limit in this
            // mapping.
            this.Property(o => o.RecipientType).HasColumnName("RecipientType").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100).IsOptional();
            this.Property(o => o.RecipientTypeDetails).HasColumnName("RecipientTypeDetails").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100).IsOptional();
            this.Property(o => o.UserPrincipalName).HasColumnName("UserPrincipalName").HasColumnType(GetDbType("nvarchar")).HasMaxLength(256).IsOptional();
            this.Property(o => o.Identity).HasColumnName("Identity").HasColumnType(GetDbType("nvarchar")).HasMaxLength(256).IsOptional();
        }
    }
}
