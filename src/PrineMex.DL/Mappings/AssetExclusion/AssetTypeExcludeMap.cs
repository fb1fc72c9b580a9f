/*
 * Maps AssetTypeExclude rows. Each row ties a server name to an asset type and can also hold a
 * comment, an exclusion reason and a cloud id. The schema constructor first configures the scalar
 * columns, then sets up two relationships built on those foreign key columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    public class AssetTypeExcludeMap : LsEntityTypeConfiguration<AssetTypeExclude>
    {
        public AssetTypeExcludeMap()
            : this(Table.Schema)
        {
        }

        public AssetTypeExcludeMap(string schema)
        {
            this.ToTable(Table.AssetTypeExclude, schema);
            this.HasKey(e => e.Id);
            this.Property(e => e.Id).HasColumnName(Column.Id).IsRequired()
                 .HasColumnType(this.GetDbType(DataType.Int)).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // This column is non-nullable, which matches the required AssetType relationship
            // configured below.
            this.Property(e => e.AssetTypeId).HasColumnName(Column.AssetTypeId).IsRequired().HasColumnType(this.GetDbType(DataType.Int));
            this.Property(e => e.ServerName).HasColumnName(Column.ServerName).IsRequired()
                .HasColumnType(this.GetDbType(DataType.NVarcharMax)).HasMaxLength(60);
            this.Property(e => e.Comment).HasColumnName(Column.Comment).IsOptional().HasColumnType(this.GetDbType(DataType.NVarcharMax))
                .HasMaxLength(150);
            // The column is nullable, so an exclusion can exist without a reason. This matches the
            // optional relationship below.
            this.Property(e => e.AssetExclusionReasonId)
                .HasColumnName(Column.AssetExclusionReasonId)
                .IsOptional()
                .HasColumnType(this.GetDbType(DataType.Int));
            // The cloud id is optional text of at most 128 characters.
            this.Property(e => e.CloudId).HasColumnName(Column.CloudId)
                .IsOptional()
                .HasColumnType(this.GetDbType(DataType.NVarcharMax)).HasMaxLength(128);

            // WithMany() is called without a collection, so AssetType has no navigation back to
            // its exclusions. AssetTypeId must refer to an existing asset type.
            this.HasRequired(e => e.AssetType).WithMany().HasForeignKey(e => e.AssetTypeId);
            // When AssetExclusionReasonId is null, no reason is linked and the
            // AssetExclusionReason navigation is empty.
            this.HasOptional(e => e.AssetExclusionReason).WithMany().HasForeignKey(e => e.AssetExclusionReasonId);

        }
    }
}
