/*
 * Maps the virtual machine entity onto the AzureVirtualMachines table, giving each scalar property
 * its column name, type name, null rule and length limit. The parameterless constructor passes
 * "dbo", and the schema overload places the table elsewhere. Every type name goes through the
 * static GetDbType of the base configuration class. Here it is called through its type name rather
 * than unqualified as in the other maps, which reaches the same member. Zones and Tags are left
 * out of the model, and no navigation relationships are configured, so the int id columns are
 * plain values in this map.
 */
namespace PrineMex.DL.Mappings.Azure
{
    #region Directives

    using PrineMex.Domain.AzureScanning;
    using System.Data.Entity.ModelConfiguration;

    #endregion Directives

    public class AzureVirtualMachineMap : LsEntityTypeConfiguration<AzureVirtualMachine>
    {
        #region // Methods

        public AzureVirtualMachineMap()
            : this("dbo")
        {
        }

        public AzureVirtualMachineMap(string schema)
        {
            // Through the default constructor this resolves to dbo.AzureVirtualMachines; the table
            // and schema must match the database, or queries fail at run time.
            ToTable("AzureVirtualMachines", schema);
            HasKey(i => i.Id);            
            // Identity generation keeps Id out of the INSERT statement, and the value the database
            // assigns is written back to the entity after SaveChanges.
            Property(i => i.Id).HasColumnName("Id").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Apart from Id, the required columns are AzureId, ResourceGroupId, Name and the
            // operating system and cloud connector ids further down. A null AzureId or Name fails
            // validation before anything is sent.
            Property(i => i.AzureId).HasColumnName("AzureId").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("varchar")).IsRequired().HasMaxLength(500);
            // ResourceGroupId is only a required int column; this map declares no relationship for
            // it.
            Property(i => i.ResourceGroupId).HasColumnName("ResourceGroupId").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("int")).IsRequired();
            Property(i => i.Name).HasColumnName("Name").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsRequired().HasMaxLength(255);
            Property(i => i.Region).HasColumnName("Region").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.TagsInternal).HasColumnName("TagsInternal").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(2000);
            Property(i => i.ProvisioningState).HasColumnName("ProvisioningState").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.Plan).HasColumnName("Plan").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(250);
            // Several optional columns have tight limits: VmId 40, VmSize 25, LicenseType 20 and
            // DiskControllerType 10 characters. A longer value fails Entity Framework length
            // validation on save.
            Property(i => i.VmId).HasColumnName("VmId").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("varchar")).IsOptional().HasMaxLength(40);
            Property(i => i.VmSize).HasColumnName("VmSize").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(25);
            Property(i => i.LicenseType).HasColumnName("LicenseType").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(20);
            Property(i => i.AvailabilityZone).HasColumnName("AvailabilityZone").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(20);
            Property(i => i.VirtualMachineAgentVersion).HasColumnName("VirtualMachineAgentVersion").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.OsType).HasColumnName("OsType").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(25);
            Property(i => i.StorageAccountType).HasColumnName("StorageAccountType").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(25);
            Property(i => i.CreationSourceType).HasColumnName("CreationSourceType").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(25);
            Property(i => i.Made).HasColumnName("Made").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(100);
            Property(i => i.Model).HasColumnName("Model").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(100);
            Property(i => i.Version).HasColumnName("Version").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(100);
            Property(i => i.Sku).HasColumnName("Sku").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(100);
            Property(i => i.TimeCreated).HasColumnName("TimeCreated").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("datetime2")).IsOptional();
            Property(i => i.ComputerName).HasColumnName("ComputerName").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            // OsSerialNumber uses the bigint type name, the only 64-bit integer column in this
            // table.
            Property(i => i.OsSerialNumber).HasColumnName("OsSerialNumber").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("bigint")).IsOptional();
            Property(i => i.PowerState).HasColumnName("PowerState").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(15);
            Property(i => i.DiskControllerType).HasColumnName("DiskControllerType").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(10);
            // EncryptionAtHost, Deleted and Used are optional bits, so each can be true, false or
            // null.
            Property(i => i.EncryptionAtHost).HasColumnName("EncryptionAtHost").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("bit")).IsOptional();
            Property(i => i.OsBoxState).HasColumnName("OsBoxState").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.DisplayName).HasColumnName("DisplayName").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
            Property(i => i.VmPrivateIpAddress).HasColumnName("VmPrivateIpAddress").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(20);
            Property(i => i.VmPublicIpAddress).HasColumnName("VmPublicIpAddress").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("nvarchar")).IsOptional().HasMaxLength(20);

            // AzureVirtualMachineTypeId may be null, while AzureOperatingSystemId and
            // AzureCloudConnectorId are required, so every row must carry both of those ids.
            Property(i => i.AzureVirtualMachineTypeId).HasColumnName("AzureVirtualMachineTypeId").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("int")).IsOptional();
            Property(i => i.AzureOperatingSystemId).HasColumnName("AzureOperatingSystemId").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("int")).IsRequired();
            Property(i => i.AzureCloudConnectorId).HasColumnName("AzureCloudConnectorId").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("int")).IsRequired();
            // LastDiscoveryDateTime and TimeCreated use datetime2 and are optional, so a machine
            // without these values stores null.
            Property(i => i.LastDiscoveryDateTime).HasColumnName("LastDiscoveryDateTime").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("datetime2")).IsOptional();
            Property(i => i.Deleted).HasColumnName("Deleted").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("bit")).IsOptional();
            Property(i => i.Used).HasColumnName("Used").HasColumnType(LsEntityTypeConfiguration<AzureVirtualMachine>.GetDbType("bit")).IsOptional();
            
            // Zones and Tags have no columns, so values set on them are not saved and come back
            // unset when rows load; TagsInternal is the stored column.
            Ignore(i => i.Zones);
            Ignore(i => i.Tags);
        }

        #endregion // Methods
    }
}
