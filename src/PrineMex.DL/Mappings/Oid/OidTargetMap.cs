/*
 * Maps the OID target entity to the OidTarget table and owns its relationships. These are optional
 * links to an asset group, an IP range scanning target and an asset, plus one-to-many collections
 * of OID keys and OID data rows. The constructor sets the table and key, then each column, then
 * the associations. Keys and data rows point back to their target through their required TargetId
 * columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
namespace PrineMex.DL.Mappings.Oid
{
    /// <summary>
    /// Implements entity type for Target entity for OID API
    /// </summary>
    public class OidTargetMap : LsEntityTypeConfiguration<PrineMex.Domain.Oid.OidTarget>
    {
        /// <summary>
        /// Passes an empty string to the schema constructor, so both constructors build the same
        /// mapping apart from the schema.
        /// </summary>
        public OidTargetMap()
            : this("")
        {

        }

        public OidTargetMap(string schema)
        {
            ToTable("OidTarget", schema);
            // The key property OidTargetId is stored in a column named TargetId, the same name the
            // key and data tables use for their foreign key.
            HasKey(t => t.OidTargetId);

            #region Property

            //EF Mapping
            Property(t => t.OidTargetId).HasColumnName("TargetId").HasColumnType(this.GetDbType("intdontuse")).IsRequired();


            //EF Mapping
            Property(t => t.TargetType).HasColumnName("TargetType").HasColumnType(this.GetDbType("intdontuse")).IsRequired();


            //EF Mapping
            Property(t => t.Manufacturer).HasColumnName("Manufacturer").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(150);


            //EF Mapping
            Property(t => t.Model).HasColumnName("Model").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(150);


            //EF Mapping
            Property(t => t.Enabled).HasColumnName("Enabled").HasColumnType(this.GetDbType("bit")).IsRequired();


            //EF Mapping
            Property(t => t.Description).HasColumnName("Description").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(250);


            //EF Mapping
            Property(t => t.DeleteOnRescan).HasColumnName("DeleteOnRescan").HasColumnType(this.GetDbType("bit")).IsRequired();


            //EF Mapping
            Property(t => t.AssetId).HasColumnName("AssetId").HasColumnType(this.GetDbType("intdontuse")).IsOptional();


            //EF Mapping
            Property(t => t.AssetType).HasColumnName("AssetType").HasColumnType(this.GetDbType("intdontuse")).IsOptional();


            //EF Mapping
            Property(t => t.AssetGroupId).HasColumnName("AssetGroupId").HasColumnType(this.GetDbType("intdontuse")).IsOptional();


            //EF Mapping
            Property(t => t.IprangeId).HasColumnName("IprangeId").HasColumnType(this.GetDbType("intdontuse")).IsOptional();


            //EF Mapping
            Property(t => t.Reportquery).HasColumnName("Reportquery").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(200);

            #endregion

            #region Association

            // These three links are optional, so a target can be saved without any of them. Their
            // foreign keys are not named here and are left to EF conventions.
            HasOptional(t => t.AssetGroup);
            HasOptional(t => t.IpRangeScanningTarget);
            HasOptional(t => t.Asset);
            // WithRequired with HasForeignKey on TargetId means every key and data row must
            // reference a target. The collections hold the rows whose TargetId equals this
            // target's key.
            HasMany(t => t.OidKeys).WithRequired().HasForeignKey(r => r.TargetId);
            HasMany(t => t.OidDatas).WithRequired().HasForeignKey(r => r.TargetId);

            #endregion

        }
    
    }
}
