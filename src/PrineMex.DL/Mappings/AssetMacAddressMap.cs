/*
 * Maps AssetMacAddress to the AssetMacAddress table in the given schema, or LsInv2 by default,
 * with column types resolved through GetDbType.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Code first BPD mapping for type 'PrineMex.Domain.AssetMacAddress'
    /// </summary>
    public class AssetMacAddressMap : LsEntityTypeConfiguration<AssetMacAddress>
    {
        public AssetMacAddressMap()
            : this("LsInv2")
        {
        }
        public AssetMacAddressMap(string schema)
        {
            this.ToTable("AssetMacAddress", schema);
            this.HasKey(p => p.MacID);

            // The database assigns MacID on insert, and Entity Framework reads the new value back
            // into the entity after saving.
            this.Property(p => p.MacID).HasColumnName("MacID").HasColumnType(this.GetDbType("Int64")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(p => p.AssetID).HasColumnName("AssetID").HasColumnType(this.GetDbType("Int32")).IsRequired();
            this.Property(p => p.Mac).HasColumnName("Mac").HasColumnType(this.GetDbType("String")).IsRequired().HasMaxLength(50);
            // Because this column is marked Computed, Entity Framework never writes LastChanged
            // and reloads it from the database after each insert or update.
            this.Property(p => p.LastChanged).HasColumnName("LastChanged").HasColumnType(this.GetDbType("DateTime")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
        }
    }
}
