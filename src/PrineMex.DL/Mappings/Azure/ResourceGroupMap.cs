/*
 * Maps the ResourceGroup entity onto the tblAzureResourceGroup table with fluent configuration.
 * Each property gets its column name, a column type from GetDbType, whether it is required and,
 * for strings, a maximum length. Its relationships to the related collections and to Asset are
 * declared, and the Tags property is left out of the mapping.
 */
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure
{
    public class ResourceGroupMap : LsEntityTypeConfiguration<ResourceGroup>
    {
        /// <summary>
        /// Hands "dbo" to the schema overload, so all mapping lives in that one constructor.
        /// </summary>
        public ResourceGroupMap()
            : this("dbo")
        {
        }

        public ResourceGroupMap(string schema)
        {
            this.ToTable("tblAzureResourceGroup", schema);

            // Primary Key
            this.HasKey(t => t.Id);

            // Properties
            this.Property(t => t.Id)
                .HasColumnName("AzureObjectID")
                .HasColumnType(this.GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            this.Property(t => t.AssetId)
                .HasColumnName("AssetId")
                .HasColumnType(this.GetDbType("int"))
                .IsRequired();

            this.Property(t => t.AzureId)
                .HasColumnName("AzureResourceGroupId")
                .HasColumnType(this.GetDbType("string"))
                .IsRequired()
                .HasMaxLength(500);

            this.Property(t => t.Name)
                .HasColumnName("AzureResourceGroupName")
                .HasColumnType(this.GetDbType("string"))
                .IsRequired()
                .HasMaxLength(255);

            this.Property(t => t.Region)
                .HasColumnName("Region")
                .HasColumnType(this.GetDbType("string"))
                .IsOptional()
                .HasMaxLength(50);

            // The column named Tags holds TagsInternal, while the Tags property itself is ignored
            // below, so only TagsInternal is read and written.
            this.Property(t => t.TagsInternal)
                .HasColumnName("Tags")
                .HasColumnType(this.GetDbType("string"))
                .IsOptional()
                .HasMaxLength(2000);

            this.Property(t => t.ProvisioningState)
                .HasColumnName("ProvisioningState")
                .HasColumnType(this.GetDbType("string"))
                .IsOptional()
                .HasMaxLength(50);

            this.Property(t => t.SubscriptionId)
                .HasColumnName("AzureSubscriptionId")
                .HasColumnType(this.GetDbType("string"))
                .IsRequired()
                .HasMaxLength(36);

            // Relationships
            this.HasMany(t => t.NetworkInterfaces);
            this.HasMany(t => t.Disks);
            this.HasMany(t => t.Networks);
            this.HasMany(t => t.NetworkSecurityGroups);
            this.HasMany(t => t.VirtualMachines);
            // Asset is a required navigation, so a resource group cannot be saved without one.
            this.HasRequired(t => t.Asset);

            // Ignored properties
            this.Ignore(t => t.Tags);
        }
    }
}
