/*
 * Configures how Entity Framework maps AssetRelation entities onto the AssetRelation table, one
 * column at a time. It maps an identity key, optional int links to a parent and a child asset, a
 * type, a short comment, a required change timestamp, optional positions, and optional start and
 * end dates. Only scalar columns are mapped; the two asset IDs are not tied to any entity through
 * a relationship.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class AssetRelationMap : EntityTypeConfiguration<AssetRelation>
    {
        /// <summary>
        /// Hands off to the schema overload, so both constructors build the same mapping.
        /// </summary>
        public AssetRelationMap() : this(schema: "") { }

        public AssetRelationMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable("AssetRelation", schema);

            HasKey(k => k.Id);
            // Identity means the database assigns ID on insert and Entity Framework reads it back,
            // so a value set in code is not written.
            Property(r => r.Id)
                .HasColumnName("ID")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(r => r.ParentAssetID)
                .HasColumnName("ParentAssetID")
                .IsOptional()
                .HasColumnType("int");
            Property(r => r.ChildAssetID)
                .HasColumnName("ChildAssetID")
                .IsOptional()
                .HasColumnType("int");
            Property(r => r.Type)
                .HasColumnName("Type")
                .IsOptional()
                .HasColumnType("int");
            // varchar keeps the comment non-Unicode and caps it at 150 characters.
            Property(r => r.Comments)
                .HasColumnName("Comments")
                .IsOptional()
                .HasColumnType("varchar")
                .HasMaxLength(150);
            Property(r => r.Lastchanged)
                .HasColumnName("lastchanged")
                .IsRequired()
                .HasColumnType("datetime2");

            Property(r => r.posX)
                .HasColumnName("posX")
                .IsOptional()
                .HasColumnType("int");
            Property(r => r.posY)
                .HasColumnName("posY")
                .IsOptional()
                .HasColumnType("int");

            Property(r => r.StartDate)
                .HasColumnName("StartDate")
                .IsOptional()
                .HasColumnType("datetime2");
            Property(r => r.EndDate)
                .HasColumnName("EndDate")
                .IsOptional()
                .HasColumnType("datetime2");
        }
    }
}
