/*
 * Maps the SoftwareUni entity onto a database table for Entity Framework 6 Code First, with all
 * configuration done in the constructor. The key is generated by the database, and each scalar
 * property gets its column name, type, nullability and length. The Softwares collection links it
 * to related entities.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings
{
    public class SoftwareUniMap : LsEntityTypeConfiguration<SoftwareUni>
    {
        /// <summary>
        /// Defaults to the "Asset" schema, so the table becomes Asset.SoftwareUni unless a caller
        /// passes another schema.
        /// </summary>
        public SoftwareUniMap()
            : this("Asset")
        {
        }

        public SoftwareUniMap(string schema)
        {
            ToTable("SoftwareUni", schema);
            HasKey(m => m.SoftID);

            // SoftID is an identity column, so the database assigns it on insert and EF reads it
            // back after SaveChanges.
            Property(m => m.SoftID)
                .HasColumnName("SoftID")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // SoftwareName allows up to 300 characters and SoftwarePublisher up to 100. Longer
            // strings fail EF validation on SaveChanges.
            Property(m => m.SoftwareName)
                .HasColumnName("SoftwareName")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(300);

            Property(m => m.SoftwarePublisher)
                .HasColumnName("SoftwarePublisher")
                .HasColumnType(GetDbType("nvarchar"))
                .IsOptional()
                .HasMaxLength(100);

            Property(m => m.Approved)
                .HasColumnName("Approved")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            Property(m => m.OSType)
                .HasColumnName("OSType")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            // datetime2 covers the full .NET DateTime range, whereas datetime starts at 1753.
            Property(m => m.Added)
                .HasColumnName("Added")
                .HasColumnType(GetDbType("datetime2"))
                .IsRequired();


            // Makes SoftwareUni the one side of a one-to-many relationship through the Softwares
            // collection.
            HasMany(m => m.Softwares);
        }
    }
}
