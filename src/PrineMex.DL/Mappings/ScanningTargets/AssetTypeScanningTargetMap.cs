/*
 * Entity Framework code-first configuration that maps the AssetTypeScanningTarget entity onto the
 * T_SCANNINGTARGET table in a caller-chosen schema. Each scalar property gets a column name, SQL
 * type and nullability. The nested ScanSchedule members are flattened into columns of the same
 * row, one flag and one time per day plus the recurrence settings. The constructor then ties the
 * target to a required scanning server and to an optional report and asset group through
 * foreign-key properties.
 */
namespace PrineMex.DL.Mappings.ScanningTargets
{
    using PrineMex.Domain.ScanningTargets;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    public class AssetTypeScanningTargetMap : EntityTypeConfiguration<AssetTypeScanningTarget>
    {
        /// <summary>
        /// Chains to the schema constructor so the default mapping targets the "dbo" schema.
        /// </summary>
        public AssetTypeScanningTargetMap()
            : this("dbo")
        {
        }

        public AssetTypeScanningTargetMap(string schema)
        {
            // Only the schema varies between the two constructors; the table name is fixed.
            ToTable("T_SCANNINGTARGET", schema);
            HasKey(t => t.Id);
            // Identity means the database assigns Id on insert, and EF reads the generated value
            // back into the entity after saving.
            Property(t => t.Id).HasColumnName("T_SCANNINGTARGET_ID").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Type).HasColumnName("T_SCANNINGTARGET_TYPE_ID").IsOptional().HasColumnType("int");
            Property(t => t.AssetType).HasColumnName("T_SCANNINGTARGET_TYPEOFASSET").IsOptional().HasColumnType("int");
            Property(t => t.Enabled).HasColumnName("T_SCANNINGTARGET_ISENABLED").IsOptional().HasColumnType("bit");
            // ScanSchedule members are mapped through nested property expressions, so they live as
            // columns of this row rather than in a separate table; DayN pairs with the TIMEN
            // column of the same number.
            Property(t => t.ScanSchedule.Day1).HasColumnName("T_SCANNINGTARGET_ISDAY1").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Day2).HasColumnName("T_SCANNINGTARGET_ISDAY2").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Day3).HasColumnName("T_SCANNINGTARGET_ISDAY3").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Day4).HasColumnName("T_SCANNINGTARGET_ISDAY4").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Day5).HasColumnName("T_SCANNINGTARGET_ISDAY5").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Day6).HasColumnName("T_SCANNINGTARGET_ISDAY6").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Day7).HasColumnName("T_SCANNINGTARGET_ISDAY7").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Day1Time).HasColumnName("T_SCANNINGTARGET_TIME1").IsRequired().HasColumnType("datetime");
            Property(t => t.ScanSchedule.Day2Time).HasColumnName("T_SCANNINGTARGET_TIME2").IsRequired().HasColumnType("datetime");
            Property(t => t.ScanSchedule.Day3Time).HasColumnName("T_SCANNINGTARGET_TIME3").IsRequired().HasColumnType("datetime");
            Property(t => t.ScanSchedule.Day4Time).HasColumnName("T_SCANNINGTARGET_TIME4").IsRequired().HasColumnType("datetime");
            Property(t => t.ScanSchedule.Day5Time).HasColumnName("T_SCANNINGTARGET_TIME5").IsRequired().HasColumnType("datetime");
            Property(t => t.ScanSchedule.Day6Time).HasColumnName("T_SCANNINGTARGET_TIME6").IsRequired().HasColumnType("datetime");
            Property(t => t.ScanSchedule.Day7Time).HasColumnName("T_SCANNINGTARGET_TIME7").IsRequired().HasColumnType("datetime");
            Property(t => t.LastAssetTypescan).HasColumnName("T_SCANNINGTARGET_LASTRAN").IsOptional().HasColumnType("datetime");
            Property(t => t.DNS).HasColumnName("T_SCANNINGTARGET_DNS").IsOptional().HasColumnType("bit");
            Property(t => t.ScanSchedule.Recurring).HasColumnName("T_SCANNINGTARGET_IS_RECURRING").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Minutes).HasColumnName("T_SCANNINGTARGET_RECURRING_MINUTES").IsRequired().HasColumnType("bit");
            Property(t => t.ScanSchedule.Waittime).HasColumnName("T_SCANNINGTARGET_RECURRING_WAITTIME").IsRequired().HasColumnType("int");
            Property(t => t.ScanNow).HasColumnName("T_SCANNINGTARGET_SCANOVERRIDE").IsRequired().HasColumnType("bit");
            // Strings longer than 1000 characters fail EF validation when changes are saved.
            Property(t => t.Description).HasColumnName("T_SCANNINGTARGET_DESCRIPTION").IsOptional().HasColumnType("nvarchar").HasMaxLength(1000);
            Property(t => t.CloudId).HasColumnName("T_SCANNINGTARGET_CLOUDID").IsOptional().HasColumnType("nvarchar").HasMaxLength(128);

            // Relationships

            HasRequired(t => t.ScanningServer).WithMany().HasForeignKey(t => t.ServerName);
            // The optional link leaves Report nullable; WithMany() with no argument means many
            // targets can share one report with no navigation back from it.
            HasOptional(t => t.SystemReport).WithMany().HasForeignKey(t => t.Report);
            // Same optional, one-way pattern as the report, keyed on AssetGroupId.
            HasOptional(x => x.AssetGroup).WithMany().HasForeignKey(x => x.AssetGroupId);
        }
    }
}
