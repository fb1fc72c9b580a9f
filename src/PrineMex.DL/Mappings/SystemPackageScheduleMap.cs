/*
 * Maps the SystemPackageSchedule entity onto the SystemPackageSchedule table for Entity Framework
 * 6, in the schema passed to the constructor, or dbo through the parameterless constructor. All
 * configuration runs in the schema constructor, so a map built with either constructor is
 * complete. For each entity property it sets the key, the column name, whether the column is
 * nullable and its SQL type.
 */
namespace PrineMex.DL.Mappings
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration;
    using PrineMex.Domain;
    
    /// <summary>
    /// Provides mapping between <see cref="PrineMex.Domain.SystemPackageSchedule"/> entity and the 
    /// '[dbo].[SystemPackageSchedule]' table.<br />
    /// Models the '[SystemPackageSchedule]' table using <see cref="System.Data.Entity.EntityTypeConfiguration{PrineMex.Domain.SystemPackageSchedule}">EntityTypeConfiguration&lt;SystemPackageSchedule&gt;</see>.
    /// </summary>
    public class SystemPackageScheduleMap : LsEntityTypeConfiguration<PrineMex.Domain.SystemPackageSchedule>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemPackageScheduleMap" /> class.
        /// </summary>
        public SystemPackageScheduleMap() : this("dbo")
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemPackageScheduleMap" /> class using the specified schema.
        /// </summary>
        /// <param name="schema">The schema the table belongs to in the database. For example: 'dbo'</param>
        public SystemPackageScheduleMap(string schema)
        {
            // The schema argument decides which database schema the table is looked up in.
            this.ToTable("SystemPackageSchedule", schema);
            this.HasKey(t => t.Id);
            // The key property is named Id but the column is PackageScheduleId. Identity means the
            // database assigns the value on insert and Entity Framework reads it back, so any Id
            // set before saving is not written.
            this.Property(t => t.Id).HasColumnName("PackageScheduleId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.LinkType).HasColumnName("LinkType").IsOptional().HasColumnType("int");
            this.Property(t => t.ScheduleId).HasColumnName("ScheduleId").IsOptional().HasColumnType("int");
            this.Property(t => t.CreationDate).HasColumnName("CreationDate").IsOptional().HasColumnType("datetime");
            this.Property(t => t.ModificationDate).HasColumnName("ModificationDate").IsOptional().HasColumnType("datetime");
            // The column type stays nvarchar(max), so the 100-character limit exists only as a
            // model facet and not as the width of the database column; the same pattern repeats
            // for the other string columns with limits of 200 and 2000.
            this.Property(t => t.Executor).HasColumnName("Executor").IsOptional().HasColumnType("nvarchar(max)").HasMaxLength(100);
            this.Property(t => t.Creator).HasColumnName("Creator").IsOptional().HasColumnType("nvarchar(max)").HasMaxLength(100);
            this.Property(t => t.Modifier).HasColumnName("Modifier").IsOptional().HasColumnType("nvarchar(max)").HasMaxLength(100);
            this.Property(t => t.RunNow).HasColumnName("RunNow").IsOptional().HasColumnType("bit");
            // The PackageId property maps to the FK_PackageID column as a plain nullable int; no
            // navigation or relationship is configured in this map.
            this.Property(t => t.PackageId).HasColumnName("FK_PackageID").IsOptional().HasColumnType("int");
            this.Property(t => t.Reportquery).HasColumnName("Reportquery").IsOptional().HasColumnType("nvarchar(max)").HasMaxLength(200);
            this.Property(t => t.AssetGroupId).HasColumnName("FK_AssetGroupID").IsOptional().HasColumnType("int");
            // Enabled and Visible are required, so they map to non-nullable bit columns, unlike
            // the other bit columns here, which are optional.
            this.Property(t => t.Enabled).HasColumnName("Enabled").IsRequired().HasColumnType("bit");
            this.Property(t => t.Visible).HasColumnName("Visible").IsRequired().HasColumnType("bit");
            this.Property(t => t.Wol).HasColumnName("Wol").IsOptional().HasColumnType("bit");
            this.Property(t => t.WolTime).HasColumnName("WolTime").IsOptional().HasColumnType("int");
            this.Property(t => t.ReportParams).HasColumnName("ReportParams").IsOptional().HasColumnType("nvarchar(max)").HasMaxLength(200);
            this.Property(t => t.RetryDate).HasColumnName("RetryDate").IsOptional().HasColumnType("datetime");
            this.Property(t => t.RetryTime).HasColumnName("RetryTime").IsOptional().HasColumnType("int");
            this.Property(t => t.DeployAfterScan).HasColumnName("DeployAfterScan").IsOptional().HasColumnType("bit");
            this.Property(t => t.RunMode).HasColumnName("RunMode").IsOptional().HasColumnType("int");
            this.Property(t => t.PackageScheduleReference).HasColumnName("PackageScheduleReference").IsOptional().HasColumnType("int");
            this.Property(t => t.Filters).HasColumnName("Filters").IsOptional().HasColumnType("nvarchar(max)").HasMaxLength(2000);
            // HasChanged is the only other required flag; like Enabled and Visible it must always
            // have a value.
            this.Property(t => t.HasChanged).HasColumnName("HasChanged").IsRequired().HasColumnType("bit");
        }
    }
}
