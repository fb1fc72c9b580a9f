/*
 * Maps AssetServiceUni entities onto the ServicesUni table: an identity key stored as UniID, plus
 * five required varchar columns. The link to AssetService rows is only named here. AssetServiceMap
 * supplies its foreign key and makes it optional, pointing its own UniID column at this key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class AssetServiceUniMap : LsEntityTypeConfiguration<AssetServiceUni>
    {
        public AssetServiceUniMap() : this(schema: "")
        {
        }

        public AssetServiceUniMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable("ServicesUni", schema);

            HasKey(u => u.ServiceUniqueId);

            // The database generates UniID on insert, and the UniID column in AssetServices refers
            // to this value.
            Property(u => u.ServiceUniqueId)
                .HasColumnName("UniID")
                .HasColumnType(this.GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Each string column here is required, so none of them may be null.
            Property(u => u.Caption)
                .HasColumnName("Caption")
                .HasColumnType(this.GetDbType("varchar"))
                .HasMaxLength(450)
                .IsRequired();

            Property(u => u.Name)
                .HasColumnName("Name")
                .HasColumnType(this.GetDbType("varchar"))
                .HasMaxLength(450)
                .IsRequired();

            Property(u => u.PathName)
                .HasColumnName("PathName")
                .HasColumnType(this.GetDbType("varchar"))
                .HasMaxLength(1000)
                .IsRequired();

            Property(u => u.StartName)
                .HasColumnName("StartName")
                .HasColumnType(this.GetDbType("varchar"))
                .HasMaxLength(450)
                .IsRequired();

            // Hash is capped at 40 characters.
            Property(u => u.Hash)
                .HasColumnName("Hash")
                .HasColumnType(this.GetDbType("varchar"))
                .HasMaxLength(40)
                .IsRequired();

            // This collection is the inverse side of the relationship configured in
            // AssetServiceMap through WithMany(u => u.AssetServices).
            HasMany(u => u.AssetServices);
        }
    }
}
