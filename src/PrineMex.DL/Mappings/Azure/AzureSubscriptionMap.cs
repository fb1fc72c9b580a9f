/*
 * Maps the subscription entity onto the AzureSubscriptions table in the same way as the resource
 * group map: an identity Id, a required AzureId and Name, and an optional region, tags text, state
 * and deleted flag.
 */
namespace PrineMex.DL.Mappings.Azure
{
    #region Directives

    using PrineMex.Domain.AzureScanning;
    using System.Data.Entity.ModelConfiguration;

    #endregion Directives

    public class AzureSubscriptionMap : LsEntityTypeConfiguration<AzureSubscription>
    {
        #region Methods

        public AzureSubscriptionMap()
            : this("dbo")
        {
        }

        public AzureSubscriptionMap(string schema)
        {
            ToTable("AzureSubscriptions", schema);
            HasKey(i => i.Id);

            Property(i => i.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(i => i.AzureId).HasColumnName("AzureId").HasColumnType(GetDbType("varchar")).IsRequired().HasMaxLength(500);
            // Name allows 100 characters here, against 255 in the resource group map, so a longer
            // subscription name fails length validation on save.
            Property(i => i.Name).HasColumnName("Name").HasColumnType(GetDbType("nvarchar")).IsRequired().HasMaxLength(100);
            Property(i => i.Region).HasColumnName("Region").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.TagsInternal).HasColumnName("TagsInternal").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(2000);
            Property(i => i.State).HasColumnName("State").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(i => i.Deleted).HasColumnName("Deleted").HasColumnType(GetDbType("bit")).IsOptional();

            // Zones and Tags get no columns, so values set on them are not saved and are not
            // filled when rows load; only TagsInternal is stored.
            Ignore(i => i.Zones);
            Ignore(i => i.Tags);
        }

        #endregion // Methods
    }
}
