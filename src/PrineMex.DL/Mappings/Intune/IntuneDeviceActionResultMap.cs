/*
 * Maps DeviceActionResult onto the IntuneDeviceActionResults table, by default in the
 * SchemaNames.Ralvorix schema, storing an action name, an optional state and optional timing for
 * each device. Id is generated by the database on insert. IntuneDeviceId is a plain required int
 * with no navigation configured in this map.
 */
using PrineMex.Utilities;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Intune;

namespace PrineMex.DL.Mappings.Intune
{
    public class IntuneDeviceActionResultMap : LsEntityTypeConfiguration<DeviceActionResult>
    {
        public IntuneDeviceActionResultMap() : this(SchemaNames.Ralvorix)
        {
        }

        public IntuneDeviceActionResultMap(string schema)
        {
            ToTable("IntuneDeviceActionResults", schema);

            HasKey(e => e.Id);

            Property(e => e.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(e => e.IntuneDeviceId)
                .HasColumnName("IntuneDeviceId")
                .HasColumnType(GetDbType("int"))
                .IsRequired();

            Property(e => e.ActionName)
                .HasColumnName("ActionName")
                .HasColumnType(GetDbType("varchar"))
                .IsRequired()
                .HasMaxLength(50);

            Property(e => e.ActionState)
                .HasColumnName("ActionState")
                .HasColumnType(GetDbType("varchar"))
                .IsOptional()
                .HasMaxLength(20);

            // Both timestamps are nullable datetime2 columns, so a result row can be saved before
            // any start or update time is known.
            Property(e => e.StartDateTime)
                .HasColumnName("StartDateTime")
                .HasColumnType(GetDbType("datetime2"))
                .IsOptional();

            Property(e => e.LastUpdatedDateTime)
                .HasColumnName("LastUpdatedDateTime")
                .HasColumnType(GetDbType("datetime2"))
                .IsOptional();
        }
    }
}
