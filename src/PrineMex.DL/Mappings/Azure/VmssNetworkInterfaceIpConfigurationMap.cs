/*
 * Maps the VmssNetworkInterfaceIpConfiguration entity onto a database table for Entity Framework
 * code-first, fixing the table name, primary key, column names, SQL types, nullability and string
 * lengths. The parameterless constructor passes Constants.SysOwner as the schema to the second
 * constructor, which does all of the configuration. Every column type comes from the inherited
 * GetDbType helper, so the concrete SQL type for each constant is resolved outside this class.
 * Tags, Region and TagsInternal are excluded from the table.
 */
namespace PrineMex.DL.Mappings.Azure
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using PrineMex.Domain.AzureScanning;

    /// <summary>
    /// The vmss network interface IP configuration map.
    /// </summary>
    public class VmssNetworkInterfaceIpConfigurationMap : LsEntityTypeConfiguration<VmssNetworkInterfaceIpConfiguration>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VmssNetworkInterfaceIpConfigurationMap"/> class. 
        /// Initializes a new instance of the <see cref="VmssNetworkInterfaceIpConfigurationMap"/> class.
        /// </summary>
        public VmssNetworkInterfaceIpConfigurationMap()
            : this(Constants.SysOwner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VmssNetworkInterfaceIpConfigurationMap"/> class. 
        /// Initializes a new instance of the <see cref="VmssNetworkInterfaceIpConfigurationMap"/> class.
        /// </summary>
        /// <param name="schema">
        /// The schema.
        /// </param>
        public VmssNetworkInterfaceIpConfigurationMap(string schema)
        {
            // The schema argument picks the owner of the table, so one entity can be mapped to the
            // same table name under different schemas.
            this.ToTable(Constants.NetworkInterfaceIpConfigurationTableV3, schema);
            // Id is the only key column, so identity of a row depends on it alone.
            this.HasKey(_ => _.Id);

            // With the Identity option, the database assigns Id on insert and EF reads the value
            // back, so an Id set on a new entity is not written.
            this.Property(_ => _.Id)
                .HasColumnName(Constants.IdColumn)
                .HasColumnType(GetDbType(Constants.IntData))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AzureId is stored in the ResourceId column; with HasMaxLength, EF validation rejects
            // values longer than 500 characters before any SQL is sent.
            this.Property(_ => _.AzureId)
                .HasColumnName(Constants.ResourceId)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsRequired()
                .HasMaxLength(500);
            // Only the scalar foreign-key column is mapped here; no navigation or relationship is
            // configured in this map.
            this.Property(_ => _.VmssNetworkInterfaceId)
                .HasColumnName(Constants.VmssNetworkInterfaceIdColumn)
                .HasColumnType(GetDbType(Constants.IntData))
                .IsRequired();
            // This column name comes from ApiConstants, unlike the others, which use Constants.
            this.Property(_ => _.Name)
                .HasColumnName(ApiConstants.NameColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsRequired()
                .HasMaxLength(255);
            this.Property(_ => _.ProvisioningState)
                .HasColumnName(Constants.ProvisioningStateColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(50);
            this.Property(_ => _.PrivateIpAddress)
                .HasColumnName(Constants.PrivateIPAddressColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(20);
            // The version, allocation-method and address columns are optional, so null values are
            // stored as NULL rather than rejected.
            this.Property(_ => _.PrivateIpAddressVersion)
                .HasColumnName(Constants.PrivateIPAddressVersionColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(5);
            this.Property(_ => _.PrivateIpAllocationMethod)
                .HasColumnName(Constants.PrivateIPAllocationMethodColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(10);
            // IsPrimary uses the bit type and is required, so every row must carry a true or false
            // value.
            this.Property(_ => _.IsPrimary)
                .HasColumnName(Constants.PrimaryColumn)
                .HasColumnType(GetDbType(Constants.BitData))
                .IsRequired();
            this.Property(_ => _.PublicIpAddress)
                .HasColumnName(Constants.PublicIPAddressColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(20);
            this.Property(_ => _.PublicIpAddressVersion)
                .HasColumnName(Constants.PublicIPAddressVersionColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(5);
            this.Property(_ => _.PublicIpAllocationMethod)
                .HasColumnName(Constants.PublicIPAllocationMethodColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(10);
            this.Property(_ => _.Fqdn)
                .HasColumnName(Constants.FqdnColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(100);
            this.Property(_ => _.ReverseFqdn)
                .HasColumnName(Constants.ReverseFqdnColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(100);
            this.Property(_ => _.LeafDomainLabel)
                .HasColumnName(Constants.LeafDomainLabelColumn)
                .HasColumnType(GetDbType(Constants.VarcharData))
                .IsOptional()
                .HasMaxLength(100);
            // IdleTimeoutInMinutes is required, so a missing timeout is stored as the property's
            // value rather than as NULL.
            this.Property(_ => _.IdleTimeoutInMinutes)
                .HasColumnName(Constants.IdleTimeoutInMinutesColumn)
                .HasColumnType(GetDbType(Constants.IntData))
                .IsRequired();
            this.Property(_ => _.HasAssignedLoadBalancer)
                .HasColumnName(Constants.HasAssignedLoadBalancerColumn)
                .HasColumnType(GetDbType(Constants.BitData))
                .IsRequired();

            // Ignore keeps these properties out of the model, so EF neither creates columns for
            // them nor reads or writes them.
            this.Ignore(_ => _.Tags);
            this.Ignore(_ => _.Region);
            this.Ignore(_ => _.TagsInternal);
        }
    }
}
