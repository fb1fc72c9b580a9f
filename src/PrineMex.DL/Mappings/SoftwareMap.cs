/*
 * Maps the Software entity onto a "Software" table in a configurable schema and ties each row to a
 * SoftwareUni record. Column types come from the inherited GetDbType by logical name, and the
 * default constructor forwards "jlo" as the schema. The closing relationship reuses SoftID,
 * configured above as a required column, as its foreign key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SoftwareMap : LsEntityTypeConfiguration<Software>
    {
        public SoftwareMap()
            : this("jlo") 
        {
        }

        public SoftwareMap(string schema)
        {
            // Primary Key
            this.ToTable("Software", schema);
            // SoftwareID is the key. Unlike the int key in SnmpInfoMap, it uses the "header" type,
            // while still being an identity value the database generates.
            this.HasKey(t => t.SoftwareID);

            // Properties
            this.Property(t => t.SoftwareID)
                .HasColumnName("SoftwareID")
                .HasColumnType(GetDbType("header"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.AssetID)
                .HasColumnName("AssetID")
                .HasColumnType(GetDbType("header"))
                .IsRequired();

            // SoftID is the foreign key for the required SoftwareUni relationship at the end of
            // the constructor. Each row must point at a SoftwareUni, which lists this row in its
            // Softwares collection.
            this.Property(t => t.SoftID)
                .HasColumnName("SoftID")
                .HasColumnType(GetDbType("header"))
                .IsRequired();

            this.Property(t => t.SoftwareVersion)
                .HasColumnName("SoftwareVersion")
                .HasColumnType(GetDbType("headerShort"))
                .IsOptional()
                .HasMaxLength(100);

            this.Property(t => t.Installdate)
                .HasColumnName("Installdate")
                .HasColumnType(GetDbType("date"))
                .IsOptional();

            // Unlike in SnmpInfoMap, Lastchanged here is not database-computed, so the value saved
            // is whatever the entity holds.
            this.Property(t => t.Lastchanged)
                .HasColumnName("Lastchanged")
                .HasColumnType(GetDbType("date"))
                .IsRequired();

            // CurrentUser and MSI are optional, so their columns accept nulls.
            this.Property(t => t.CurrentUser)
                .HasColumnName("CurrentUser")
                .HasColumnType(GetDbType("boolean"))
                .IsOptional();

            this.Property(t => t.MSI)
                .HasColumnName("MSI")
                .HasColumnType(GetDbType("boolean"))
                .IsOptional();

            // Relationships
            this.HasRequired(t => t.SoftwareUni)
                .WithMany(t => t.Softwares)
                .HasForeignKey(t => t.SoftID);

        }
    }
}
