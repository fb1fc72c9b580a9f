/*
 * Maps the data disk entity onto the DataDisks table and makes its Disk navigation optional. Each
 * row must carry an AzureVirtualMachineId, a disk type, the two flag bits and a caching type,
 * while DiskId, Lun and both URIs may be null.
 */
namespace PrineMex.DL.Mappings.Azure
{
    #region Directives

    using PrineMex.Domain.AzureScanning;
    using System.Data.Entity.ModelConfiguration;

    #endregion Directives

    public class DataDiskMap : LsEntityTypeConfiguration<DataDisk>
    {
        #region // Methods

        public DataDiskMap()
            : this("dbo")
        {
        }

        public DataDiskMap(string schema)
        {
            ToTable("DataDisks", schema);
            HasKey(i => i.Id);

            Property(i => i.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // AzureVirtualMachineId is required, but this map configures no relationship to the
            // virtual machine table.
            Property(i => i.AzureVirtualMachineId).HasColumnName("AzureVirtualMachineId").HasColumnType(GetDbType("int")).IsRequired();
            Property(i => i.DiskId).HasColumnName("DiskId").HasColumnType(GetDbType("int")).IsOptional();
            Property(i => i.DiskType).HasColumnName("DiskType").HasColumnType(GetDbType("varchar")).IsRequired().HasMaxLength(50);
            Property(i => i.Lun).HasColumnName("Lun").HasColumnType(GetDbType("int")).IsOptional();
            // VhdUri and ImageUri allow only 100 characters, so a longer URI fails length
            // validation on save.
            Property(i => i.VhdUri).HasColumnName("VhdUri").HasColumnType(GetDbType("varchar")).IsOptional().HasMaxLength(100);
            Property(i => i.ImageUri).HasColumnName("ImageUri").HasColumnType(GetDbType("varchar")).IsOptional().HasMaxLength(100);
            Property(i => i.IsWriteAcceleratorEnabled).HasColumnName("IsWriteAcceleratorEnabled").HasColumnType(GetDbType("bit")).IsRequired();
            Property(i => i.IsDiskEncryptionEnabled).HasColumnName("IsDiskEncryptionEnabled").HasColumnType(GetDbType("bit")).IsRequired();
            Property(i => i.CachingType).HasColumnName("CachingType").HasColumnType(GetDbType("varchar")).IsRequired().HasMaxLength(20);

            // Neither a foreign key property nor an inverse navigation is named, so Entity
            // Framework conventions decide how DataDisks links to Disks.
            HasOptional(i => i.Disk);
        }

        #endregion // Methods
    }
}
