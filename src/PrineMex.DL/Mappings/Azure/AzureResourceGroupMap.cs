/*
 * Maps the resource group entity onto the AzureResourceGroups table, setting column names, type
 * names, null rules and length limits. It leaves Zones and Tags out of the model, so neither is
 * read or written.
 */
namespace PrineMex.DL.Mappings.Azure
{
    #region Directives

    using PrineMex.Domain.AzureScanning;
    using System.Data.Entity.ModelConfiguration;

    #endregion Directives

    public class AzureResourceGroupMap : LsEntityTypeConfiguration<AzureResourceGroup>
    {
        #region Methods

        public AzureResourceGroupMap()
            : this("dbo")
        {
        }

        public AzureResourceGroupMap(string schema)
        {
            ToTable("AzureResourceGroups", schema);
            HasKey(i => i.Id);

            // The database fills Id on insert, and Entity Framework reads it back after saving.
            Property(i => i.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(i => i.AzureId).HasColumnName("AzureId").HasColumnType(GetDbType("varchar")).IsRequired().HasMaxLength(500);
            Property(i => i.Name).HasColumnName("Name").HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(255);
            // SubscriptionId is only a required int column; this map configures no relationship to
            // the subscription table.
            Property(i => i.SubscriptionId).HasColumnName("SubscriptionId").HasColumnType(GetDbType("int")).IsRequired();
            Property(i => i.Region).HasColumnName("Region").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.TagsInternal).HasColumnName("TagsInternal").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(2000);
            Property(i => i.ProvisioningState).HasColumnName("ProvisioningState").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            // Deleted is a nullable bit, so a row can hold true, false or null.
            Property(i => i.Deleted).HasColumnName("Deleted").HasColumnType(GetDbType("bit")).IsOptional();

            Ignore(i => i.Zones);
            Ignore(i => i.Tags);
        }

        #endregion // Methods
    }
}
