/*
 * Configures Entity Framework to map AssetGroup onto a hierarchy view in the given schema, or
 * LsInv2 by default. Assets are linked many-to-many through the AssetGroupAsset join table, and
 * group filters are a required one-to-many link keyed by AssetGroupId.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Code first BPD mapping for type 'PrineMex.Domain.AssetGroup'
    /// </summary>
    public class AssetGroupMap : LsEntityTypeConfiguration<AssetGroup>
    {
        public AssetGroupMap() : this("LsInv2")
        {
        }

        public AssetGroupMap(string schema)
        {
            // The entity is backed by a view, so every column name below must match the view's
            // columns.
            ToTable("View_AssetGroupHierarchy_CodeFirst", schema);
            HasKey(p => p.AssetGroupId);
            // The database does not generate this key, so callers must set AssetGroupId themselves
            // before saving.
            Property(p => p.AssetGroupId).HasColumnName("AssetGroup").HasColumnType(GetDbType("Int32")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(p => p.Name).HasColumnName("groupname").HasColumnType(GetDbType("String")).IsRequired().HasMaxLength(150);
            Property(p => p.Builtin).HasColumnName("builtin").HasColumnType(GetDbType("Boolean")).IsRequired();
            Property(p => p.Dynamic).HasColumnName("dynamic").HasColumnType(GetDbType("Boolean")).IsOptional();


            HasMany(p => p.Assets).WithMany().Map(m =>
                {
                    m.ToTable("AssetGroupAsset", schema);
                    m.MapLeftKey("AssetGroupAssetID");
                    m.MapRightKey("AssetID");
                });

            HasMany(p => p.AssetGroupFilters).WithRequired().HasForeignKey(u => u.AssetGroupId);

        }
    }
}
