/*
 * Entity Framework 6 fluent configuration that maps BaseEventLogScanningTarget onto the
 * BaseEventLogScanningTarget table in a caller-chosen schema, or "dbo" by default. All mapping
 * happens in the schema constructor: it sets the table and identity key, then column names, SQL
 * types, lengths and nullability. The nested ScanSchedule values are stored as two columns of the
 * same row. A required relationship to ScanningServer uses ServerName as its foreign key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class BaseEventLogScanningTargetMap : EntityTypeConfiguration<BaseEventLogScanningTarget>
    {
        /// <summary>
        /// Chains to the schema constructor, so a map built without arguments uses the "dbo"
        /// schema.
        /// </summary>
        public BaseEventLogScanningTargetMap()
            : this("dbo")
        {
        }

        public BaseEventLogScanningTargetMap(string schema)
        {
            // The table name stays fixed and only the schema varies.
            ToTable("BaseEventLogScanningTarget", schema);
            HasKey(c => c.Id);

            // Properties
            Property(c => c.Id).HasColumnName("ID").HasColumnType("int").IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // ServerName is also the foreign key to ScanningServer configured at the end of this
            // constructor.
            Property(c => c.ServerName).HasColumnName("ServerName").HasColumnType("nvarchar").HasMaxLength(60)
                .IsRequired();
            Property(c => c.Scantype).HasColumnName("Scantype").HasColumnType("decimal").IsRequired();
            Property(c => c.Scantarget).HasColumnName("Scantarget").HasColumnType("nvarchar").HasMaxLength(1024)
                .IsRequired();
            Property(c => c.Netbiosdomain).HasColumnName("Netbiosdomain").HasColumnType("nvarchar").HasMaxLength(150)
                .IsRequired();
            // The schedule is stored inline in two columns: the numeric amount in Schedule, and a
            // one-character non-Unicode unit code in Every.
            Property(c => c.ScanSchedule.EveryXvalue).HasColumnName("Schedule").HasColumnType("decimal").IsRequired();
            Property(c => c.ScanSchedule.EveryX).HasColumnName("Every").HasColumnType("char").IsRequired().IsUnicode(false)
                .HasMaxLength(1);
            Property(c => c.Enabled).HasColumnName("Enabled").HasColumnType("bit").IsRequired();
            // LastScanned and the text columns that follow are nullable. Enabled and ScanNow must
            // always hold a value.
            Property(c => c.LastScanned).HasColumnName("Lastscanned").HasColumnType("datetime").IsOptional();
            Property(c => c.Description).HasColumnName("Description").HasColumnType("nvarchar").HasMaxLength(1000)
                .IsOptional();
            Property(c => c.ScanNow).HasColumnName("ScanNow").HasColumnType("bit").IsRequired();
            Property(c => c.CloudId).HasColumnName("cloudId").HasColumnType("nvarchar").HasMaxLength(128)
                .IsOptional();
            Property(c => c.ErrorText).HasColumnName("Errortext").HasColumnType("nvarchar").HasMaxLength(250)
                .IsOptional();

            // Relationships
            HasRequired(t => t.ScanningServer)
                .WithMany()
                .HasForeignKey(d => d.ServerName);
        }
    }
}
