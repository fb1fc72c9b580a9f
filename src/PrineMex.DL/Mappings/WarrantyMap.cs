/*
 * Maps the Warranty entity to the Warrantys table in the given schema, dbo by default, with an
 * identity key and columns recording warranty lookups for an asset.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class WarrantyMap : LsEntityTypeConfiguration<Warranty>
    {
        public WarrantyMap() : this("dbo") { }

        public WarrantyMap(string schema) {
            ToTable("Warrantys", schema);
            HasKey(key => key.Id);
            Property(key => key.Id).HasColumnName("Id")
                .HasColumnType(GetDbType(TypeCode.Int32)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AssetId is a required plain integer column; this mapping configures no relationship
            // for it.
            Property(key => key.AssetId).HasColumnName("AssetId")
                .HasColumnType(GetDbType(TypeCode.Int32)).IsRequired();
            // LastWarrantyTry is required while LastWarrantySuccess may be null, so a row can
            // record attempts that have never succeeded.
            Property(key => key.LastWarrantyTry).HasColumnName("LastWarrantyTry")
                .HasColumnType(GetDbType(TypeCode.DateTime)).IsRequired();
            Property( key => key.LastWarrantySuccess).HasColumnName("LastWarrantySuccess")
                .HasColumnType(GetDbType(TypeCode.DateTime)).IsOptional();
            Property(key => key.PurchaseCountry).HasColumnName("PurchaseCountry")
               .HasColumnType(GetDbType(TypeCode.String)).IsOptional().HasMaxLength(255);
            Property( key => key.ShipDate).HasColumnName("ShipDate")
                .HasColumnType(GetDbType(TypeCode.DateTime)).IsOptional();
            Property(key => key.ForceUpdate).HasColumnName("ForceUpdate")
                .HasColumnType(GetDbType(TypeCode.Boolean)).IsRequired();
            // Error may be null and holds at most 1024 characters.
            Property(key => key.Error).HasColumnName("Error")
                .HasColumnType(GetDbType(TypeCode.String)).IsOptional().HasMaxLength(1024);
        }
    }
}
