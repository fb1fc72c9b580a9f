/*
 * Maps UniqueWindowsCredential to its table, linking an asset identifier string to a required
 * credential through CredId. Unlike the two maps above, it has no Priority column and ignores no
 * property.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ScanningTargetCredentials;

namespace PrineMex.DL.Mappings.ScanningTargetCredentials
{
    public class UniqueWindowsCredentialMap : EntityTypeConfiguration<UniqueWindowsCredential>
    {
        public UniqueWindowsCredentialMap() : this("dbo")
        {
        }

        public UniqueWindowsCredentialMap(string schema)
        {
            ToTable("UniqueWindowsCredential", schema);

            // Primary Key
            HasKey(t => t.Id);

            // Properties
            Property(t  => t.Id)                               .HasColumnName("Id")                            .HasColumnType("int")     .IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AssetUnique is a non-nullable varchar(300), so text longer than 300 characters, or
            // outside the column's code page, may not round-trip.
            Property(t  => t.AssetUnique)                      .HasColumnName("AssetUnique")                   .HasColumnType("varchar") .IsRequired().HasMaxLength(300);
            Property(t  => t.CredId)                           .HasColumnName("CredId")                        .HasColumnType("int")     .IsRequired();

            // Relationships
            HasRequired(t => t.Credential).WithMany().HasForeignKey(d => d.CredId);
        }
    }
}
