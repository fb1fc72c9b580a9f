/*
 * Maps AssetExclusionReason to its table with a database-generated int key and a required reason
 * text. The parameterless constructor uses the default Table.Schema, and the other constructor
 * accepts a different schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    public class AssetExclusionReasonMap : LsEntityTypeConfiguration<AssetExclusionReason>
    {
        public AssetExclusionReasonMap()
            : this(Table.Schema)
        {
        }

        public AssetExclusionReasonMap(string schema)
        {
            this.ToTable(Table.AssetExclusionReason, schema);
            this.HasKey(e => e.Id);
            // The key column uses the same Column.AssetExclusionReasonId name that the exclusion
            // maps use for their foreign key column.
            this.Property(e => e.Id).HasColumnName(Column.AssetExclusionReasonId).IsRequired().HasColumnType(this.GetDbType(DataType.Int)).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The reason text cannot be null, and the model allows up to 4000 characters.
            this.Property(e => e.AssetExclusionReasonText).HasColumnName(Column.AssetExclusionReason).IsRequired()
                .HasColumnType(this.GetDbType(DataType.NVarcharMax)).HasMaxLength(4000);
        }


    }
}
