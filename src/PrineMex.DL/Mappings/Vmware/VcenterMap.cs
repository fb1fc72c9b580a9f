/*
 * Maps the VCenter entity onto tblVcenter in the given schema, dbo by default, with a
 * database-generated VCenterId key, a required asset and a collection of datacenters.
 */
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Vmware;

public class VcenterMap : LsEntityTypeConfiguration<VCenter>
{
    public VcenterMap() : this("dbo") { }

    public VcenterMap(string schema)
    {
        ToTable("tblVcenter", schema);
        HasKey(x => x.Id);
        Property(x => x.Id).HasColumnName("VCenterId")
            .HasColumnType(GetDbType("int")).IsRequired()
            .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
        Property(x => x.AssetId).HasColumnName("assetId")
            .HasColumnType(GetDbType("int")).IsRequired();
        // Every datacenter must carry a VcenterId, and cascade delete is off, so datacenters are
        // not removed along with their VCenter.
        HasMany(x => x.Datacenters).WithRequired().HasForeignKey(x => x.VcenterId).WillCascadeOnDelete(false);
        HasRequired(x => x.Asset);
    }
}
