/*
 * Maps the SccmServer entity onto the SccmServers table in the given schema, Sccm by default. The
 * table has a database-generated key, a required server name and domain of up to 60 characters
 * each, and an optional scan date.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Domain.Sccm;

namespace PrineMex.DL.Mappings.Sccm
{
  public class SccmServerMap
    : LsEntityTypeConfiguration<SccmServer>
  {
    public SccmServerMap() : this("Sccm") { }

    public SccmServerMap(string schema)
    {
      this.ToTable("SccmServers", schema);
      this.HasKey(e => e.Id);
      this.Property(e => e.Id).HasColumnName(@"SccmServerId").IsRequired().HasColumnType(this.GetDbType("Integer")).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
      this.Property(e => e.AssetId).HasColumnName(@"AssetId").IsOptional().HasColumnType(this.GetDbType("Integer"));
      this.Property(e => e.LastScanDate).HasColumnName(@"LastScanDate").IsOptional().HasColumnType(this.GetDbType("DateTime"));
      this.Property(e => e.ServerName).HasColumnName(@"ServerName").IsRequired().HasColumnType(this.GetDbType("String")).HasMaxLength(60);
      this.Property(e => e.Domain).HasColumnName(@"Domain").IsRequired().HasColumnType(this.GetDbType("String")).HasMaxLength(60);
      // A server need not have an Asset, which matches the optional AssetId, and no cascade delete
      // is configured for this link.
      this.HasOptional(e => e.Asset);
    }
  }
}
