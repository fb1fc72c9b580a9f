using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Maps the fields of each asset type (AssetTypeId in tsysAssetTypes, FieldId in Field).
    /// </summary>
    public class AssetTypesFieldsConnectionMap : LsEntityTypeConfiguration<AssetTypesFieldsConnection>
    {
        public AssetTypesFieldsConnectionMap() : this(DbSchemaNames.Master)
        {
        }

        public AssetTypesFieldsConnectionMap(string schema)
        {
            ToTable("AssetTypesFieldsConnection", schema);
            HasKey(t => t.Id);
            Property(t => t.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(t => t.AssetTypeId).HasColumnName("AssetTypeId").HasColumnType(GetDbType("int")).IsRequired();
            Property(t => t.FieldId).HasColumnName("FieldId").HasColumnType(GetDbType("int")).IsRequired();
            HasRequired(t => t.Field).WithMany().HasForeignKey(t => t.FieldId);
        }
    }
}
