/*
 * Maps the OID data entity to the OidData table with Entity Framework fluent configuration. The
 * constructor names the table and key, sets each column's name, type, nullability and length, and
 * then marks the asset link as required. The TargetId column ties each row to a target, and that
 * relationship is configured from the target side in OidTargetMap.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
namespace PrineMex.DL.Mappings.Oid
{
    /// <summary>
    /// Implements entity type for Data entity for OID API
    /// </summary>
    public class OidDataMap : LsEntityTypeConfiguration<PrineMex.Domain.Oid.OidData>
    {
        /// <summary>
        /// Passes an empty string to the schema constructor, so both constructors build the same
        /// mapping except for the schema handed to ToTable.
        /// </summary>
        public OidDataMap()
            : this("")
        {

        }

        /// <summary>
        /// Column type names go through GetDbType rather than being written directly into
        /// HasColumnType.
        /// </summary>
        public OidDataMap(string schema)
        {
            ToTable("OidData", schema);
            HasKey(t => t.OidDataId);

            #region Property

            //EF Mapping
            Property(t => t.OidDataId).HasColumnName("OidDataId").HasColumnType(this.GetDbType("intdontuse")).IsRequired();


            //EF Mapping
            Property(t => t.AssetId).HasColumnName("AssetId").HasColumnType(this.GetDbType("intdontuse")).IsRequired();


            //EF Mapping
            Property(t => t.TargetId).HasColumnName("TargetId").HasColumnType(this.GetDbType("intdontuse")).IsRequired();


            //EF Mapping
            Property(t => t.Label).HasColumnName("Label").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(150);


            //EF Mapping
            Property(t => t.Key).HasColumnName("Key").HasColumnType(this.GetDbType("nvarchar")).IsRequired().HasMaxLength(300);


            //EF Mapping
            Property(t => t.Data).HasColumnName("Data").HasColumnType(this.GetDbType("ntext")).IsOptional();


            //EF Mapping
            Property(t => t.LastChanged).HasColumnName("LastChanged").HasColumnType(this.GetDbType("datetime")).IsRequired();

            #endregion

            #region Association

            // Asset is marked required, so a data row cannot be saved without an asset. No foreign
            // key is named here, so EF conventions choose it.
            HasRequired(t => t.Asset);

            #endregion
        }
    
    }
}
