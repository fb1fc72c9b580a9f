/*
 * Maps the disk entity onto the Disks table, giving each column its type name, null rule and
 * length limit. Besides Id, only AzureId, ResourceGroupId and Name are required. Zones and Tags
 * stay out of the model, while TagsInternal and ZonesInternal are stored as columns.
 */
namespace PrineMex.DL.Mappings.Azure
{
    #region Directives

    using PrineMex.Domain.AzureScanning;
    using System.Data.Entity.ModelConfiguration;

    #endregion Directives

    public class DiskMap : LsEntityTypeConfiguration<Disk>
    {
        #region // Methods

        public DiskMap()
            : this("dbo")
        {
        }

        public DiskMap(string schema)
        {
            ToTable("Disks", schema);
            HasKey(i => i.Id);

            // The database assigns Id on insert, and Entity Framework copies it back into the
            // entity after SaveChanges.
            Property(i => i.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(i => i.AzureId).HasColumnName("AzureId").HasColumnType(GetDbType("varchar")).IsRequired().HasMaxLength(500);
            Property(i => i.ResourceGroupId).HasColumnName("ResourceGroupId").HasColumnType(GetDbType("int")).IsRequired();
            Property(i => i.Name).HasColumnName("Name").HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(255);
            Property(i => i.Region).HasColumnName("Region").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.TagsInternal).HasColumnName("TagsInternal").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(2000);
            Property(i => i.ProvisioningState).HasColumnName("ProvisioningState").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.CreationMethod).HasColumnName("CreationMethod").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(25);
            Property(i => i.OsType).HasColumnName("OsType").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(25);
            // The calls come in a different order than on the other lines, but fluent settings on
            // one property combine the same way, so DiskSizeGb is still an optional int column.
            Property(i => i.DiskSizeGb).HasColumnName("DiskSizeGb").IsOptional().HasColumnType(GetDbType("int"));
            Property(i => i.StorageAccountType).HasColumnName("StorageAccountType").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(25);
            Property(i => i.CreationSourceType).HasColumnName("CreationSourceType").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(25);
            Property(i => i.TimeCreated).HasColumnName("TimeCreated").HasColumnType(GetDbType("datetime2")).IsOptional();
            // ZonesInternal holds up to 100 characters and is the only zones column, because Zones
            // itself is ignored below.
            Property(i => i.ZonesInternal).HasColumnName("ZonesInternal").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(100);

            // Values set on Zones or Tags are not saved and are not filled when rows load.
            Ignore(i => i.Zones);
            Ignore(i => i.Tags);
        }

        #endregion // Methods
    }
}
