/*
 * Maps the AirWatchScanningTarget entity to the lscs_ScanningTargetAirWatch table with an Entity
 * Framework fluent configuration, giving each property its column name, a database type from
 * GetDbType, a length limit and whether it is required. The parameterless constructor passes a
 * fixed schema to the schema constructor, so all table setup lives in one place. The schedule is a
 * required relationship keyed by ScheduleId, and LastUpdate is left out of the mapping.
 */
using PrineMex.DL;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.ScanningTargets;
using System.ComponentModel.DataAnnotations.Schema;
namespace PrineMex.DL.Mappings.AirWatch;

public class AirWatchScanningTargetMap : LsEntityTypeConfiguration<AirWatchScanningTarget>
{
    public AirWatchScanningTargetMap()
        : this("EZC3")
    {
    }

    public AirWatchScanningTargetMap(string schema)
    {
        base.ToTable("lscs_ScanningTargetAirWatch", schema);
        base.HasKey((AirWatchScanningTarget x) => x.Id);
        // The database fills Id in as an identity value, so code does not need to set it before
        // inserting a new row.
        base.Property((AirWatchScanningTarget x) => x.Id).HasColumnName("ID_32164e6d")
            .HasColumnType(GetDbType("86028157"))
            .IsRequired()
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        base.Property((AirWatchScanningTarget x) => x.Enabled).HasColumnName("OPT_5a80d6e8").HasColumnType(GetDbType("-2147483643"))
            .IsRequired();
        base.Property((AirWatchScanningTarget x) => x.LastScanned).HasColumnName("DTE_3a44a0aa")
            .HasColumnType(GetDbType("-2147483640"))
            .IsOptional();
        base.Property((AirWatchScanningTarget x) => x.ScanNow).HasColumnName("FLA_2e57e595").HasColumnType(GetDbType("-2147483643"))
            .IsOptional();
        base.Property((AirWatchScanningTarget x) => x.ErrorText).HasColumnName("DES_29af021d")
            .HasColumnType(GetDbType("-2147483646"))
            .HasMaxLength(500)
            .IsOptional();
        base.Property((AirWatchScanningTarget x) => x.ServerName).HasColumnName("PTR_342afb8c")
            .HasColumnType(GetDbType("-2147483646"))
            .HasMaxLength(60)
            .IsRequired();
        // ScheduleId is a required column and is also the foreign key for the ScanSchedule
        // relationship set up below.
        base.Property((AirWatchScanningTarget x) => x.ScheduleId).HasColumnName("PTR_4340a317").HasColumnType(GetDbType("86028157"))
            .IsRequired();
        base.Property((AirWatchScanningTarget x) => x.Description).HasColumnName("CDT_240fa8ba").HasColumnType(GetDbType("-2147483646"))
            .HasMaxLength(1000)
            .IsOptional();
        base.Property((AirWatchScanningTarget x) => x.CloudId).HasColumnName("CDT_380819a6").HasColumnType(GetDbType("-2147483646"))
            .HasMaxLength(128)
            .IsOptional();
        // Calling WithMany with no argument gives the schedule no navigation back to its targets.
        // Because the relationship is required, each row must point to an existing schedule.
        base.HasRequired((AirWatchScanningTarget x) => x.ScanSchedule).WithMany().HasForeignKey((AirWatchScanningTarget x) => x.ScheduleId);
        // LastUpdate has no column, so its value is not saved to or loaded from this table.
        base.Ignore((AirWatchScanningTarget x) => x.LastUpdate);
    }
}
