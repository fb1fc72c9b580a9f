/*
 * Configures how Entity Framework 6 stores the domain ChromeOs entity: the table and schema, the
 * key, each column's name, SQL type, length and required flag, and the links to its child
 * collections and its asset. All the work happens in the schema constructor, and the parameterless
 * constructor only passes it "dbo". Column types come from the base class's GetDbType rather than
 * being written directly.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain;
 

namespace PrineMex.DL.Mappings.ChromeOs
{
    /// <summary>
    /// The entity type is qualified so the name is not read as the enclosing namespace, which is
    /// also called ChromeOs.
    /// </summary>
    public class ChromeOsMap : LsEntityTypeConfiguration<Domain.ChromeOs.ChromeOs>
    {
        /// <summary>
        /// Delegates to the schema constructor, so by default the table is dbo.ChromeOs.
        /// </summary>
        public ChromeOsMap()
            : this("dbo")
        {
            
        }

        /// <summary>
        /// Taking the schema as a parameter lets the same column layout be mapped under a schema
        /// other than dbo.
        /// </summary>
        public ChromeOsMap(string schema)
        {
            // Primary Key
            this.ToTable("ChromeOs", schema);

            this.HasKey(t => t.Id);
            
            // With the Identity option the database creates the key on insert, so Entity Framework
            // leaves ChO_ID out of the INSERT and reads the new value back afterwards.
            this.Property(t => t.Id).HasColumnName("ChO_ID").HasColumnType(GetDbType("Int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // This column keeps its own ast_ prefix rather than ChO_, unlike the other ChromeOs
            // columns.
            this.Property(t => t.AssetId).HasColumnName("ast_AssetRID").HasColumnType(GetDbType("Int")).IsRequired();
            this.Property(t => t.AnnotatedAssetId).HasColumnName("ChO_AnnotatedAssetID").HasColumnType(GetDbType("nvarchar")).HasMaxLength(200);
            this.Property(t => t.AnnotatedLocation).HasColumnName("ChO_AnnotatedLocation").HasColumnType(GetDbType("nvarchar")).HasMaxLength(200);
            this.Property(t => t.AnnotatedUser).HasColumnName("ChO_AnnotatedUser").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            this.Property(t => t.BootMode).HasColumnName("ChO_BootMode").HasColumnType(GetDbType("nvarchar")).HasMaxLength(50);
            // DeviceId is one of the few text columns marked required.
            this.Property(t => t.DeviceId).HasColumnName("ChO_DeviceID").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100).IsRequired();
            this.Property(t => t.EthernetMacAddress).HasColumnName("ChO_EthernetMacAddress").HasColumnType(GetDbType("nvarchar")).HasMaxLength(20);
            this.Property(t => t.FirmwareVersion).HasColumnName("ChO_FirmwareVersion").HasColumnType(GetDbType("nvarchar")).HasMaxLength(50);
            // No IsRequired here, so whether the column allows nulls follows the property's own
            // type.
            this.Property(t => t.LastEnrollmentTime).HasColumnName("ChO_LastEnrollmentTime").HasColumnType(GetDbType("datetime"));
            this.Property(t => t.LastSync).HasColumnName("ChO_LastSync").HasColumnType(GetDbType("datetime"));
            this.Property(t => t.MacAddress).HasColumnName("ChO_MacAddress").HasColumnType(GetDbType("nvarchar")).HasMaxLength(20);
            this.Property(t => t.Meid).HasColumnName("ChO_Meid").HasColumnType(GetDbType("nvarchar")).HasMaxLength(15);
            this.Property(t => t.Model).HasColumnName("ChO_Model").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            this.Property(t => t.Notes).HasColumnName("ChO_Notes").HasColumnType(GetDbType("nvarchar")).HasMaxLength(500);
            this.Property(t => t.OrderNumber).HasColumnName("ChO_OrderNumber").HasColumnType(GetDbType("nvarchar")).HasMaxLength(200);
            this.Property(t => t.OrgUnitPath).HasColumnName("ChO_OrgUnitPath").HasColumnType(GetDbType("nvarchar")).HasMaxLength(500);
            this.Property(t => t.OsVersion).HasColumnName("ChO_OsVersion").HasColumnType(GetDbType("nvarchar")).HasMaxLength(50);
            this.Property(t => t.PlatformVersion).HasColumnName("ChO_PlatformVersion").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            this.Property(t => t.SerialNumber).HasColumnName("ChO_SerialNumber").HasColumnType(GetDbType("nvarchar")).HasMaxLength(50);
            this.Property(t => t.Status).HasColumnName("ChO_Status").HasColumnType(GetDbType("nvarchar")).HasMaxLength(50);
            this.Property(t => t.SupportEndDate).HasColumnName("ChO_SupportEndDate").HasColumnType(GetDbType("datetime"));
            this.Property(t => t.SystemRamTotal).HasColumnName("ChO_SystemRamTotal").HasColumnType(GetDbType("bigint"));
            this.Property(t => t.WillAutoRenew).HasColumnName("ChO_WillAutoRenew").HasColumnType(GetDbType("bit")).IsRequired();
            // LastChanged uses the uid_ prefix and is required, so every row must carry a change
            // date.
            this.Property(t => t.LastChanged).HasColumnName("uid_DateChange").HasColumnType(GetDbType("datetime")).IsRequired();
                        
            // Relationships
            this.HasMany(t => t.Volumes).WithRequired().HasForeignKey(c => c.ChromeOsId);
            // Like Volumes, each child collection gets a required link back through its ChromeOsId
            // column, and WithRequired() with no argument means the child has no navigation
            // property back to ChromeOs.
            this.HasMany(t => t.ActiveTimeRanges).WithRequired().HasForeignKey(c => c.ChromeOsId);
            this.HasMany(t => t.RecentUsers).WithRequired().HasForeignKey(c => c.ChromeOsId);
            this.HasMany(t => t.ChromeOsTpms).WithRequired().HasForeignKey(c => c.ChromeOsId);
            // Asset is declared required with no foreign key named here, so the key column comes
            // from convention.
            this.HasRequired(t => t.Asset);
        }
    }
}
