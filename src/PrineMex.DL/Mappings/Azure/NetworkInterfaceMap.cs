/*
 * Maps the NetworkInterface entity to the NetworkInterfaces table through a fluent Entity
 * Framework configuration built in the constructor. It sets the identity key, column names, column
 * types from GetDbType, required or optional flags and string length limits. It also declares the
 * IP configuration and security group relationships, and keeps Tags out of the mapping.
 */
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
    public class NetworkInterfaceMap : LsEntityTypeConfiguration<NetworkInterface>
    {
        /// <summary>
        /// The parameterless constructor passes the schema "dbo" to the other constructor.
        /// </summary>
        public NetworkInterfaceMap() : this("dbo")
        {
        }

        /// <summary>
        /// Every table and column rule is set here, so each constructor path applies the same
        /// mapping and only the schema differs.
        /// </summary>
        public NetworkInterfaceMap(string schema)
        {
            this.ToTable("NetworkInterfaces", schema);
            this.HasKey(x => x.Id);
            // Identity means the database assigns Id on insert.
            this.Property(x => x.Id).HasColumnName("Id").HasColumnType(GetDbType<int>()).IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(x => x.ResourceGroupId).HasColumnName("ResourceGroupId")
                .HasColumnType(GetDbType<int>()).IsRequired();
            // A nullable column, so a network interface can be stored with no virtual machine set.
            this.Property(x => x.AzureVirtualMachineId).HasColumnName("AzureVirtualMachineId").HasColumnType(GetDbType<int>()).IsOptional();
            this.Property(x => x.NetworkSecurityGroupId).HasColumnName("NetworkSecurityGroupId").HasColumnType(GetDbType<int>()).IsOptional();
            this.Property(x => x.AzureId).HasColumnName("AzureId").HasColumnType(GetDbType<string>()).IsRequired().HasMaxLength(500);
            this.Property(x => x.Name).HasColumnName("Name").HasColumnType(GetDbType<string>()).IsRequired().HasMaxLength(255);
            this.Property(x => x.Region).HasColumnName("Region").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(50);
            // TagsInternal is stored in a column named "Tags", while the Tags property itself is
            // ignored below.
            this.Property(x => x.TagsInternal).HasColumnName("Tags").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(2000);
            this.Property(x => x.ProvisioningState).HasColumnName("ProvisioningState").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(50);
            this.Property(x => x.MacAddress).HasColumnName("MacAddress").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(20);
            this.Property(x => x.IsAcceleratedNetworkingEnabled).HasColumnName("IsAcceleratedNetworkingEnabled").HasColumnType(GetDbType<bool>()).IsRequired();
            this.Property(x => x.IsIpForwardingEnabled).HasColumnName("IsIpForwardingEnabled").HasColumnType(GetDbType<bool>()).IsRequired();
            this.Property(x => x.IsPrimaryNetworkInterface).HasColumnName("IsPrimaryNetworkInterface").HasColumnType(GetDbType<bool>()).IsRequired();
            this.Property(x => x.InternalDnsNameLabel).HasColumnName("InternalDnsNameLabel").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(100);
            this.Property(x => x.InternalDomainNameSuffix).HasColumnName("InternalDomainNameSuffix").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(100);
            this.Property(x => x.InternalFqdn).HasColumnName("InternalFqdn").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(100);
            // Both DNS server columns are optional strings of up to 500 characters.
            this.Property(x => x.DnsServersInternal).HasColumnName("DnsServersInternal").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(500);
            this.Property(x => x.AppliedDnsServersInternal).HasColumnName("AppliedDnsServersInternal").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(500);
            // Only the collection is named here; no foreign key or inverse property is configured.
            this.HasMany(x => x.IpConfigurations);
            // The security group is optional, in line with the nullable NetworkSecurityGroupId
            // column.
            this.HasOptional(x => x.NetworkSecurityGroup);
            this.Ignore(x => x.Tags);
        }
    }
}
