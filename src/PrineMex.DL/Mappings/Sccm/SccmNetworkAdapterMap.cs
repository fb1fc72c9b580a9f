/*
 * Maps the SccmNetworkAdapter entity onto the SccmNetworkAdapters table for Entity Framework. It
 * sets each column's name, whether it is required, its length limit and its store type, with the
 * type resolved through GetDbType from LsEntityTypeConfiguration. It also ties each adapter to
 * exactly one SccmAsset.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Domain.Sccm;

namespace PrineMex.DL.Mappings.Sccm
{
  public class SccmNetworkAdapterMap
    : LsEntityTypeConfiguration<SccmNetworkAdapter>
  {
    /// <summary>
    /// Without an argument, the table goes into the Sccm schema.
    /// </summary>
    public SccmNetworkAdapterMap() : this("Sccm") { }

    public SccmNetworkAdapterMap(string schema)
    {
      this.ToTable("SccmNetworkAdapters", schema);
      this.HasKey(e => e.Id);
      // The database fills the key column on insert, so a new adapter can be added with Id left
      // unset.
      this.Property(e => e.Id).HasColumnName(@"SccmNetworkAdapterId").IsRequired().HasColumnType(this.GetDbType("Integer")).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
      this.Property(e => e.SccmAssetId).HasColumnName(@"SccmAssetId").IsRequired().HasColumnType(this.GetDbType("Integer"));
      this.Property(e => e.IpAddress).HasColumnName(@"IpAddress").IsOptional().HasColumnType(this.GetDbType("String")).HasMaxLength(25);
      this.Property(e => e.IpSubnet).HasColumnName(@"IpSubnet").IsOptional().HasColumnType(this.GetDbType("String")).HasMaxLength(25);
      this.Property(e => e.MacAddress).HasColumnName(@"MacAddress").IsOptional().HasColumnType(this.GetDbType("String")).HasMaxLength(25);
      this.Property(e => e.ServiceName).HasColumnName(@"ServiceName").IsOptional().HasColumnType(this.GetDbType("String")).HasMaxLength(100);
      this.Property(e => e.Index).HasColumnName(@"Index").IsRequired().HasColumnType(this.GetDbType("Integer"));
      // Deleting an SccmAsset also deletes all of its adapters in the database.
      this.HasRequired(e => e.SccmAsset).WithMany(e => e.SccmNetworkAdapters).HasForeignKey(e => e.SccmAssetId).WillCascadeOnDelete(true);
    }
  }
}
