/*
 * Maps the IntuneApplication entity onto the IntuneApplications table with Entity Framework fluent
 * configuration, setting each column's name, database type, nullability and length. The
 * parameterless constructor chains into the schema constructor, so all mapping steps run in one
 * place whichever schema is chosen. Applications are also linked many-to-many with managed
 * devices.
 */
using PrineMex.Utilities;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Intune;

namespace PrineMex.DL.Mappings.Intune
{
    public class IntuneApplicationMap : LsEntityTypeConfiguration<IntuneApplication>
    {
        /// <summary>
        /// Defaults the schema to SchemaNames.Ralvorix; the other constructor lets a caller place
        /// the table in a different schema.
        /// </summary>
        public IntuneApplicationMap() : this(SchemaNames.Ralvorix)
        {
        }

        public IntuneApplicationMap(string schema)
        {
            ToTable("IntuneApplications", schema);

            HasKey(e => e.Id);

            // Identity means the database assigns Id on insert, so a new entity needs no key set
            // before saving.
            Property(e => e.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(e => e.IntuneId)
                .HasColumnName("IntuneId")
                .HasColumnType(GetDbType("varchar"))
                .IsRequired()
                .HasMaxLength(100);

            Property(e => e.IntuneContainerId)
                .HasColumnName("IntuneContainerId")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            Property(e => e.DisplayName)
                .HasColumnName("DisplayName")
                .HasColumnType(GetDbType("varchar"))
                .IsRequired()
                .HasMaxLength(255);

            Property(e => e.Version)
                .HasColumnName("Version")
                .HasColumnType(GetDbType("varchar"))
                .IsOptional()
                .HasMaxLength(50);

            // SizeInByte uses bigint rather than int, so sizes above about 2 GB still fit; it is
            // nullable like DeviceCount.
            Property(e => e.SizeInByte)
                .HasColumnName("SizeInByte")
                .HasColumnType(GetDbType("bigint"))
                .IsOptional();

            Property(e => e.DeviceCount)
                .HasColumnName("DeviceCount")
                .HasColumnType(GetDbType("int"))
                .IsOptional();

            // The empty Map call leaves the join table's name and key columns to Entity Framework
            // naming conventions.
            HasMany(e => e.ManagedDevices)
                .WithMany(e => e.IntuneApplications)
                .Map(x => {});
        }
    }
}
