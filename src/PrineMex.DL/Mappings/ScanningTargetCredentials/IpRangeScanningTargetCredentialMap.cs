/*
 * Maps the IpRangeScanningTargetCredential entity to its table for Entity Framework 6 Code First.
 * It sets a bigint identity key, a required int Priority, and two required foreign keys: one to an
 * IP range scanning target and one to a credential. CloudId stays on the class but gets no column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ScanningTargetCredentials;

namespace PrineMex.DL.Mappings.ScanningTargetCredentials
{
    public class IpRangeScanningTargetCredentialMap : EntityTypeConfiguration<IpRangeScanningTargetCredential>
    {
        /// <summary>
        /// The parameterless overload builds the map with the schema set to dbo.
        /// </summary>
        public IpRangeScanningTargetCredentialMap() : this("dbo")
        {
        }

        public IpRangeScanningTargetCredentialMap(string schema)
        {
            ToTable("IpRangeScanningTargetCredential", schema);

            // Primary Key
            HasKey(t => t.Id);

            // Properties
            Property(t  => t.Id)                               .HasColumnName("Id")                            .HasColumnType("bigint")  .IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t  => t.Priority)                         .HasColumnName("Priority")                      .HasColumnType("int")     .IsRequired();
            Property(t  => t.ScanningTargetId)                 .HasColumnName("ScanningTargetId")              .HasColumnType("int")     .IsRequired();
            Property(t  => t.CredId)                           .HasColumnName("CredId")                        .HasColumnType("int")     .IsRequired();

            // Relationships
            HasRequired(t => t.IpRangeScanningTarget) .WithMany().HasForeignKey(d => d.ScanningTargetId);
            // WithMany() with no argument declares each one-to-many link without an inverse
            // collection on the target or credential side. HasRequired makes both foreign keys
            // non-nullable.
            HasRequired(t => t.IpRangeScanningCredential).WithMany().HasForeignKey(d => d.CredId);

            // Ignored properties
            Ignore(t => t.CloudId);
        }
    }
}
