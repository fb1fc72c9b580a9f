/*
 * Maps UniqueIPCredential to the UniqueIPCredential table, pairing one IP address string with a
 * credential id and a priority. The credential relation is required, and CloudId is not stored.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ScanningTargetCredentials;

namespace PrineMex.DL.Mappings.ScanningTargetCredentials
{
    public class UniqueIPCredentialMap : EntityTypeConfiguration<UniqueIPCredential>
    {
        public UniqueIPCredentialMap() : this("dbo")
        {
        }

        public UniqueIPCredentialMap(string schema)
        {
            ToTable("UniqueIPCredential", schema);

            // Primary Key
            HasKey(t => t.Id);

            // Properties
            Property(t  => t.Id)                               .HasColumnName("Id")                            .HasColumnType("int")     .IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t  => t.Priority)                         .HasColumnName("Priority")                      .HasColumnType("int")     .IsRequired();
            Property(t  => t.IpAddress)                        .HasColumnName("IpAddress")                     .HasColumnType("varchar") .IsRequired().HasMaxLength(15);
            Property(t  => t.CredId)                           .HasColumnName("CredId")                        .HasColumnType("int")     .IsRequired();

            // Relationships
            HasRequired(t => t.Credential).WithMany().HasForeignKey(d => d.CredId);

            // Ignored properties
            Ignore(t => t.CloudId);
        }
    }
}
