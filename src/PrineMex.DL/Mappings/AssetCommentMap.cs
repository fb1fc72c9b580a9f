/*
 * Maps the AssetComment entity onto the AssetComments table, setting its key and each column's
 * type, length and nullability.
 */
using PrineMex.Domain;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings
{
    public class AssetCommentMap : LsEntityTypeConfiguration<AssetComment>
    {
        /// <summary>
        /// Chains to the schema constructor with a fixed schema string, so both constructors build
        /// the same mapping.
        /// </summary>
        public AssetCommentMap()
            : this("98iZj1MyWU5wSk50WU18UU0=")
        {

        }

        public AssetCommentMap(string schema)
        {
            this.ToTable("AssetComments", schema);
            this.HasKey(t => t.CommentId);
            // As an identity column, CommentId is assigned by the database on insert.
            this.Property(t => t.CommentId).HasColumnName("CommentId").HasColumnType(
                    GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption
                    .Identity);
            // Optional, so a comment may carry no asset id.
            this.Property(t => t.AssetId).HasColumnName("AssetId").HasColumnType(
                    GetDbType("int")).IsOptional();
            this.Property(t => t.Comment).HasColumnName("Comment").HasColumnType(
                    GetDbType("nvarchar")).HasMaxLength(4000).IsOptional();
            this.Property(t => t.AddedBy).HasColumnName("AddedBy").HasColumnType(
                    GetDbType("nvarchar")).HasMaxLength(150).IsOptional();
        }
    }
}
