/*
 * Configures how Entity Framework stores AwsScanningRegion entities in the AWSScanningRegions
 * table: column names, SQL types, which values are required, an identity key, and links to a scan
 * schedule and a region. The parameterless constructor passes "dbo" to the schema constructor, so
 * all mapping lives in one place.
 */
namespace PrineMex.DL.Mappings.ScanningTargets
{
    #region Using Directives

    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using PrineMex.Domain.AWS.EC2;
    using PrineMex.Domain.ScanningTargets;

    #endregion

    public class AwsScanningRegionMap : EntityTypeConfiguration<AwsScanningRegion>
    {
        public AwsScanningRegionMap()
            : this("dbo")
        {
        }

        public AwsScanningRegionMap(string schema)
        {
            ToTable("AWSScanningRegions", schema);
            HasKey(x => x.Id);

            // Identity means the database assigns Id on insert.
            Property(x => x.Id)
                .HasColumnName("Id")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(x => x.Enabled)
                .HasColumnName("Enabled")
                .HasColumnType("bit")
                .IsRequired();

            // LastScanned is stored in a column named LastScan and may be null.
            Property(x => x.LastScanned)
                .HasColumnName("LastScan")
                .HasColumnType("datetime")
                .IsOptional();

            Property(x => x.ScanNow)
                .HasColumnName("ScanNow")
                .HasColumnType("bit")
                .IsRequired();

            // The explicit nvarchar(max) sets the column type, while 500 is a model facet that EF
            // validation checks before saving.
            Property(x => x.ErrorText)
                .HasColumnName("ErrorText")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(500)
                .IsOptional();

            Property(x => x.ServerName)
                .HasColumnName("ServerName")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(60)
                .IsRequired();

            Property(x => x.ScheduleId)
                .HasColumnName("ScheduleID")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.Description)
                .HasColumnName("Description")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(1000)
                .IsOptional();

            Property(x => x.CloudId)
                .HasColumnName("CloudId")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(128)
                .IsOptional();

            // WithMany() with no argument gives the schedule no collection of regions back;
            // ScheduleId is the required foreign key.
            HasRequired(x => x.ScanSchedule)
                .WithMany()
                .HasForeignKey(x => x.ScheduleId);

            // Only required-ness is set for Region; its key column and other end come from EF
            // conventions.
            HasRequired(x => x.Region);

            // LastUpdate gets no column and is not read or written by EF.
            Ignore(x => x.LastUpdate);
        }
    }
}
