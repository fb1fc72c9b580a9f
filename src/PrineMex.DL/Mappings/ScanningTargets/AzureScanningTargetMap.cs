/*
 * Maps AzureScanningTarget entities to the AzureScanningTargets table for Entity Framework. The
 * column layout matches the AWS region mapping, with a required Name column and a one-to-many set
 * of filters added. The parameterless constructor passes "dbo" to the schema constructor, so all
 * configuration sits in the second constructor.
 */
namespace PrineMex.DL.Mappings.ScanningTargets
{
    #region Using Directives

    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using PrineMex.Domain.AWS.EC2;
    using PrineMex.Domain.AzureScanning;
    using PrineMex.Domain.ScanningTargets;

    #endregion

    public class AzureScanningTargetMap : EntityTypeConfiguration<AzureScanningTarget>
    {
        public AzureScanningTargetMap()
            : this("dbo")
        {
        }

        public AzureScanningTargetMap(string schema)
        {
            ToTable("AzureScanningTargets", schema);
            HasKey(x => x.Id);

            // The database generates Id on insert as an identity column.
            Property(x => x.Id)
                .HasColumnName("Id")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(x => x.Enabled)
                .HasColumnName("Enabled")
                .HasColumnType("bit")
                .IsRequired();

            // The property LastScanned maps to a column named LastScan and may hold null.
            Property(x => x.LastScanned)
                .HasColumnName("LastScan")
                .HasColumnType("datetime")
                .IsOptional();

            Property(x => x.ScanNow)
                .HasColumnName("ScanNow")
                .HasColumnType("bit")
                .IsRequired();

            // The column stays nvarchar(max); the 500 limit is only the length EF validation
            // checks.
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

            // Name is required, so a null Name fails EF validation, and 100 is the length checked.
            Property(x => x.Name)
                .HasColumnName("Name")
                .HasColumnType("nvarchar(max)")
                .HasMaxLength(100)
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

            // The schedule side has no collection of targets, and ScheduleId must reference an
            // existing schedule.
            HasRequired(x => x.ScanSchedule)
                .WithMany()
                .HasForeignKey(x => x.ScheduleId);
            
            // Each filter must belong to one target and carries the foreign key ScanningTargetId.
            // Because WithRequired() has no argument, the filter has no navigation back to its
            // target.
            HasMany(x => x.FiltersAsObject)
                .WithRequired()
                .HasForeignKey(x => x.ScanningTargetId);

            // LastUpdate is left out of the table entirely.
            Ignore(x => x.LastUpdate);
        }
    }
}
