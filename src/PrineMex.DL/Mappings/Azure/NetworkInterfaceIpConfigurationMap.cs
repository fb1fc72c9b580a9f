/*
 * Maps the network interface IP configuration entity onto a database table using the Entity
 * Framework fluent configuration calls inherited through LsEntityTypeConfiguration. Construction
 * sets the table and schema, declares the key, then gives each persisted property a column name, a
 * type resolved through GetDbType, required or optional status and, for text, a length cap. Three
 * members are excluded so they never reach the table.
 */
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
    public class NetworkInterfaceIpConfigurationMap : LsEntityTypeConfiguration<NetworkInterfaceIpConfiguration>
    {
        /// <summary>
        /// Delegates to the schema constructor with ApiConstants.AzureSchema, so both constructors
        /// produce the same mapping apart from the schema.
        /// </summary>
        public NetworkInterfaceIpConfigurationMap()
          : this(ApiConstants.AzureSchema)
        {
        }

        public NetworkInterfaceIpConfigurationMap(string schema)
        {
            // The schema argument lets the same column layout be placed in a schema other than the
            // default.
            ToTable(ApiConstants.NetworkInterfaceIpConfigurationsTable, schema);
            HasKey(x => x.Id);
            // Identity means the database assigns Id on insert, so new entities need no key value
            // set beforehand.
            Property(x => x.Id).HasColumnName(ApiConstants.NetworkInterfaceIpConfigurationIdColumn).HasColumnType(GetDbType(ApiConstants.IntType)).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(x => x.AzureId).HasColumnName(ApiConstants.AzureIdColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsRequired().HasMaxLength(new int?(500));
            // Only a required integer column is declared here; this map configures no relationship
            // to a network interface.
            Property(x => x.NetworkInterfaceId).HasColumnName(ApiConstants.NetworkInterfaceIdColumn).HasColumnType(GetDbType(ApiConstants.IntType)).IsRequired();
            Property(x => x.Name).HasColumnName(ApiConstants.NameColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsRequired().HasMaxLength(new int?(255));
            Property(x => x.ProvisioningState).HasColumnName(ApiConstants.ProvisioningStateColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(new int?(50));
            Property(x => x.PrivateIpAddress).HasColumnName(ApiConstants.PrivateIpAddressColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(20);
            Property(x => x.PrivateIpAddressVersion).HasColumnName(ApiConstants.PrivateIpAddressVersionColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(5);
            Property(x => x.PrivateIpAllocationMethod).HasColumnName(ApiConstants.PrivateIpAllocationMethodColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(10);
            // Required bit column, so the flag is always stored as true or false, never null.
            Property(x => x.IsPrimary).HasColumnName(ApiConstants.IsPrimaryColumn).HasColumnType(GetDbType(ApiConstants.BitType)).IsRequired();
            Property(x => x.PublicIpAddress).HasColumnName(ApiConstants.PublicIpAddressColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(20);
            Property(x => x.PublicIpAddressVersion).HasColumnName(ApiConstants.PublicIpAddressVersionColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(5);
            Property(x => x.PublicIpAllocationMethod).HasColumnName(ApiConstants.PublicIpAllocationMethodColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(10);
            Property(x => x.Fqdn).HasColumnName(ApiConstants.FqdnColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(100);
            Property(x => x.ReverseFqdn).HasColumnName(ApiConstants.ReverseFqdnColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(100);
            Property(x => x.LeafDomainLabel).HasColumnName(ApiConstants.LeafDomainLabelColumn).HasColumnType(GetDbType(ApiConstants.NVarCharType)).IsOptional().HasMaxLength(100);
            Property(x => x.IdleTimeoutInMinutes).HasColumnName(ApiConstants.IdleTimeoutInMinutesColumn).HasColumnType(GetDbType(ApiConstants.IntType)).IsRequired();
            Property(x => x.HasAssignedLoadBalancer).HasColumnName(ApiConstants.HasAssignedLoadBalancerColumn).HasColumnType(GetDbType(ApiConstants.BitType)).IsRequired();

            // Ignored members get no column, so values set on Tags, Region or TagsInternal are not
            // saved and are not filled when rows are loaded.
            Ignore(x => x.Tags);
            Ignore(x => x.Region);
            Ignore(x => x.TagsInternal);
        }
    }
}
