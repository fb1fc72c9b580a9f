/*
 * Maps DomainCredential onto DomainCredentialsView, so these entities are read from a view whose
 * columns are renamed to the entity's properties. The parameterless constructor chains to the
 * schema constructor, and each row is linked to its Credential through CredId.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.ScanningTargetCredentials
{
    /// <summary>
    /// mapping perform like view. not all line are mapping property
    /// </summary>
    public class DomainCredentialMap : EntityTypeConfiguration<DomainCredential>
    {
        public DomainCredentialMap()
            : this(CultureExtension.CurrentCultureSchemaName)
        {
        }

        public DomainCredentialMap(string schema)
        {
            ToTable("DomainCredentialsView", schema);
            HasKey(r => r.Id);

            // Id reads the view's ScanTargetId column as a bigint and is marked as generated by
            // the database, so it is not sent on insert.
            Property(h => h.Id)
                .HasColumnName("ScanTargetId")
                .HasColumnType("bigint")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(h => h.DomainName)
               .HasColumnName("DomainName")
               .HasColumnType("varchar")
               .HasMaxLength(150)
               .IsRequired();

            Property(h => h.CredId)
               .HasColumnName("CredentialId")
               .HasColumnType("int")
               .IsRequired();

            Property(h => h.IsWorkgroup)
               .HasColumnName("IsWorkgroup")
               .HasColumnType("bit")
               .IsRequired();

            // Priority is the only optional column here, so a row may carry no priority.
            Property(h => h.Priority)
               .HasColumnName("Priority")
               .HasColumnType("int")
               .IsOptional();

            // Each row requires a Credential, matched by CredId against CredentialId. WithMany()
            // takes no argument, so Credential has no collection pointing back to these rows.
            HasRequired(r => r.Credential).WithMany().HasForeignKey(rr => rr.CredId);
        }
    }

}
