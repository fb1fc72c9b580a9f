/*
 * Maps IntuneContainer onto the IntuneContainers table, by default in the SchemaNames.Ralvorix
 * schema, with a database-generated Id and two required varchar columns. It also declares the
 * container's collections of applications and devices.
 */
using PrineMex.Utilities;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Intune;

namespace PrineMex.DL.Mappings.Intune
{
    public class IntuneContainerMap : LsEntityTypeConfiguration<IntuneContainer>
    {
        public IntuneContainerMap() : this(SchemaNames.Ralvorix)
        {
        }

        public IntuneContainerMap(string schema)
        {
            ToTable("IntuneContainers", schema);

            HasKey(e => e.Id);

            Property(e => e.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(e => e.IntuneAccount)
                .HasColumnName("IntuneAccount")
                .HasColumnType(GetDbType("varchar"))
                .IsRequired()
                .HasMaxLength(255);

            Property(e => e.AppId)
                .HasColumnName("AppId")
                .HasColumnType(GetDbType("varchar"))
                .IsRequired()
                .HasMaxLength(50);

            // No inverse navigation or foreign key is named here, so both links are left to Entity
            // Framework conventions; the application's required IntuneContainerId column fits them
            // as the key back to this container.
            HasMany(e => e.IntuneApplications);
            HasMany(e => e.IntuneDevices);
        }
    }
}
