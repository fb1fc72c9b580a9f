using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters
{
    /// <summary>
    /// Maps the asset of a performance counter target onto its tblAssets row (AssetID, Assettype). Read only: the
    /// scans write the row.
    /// </summary>
    public class TargetedAssetMap : LsEntityTypeConfiguration<TargetedAsset>
    {
        public TargetedAssetMap() : this(DbSchemaNames.Master)
        {
        }

        public TargetedAssetMap(string schema)
        {
            ToTable("tblAssets", schema);
            HasKey(t => t.Id);
            Property(t => t.Id).HasColumnName("AssetID").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(t => t.AssetTypeId).HasColumnName("Assettype").HasColumnType(GetDbType("int")).IsOptional();
            HasOptional(t => t.AssetType).WithMany().HasForeignKey(t => t.AssetTypeId);
        }
    }
}
