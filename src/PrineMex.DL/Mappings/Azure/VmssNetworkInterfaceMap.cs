/*
 * Maps the VmssNetworkInterface entity onto the VmssNetworkInterface table for Entity Framework,
 * using the Azure schema unless another is passed in. The constructor sets the key, column names,
 * database types, nullability and string length limits. It then links the IP configuration
 * collection and the optional network security group. Each column type comes from the inherited
 * GetDbType helper, chosen by the property's CLR type.
 */
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
    public class VmssNetworkInterfaceMap : LsEntityTypeConfiguration<VmssNetworkInterface>
    {
        /// <summary>
        /// The parameterless form chains to the schema overload, so all configuration lives in one
        /// constructor.
        /// </summary>
        public VmssNetworkInterfaceMap()
            : this("Azure")
        {
        }

        public VmssNetworkInterfaceMap(string schema)
        {
            this.ToTable("VmssNetworkInterface", schema);
            this.HasKey(v => v.Id);

            // Identity means the database assigns the key on insert, so new instances can leave Id
            // at its default and EF reads the generated value back after saving.
            this.Property(v => v.Id)
                .HasColumnName("VmssNetworkInterfaceId")
                .HasColumnType(GetDbType<int>())
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // The property VirtualMachineScaleSetId is stored under the shorter column name
            // VmssId, so raw SQL must use VmssId.
            this.Property(v => v.VirtualMachineScaleSetId)
                .HasColumnName("VmssId")
                .HasColumnType(GetDbType<int>())
                .IsRequired();

            // This column is nullable to match the optional NetworkSecurityGroup reference
            // configured at the end; null means no group is linked.
            this.Property(v => v.NetworkSecurityGroupId)
                .HasColumnName("NetworkSecurityGroupId")
                .HasColumnType(GetDbType<int?>())
                .IsOptional();

            this.Property(v => v.AzureId)
                .HasColumnName("AzureId")
                .HasColumnType(GetDbType<string>())
                .IsRequired()
                .HasMaxLength(500);

            this.Property(v => v.Name)
                .HasColumnName("Name")
                .HasColumnType(GetDbType<string>())
                .IsRequired()
                .HasMaxLength(255);

            this.Property(v => v.Region)
                .HasColumnName("Region")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(50);

            // TagsInternal is the persisted string behind Tags and takes the Tags column name;
            // Tags itself is ignored further down so the two are not both mapped.
            this.Property(v => v.TagsInternal)
                .HasColumnName("Tags")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(2000);

            this.Property(v => v.ProvisioningState)
                .HasColumnName("ProvisioningState")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(50);

            this.Property(v => v.MacAddress)
                .HasColumnName("MacAddress")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(20);

            // The three flags are non-nullable bool columns, so every row stores an explicit true
            // or false.
            this.Property(v => v.IsAcceleratedNetworkingEnabled)
                .HasColumnName("IsAcceleratedNetworkingEnabled")
                .HasColumnType(GetDbType<bool>())
                .IsRequired();

            this.Property(v => v.IsIpForwardingEnabled)
                .HasColumnName("IsIpForwardingEnabled")
                .HasColumnType(GetDbType<bool>())
                .IsRequired();

            this.Property(v => v.IsPrimaryNetworkInterface)
                .HasColumnName("IsPrimaryNetworkInterface")
                .HasColumnType(GetDbType<bool>())
                .IsRequired();

            this.Property(v => v.InternalDnsNameLabel)
                .HasColumnName("InternalDnsNameLabel")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(100);

            this.Property(v => v.InternalDomainNameSuffix)
                .HasColumnName("InternalDomainNameSuffix")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(100);

            this.Property(v => v.InternalFqdn)
                .HasColumnName("InternalFqdn")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(100);

            // Both DNS server lists are persisted through string-valued Internal properties, each
            // limited to 500 characters.
            this.Property(v => v.DnsServersInternal)
                .HasColumnName("DnsServers")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(500);

            this.Property(v => v.AppliedDnsServersInternal)
                .HasColumnName("AppliedDnsServers")
                .HasColumnType(GetDbType<string>())
                .IsOptional()
                .HasMaxLength(500);

            // This declares a one-to-many collection; no inverse or foreign key is given here, so
            // those come from conventions or the IP configuration's own mapping.
            this.HasMany(v => v.IpConfigurations);

            // Tags is excluded from the model, so its data reaches the database only through
            // TagsInternal.
            this.Ignore(v => v.Tags);

            // The reference is optional, so an interface can be saved with no security group.
            this.HasOptional(v => v.NetworkSecurityGroup);
        }
    }
}
