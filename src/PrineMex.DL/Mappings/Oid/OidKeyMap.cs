/*
 * Maps the OID key entity to the OidKey table: a required key string of up to 300 characters, an
 * optional label of up to 150, and a required TargetId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
namespace PrineMex.DL.Mappings.Oid
{
    /// <summary>
    /// Implements entity type for Key entity for OID API
    /// </summary>
    public class OidKeyMap : LsEntityTypeConfiguration<PrineMex.Domain.Oid.OidKey>
    {
        /// <summary>
        /// Passes an empty string to the schema constructor, so both constructors produce the same
        /// mapping apart from the schema.
        /// </summary>
        public OidKeyMap()
            : this("")
        {

        }

        /// <summary>
        /// Only scalar columns are declared here. The link from each key to its target through
        /// TargetId is configured from the target side in OidTargetMap.
        /// </summary>
        public OidKeyMap(string schema)
        {
            ToTable("OidKey", schema);
            HasKey(t => t.OidKeyId);

            #region Property

            //EF Mapping
            Property(t => t.OidKeyId).HasColumnName("OidKeyId").HasColumnType(this.GetDbType("intdontuse")).IsRequired();


            //EF Mapping
            Property(t => t.TargetId).HasColumnName("TargetId").HasColumnType(this.GetDbType("intdontuse")).IsRequired();


            //EF Mapping
            Property(t => t.Label).HasColumnName("Label").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(150);


            //EF Mapping
            Property(t => t.Key).HasColumnName("Key").HasColumnType(this.GetDbType("nvarchar")).IsRequired().HasMaxLength(300);

            #endregion

        }
    
    }
}
