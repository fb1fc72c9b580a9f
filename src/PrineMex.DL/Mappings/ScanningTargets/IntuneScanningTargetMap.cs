/*
 * Entity Framework 6 fluent configuration that maps IntuneScanningTarget onto the
 * IntuneScanningTarget table in a caller-chosen schema, or "dbo" by default. Unlike the event-log
 * target map, the schedule is not stored inline. The required scheduleId column points at a
 * separate ScanSchedule entity. LastUpdate is excluded from the mapping, so it is neither read nor
 * written.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class IntuneScanningTargetMap : EntityTypeConfiguration<IntuneScanningTarget>
    {
        public IntuneScanningTargetMap()
            : this("dbo")
        {
        }

        public IntuneScanningTargetMap(string schema)
        {
            ToTable("IntuneScanningTarget", schema);
            HasKey(c => c.Id);

            // Properties
            Property(c => c.Id).HasColumnName("ID").HasColumnType("int").IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(c => c.Enabled).HasColumnName("Enabled").HasColumnType("bit").IsRequired();
            Property(c => c.LastScanned).HasColumnName("Lastscanned").HasColumnType("datetime").IsOptional();
            Property(c => c.ScanNow).HasColumnName("ScanNow").HasColumnType("bit").IsRequired();
            // Error text here may hold up to 500 characters, twice the 250 allowed on the
            // event-log target.
            Property(c => c.ErrorText).HasColumnName("Errortext").HasColumnType("nvarchar").HasMaxLength(500)
                .IsOptional();
            // ServerName is a plain required column. This map configures no server relationship
            // for it.
            Property(c => c.ServerName).HasColumnName("ServerName").HasColumnType("nvarchar").HasMaxLength(60)
                .IsRequired();
            // scheduleId is the foreign key for the required ScanSchedule relationship below, so
            // every row must reference a schedule.
            Property(c => c.ScheduleId).HasColumnName("scheduleId").HasColumnType("int").IsRequired();
            Property(c => c.Description).HasColumnName("Description").HasColumnType("nvarchar").HasMaxLength(1000)
                .IsOptional();
            Property(c => c.CloudId).HasColumnName("cloudId").HasColumnType("nvarchar").HasMaxLength(128)
                .IsOptional();

            // Relationships
            HasRequired(t => t.ScanSchedule)
                .WithMany()
                .HasForeignKey(d => d.ScheduleId);

            // Ignore properties that Intune scanningtarget not implement initially
            Ignore(c => c.LastUpdate);
        }
    }
}
