/*
 * Configures the Entity Framework 6 code-first mapping of AdUserPathScanningTarget entities to the
 * AdUserPathScanningTarget table, in the "Scanning" schema unless another is given. Each property,
 * including the seven day flags and times of ScanSchedule, is bound to a lowercase column with an
 * explicit SQL type, required-ness and length. Each target is linked to its scanning server
 * through ServerName.
 */
namespace PrineMex.DL.Mappings.ScanningTargets
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    using PrineMex.Domain.ScanningTargets;

    public class AdUserPathScanningTargetMap : EntityTypeConfiguration<AdUserPathScanningTarget>
    {
        /// <summary>
        /// Chains to the schema constructor with "Scanning", so a caller that passes no schema gets
        /// that default.
        /// </summary>
        public AdUserPathScanningTargetMap() : this("Scanning")
        {
        }

        public AdUserPathScanningTargetMap(string schema)
        {
            this.ToTable("AdUserPathScanningTarget", schema);

            this.HasKey(e => e.Id);

            // Identity means the database assigns Id on insert, and EF reads it back during
            // SaveChanges.
            this.Property(e => e.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // This column is also the foreign key for ScanningServer mapped at the end, so its
            // nvarchar(60) type must be compatible with the server table's key column.
            this.Property(e => e.ServerName).HasColumnName("servername").IsRequired().HasColumnType("nvarchar").HasMaxLength(60);
            this.Property(e => e.Scantarget).HasColumnName("scantarget").IsRequired().HasColumnType("nvarchar").HasMaxLength(1024);
            this.Property(e => e.Netbiosdomain).HasColumnName("netbiosdomain").IsRequired().HasColumnType("nvarchar").HasMaxLength(150);
            this.Property(e => e.Enabled).HasColumnName("enabled").IsRequired().HasColumnType("bit");
            // ScanNow is stored in a column named "run", which raw SQL against this table must
            // use.
            this.Property(e => e.ScanNow).HasColumnName("run").IsRequired().HasColumnType("bit");
            // ScanSchedule's members map to columns of this same table, so the schedule has no
            // table of its own.
            this.Property(e => e.ScanSchedule.Day1).HasColumnName("day1").IsRequired().HasColumnType("bit");
            this.Property(e => e.ScanSchedule.Day2).HasColumnName("day2").IsRequired().HasColumnType("bit");
            this.Property(e => e.ScanSchedule.Day3).HasColumnName("day3").IsRequired().HasColumnType("bit");
            this.Property(e => e.ScanSchedule.Day4).HasColumnName("day4").IsRequired().HasColumnType("bit");
            this.Property(e => e.ScanSchedule.Day5).HasColumnName("day5").IsRequired().HasColumnType("bit");
            this.Property(e => e.ScanSchedule.Day6).HasColumnName("day6").IsRequired().HasColumnType("bit");
            this.Property(e => e.ScanSchedule.Day7).HasColumnName("day7").IsRequired().HasColumnType("bit");
            // Each day's time is a required datetime, so a row needs a time for all seven days
            // even when that day's flag is off.
            this.Property(e => e.ScanSchedule.Day1Time).HasColumnName("time1").IsRequired().HasColumnType("datetime");
            this.Property(e => e.ScanSchedule.Day2Time).HasColumnName("time2").IsRequired().HasColumnType("datetime");
            this.Property(e => e.ScanSchedule.Day3Time).HasColumnName("time3").IsRequired().HasColumnType("datetime");
            this.Property(e => e.ScanSchedule.Day4Time).HasColumnName("time4").IsRequired().HasColumnType("datetime");
            this.Property(e => e.ScanSchedule.Day5Time).HasColumnName("time5").IsRequired().HasColumnType("datetime");
            this.Property(e => e.ScanSchedule.Day6Time).HasColumnName("time6").IsRequired().HasColumnType("datetime");
            this.Property(e => e.ScanSchedule.Day7Time).HasColumnName("time7").IsRequired().HasColumnType("datetime");
            // Uses datetime2 while the day times use datetime, giving a wider date range and finer
            // precision.
            this.Property(e => e.LastScanned).HasColumnName("lastscanned").IsOptional().HasColumnType("datetime2");
            // 1_000 uses a C# digit separator and equals 1000.
            this.Property(e => e.Description).HasColumnName("description").IsOptional().HasColumnType("nvarchar").HasMaxLength(1_000);
            this.Property(e => e.ErrorText).HasColumnName("errortext").IsOptional().HasColumnType("nvarchar").HasMaxLength(250);
            this.Property(e => e.CloudId).HasColumnName("cloudid").IsOptional().HasColumnType("nvarchar").HasMaxLength(128);
            // WithMany() with no argument means every target needs an existing ScanningServer
            // whose key equals ServerName, while the server has no navigation back to its targets.
            this.HasRequired(t => t.ScanningServer).WithMany().HasForeignKey(t => t.ServerName);
        }
    }
}
