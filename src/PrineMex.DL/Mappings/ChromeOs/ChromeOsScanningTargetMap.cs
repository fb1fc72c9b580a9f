/*
 * Maps the scanning-target entity to a table in a chosen schema, with its columns, length limits
 * and nullability. It ties each target to one required scan schedule through ScheduleId and keeps
 * LastUpdate out of the table. The parameterless constructor forwards a fixed default schema to
 * the schema-taking one.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.ChromeOs
{
    public class ChromeOsScanningTargetMap : LsEntityTypeConfiguration<ChromeOsScanningTarget>
    {
        public ChromeOsScanningTargetMap() : this("qtpluginLc_d")
        {
        }

        public ChromeOsScanningTargetMap(string schema)
        {
            ToTable("Yk", schema);
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Enabled).HasColumnName("Enabled").HasColumnType(GetDbType("bit")).IsRequired();
            Property(x => x.LastScanned).HasColumnName("LastScanned").HasColumnType(GetDbType("datetime")).IsOptional();
            Property(x => x.ScanNow).HasColumnName("ScanNow").HasColumnType(GetDbType("bit")).IsOptional();
            Property(x => x.ErrorText).HasColumnName("ErrorText").HasColumnType(GetDbType("nvarchar")).HasMaxLength(500).IsOptional();
            Property(x => x.ServerName).HasColumnName("ServerName").HasColumnType(GetDbType("nvarchar")).HasMaxLength(60).IsRequired();
            Property(x => x.ScheduleId).HasColumnName("ScheduleId").HasColumnType("int").IsRequired();
            Property(x => x.Description).HasColumnName("Description").HasColumnType("nvarchar").HasMaxLength(1000).IsOptional();
            Property(x => x.CloudId).HasColumnName("CloudId").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();

            // Each target must point to exactly one schedule, and many targets may share that
            // schedule; ScheduleId holds the schedule's key, and the schedule has no navigation
            // back to its targets.
            HasRequired(x => x.ScanSchedule).WithMany().HasForeignKey(x => x.ScheduleId);

            // LastUpdate gets no column, so its value is neither saved nor loaded.
            Ignore(x => x.LastUpdate);
        }
    }
}
