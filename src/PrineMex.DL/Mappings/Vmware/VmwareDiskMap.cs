/*
 * Maps the VmwareDisk entity onto tblVmwareDisk in the given schema, dbo unless another is passed.
 * The key is a database-generated bigint, and every disk must name a datastore.
 */
using PrineMex.Domain.vCenter;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Vmware;

public class VmwareDiskMap : LsEntityTypeConfiguration<VmwareDisk>
{
    public VmwareDiskMap() : this("dbo") { }

    public VmwareDiskMap(string schema)
    {
        ToTable("tblVmwareDisk", schema);
        HasKey(x => x.Id);
        Property(x => x.Id).HasColumnName("vmwareDiskId")
            .HasColumnType(GetDbType("bigint")).IsRequired()
            .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
        // Unlike VCenter's assetId, this column allows null, so a disk can be stored without an
        // asset.
        Property(x => x.AssetId).HasColumnName("assetId")
            .HasColumnType(GetDbType("int")).IsOptional();
        Property(x => x.DatastoreId).HasColumnName("DatastoreId")
            .HasColumnType(GetDbType("int")).IsRequired();
        Property(x => x.Name).HasColumnName("name")
            .HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(255);
        Property(x => x.Url).HasColumnName("url")
            .HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(1024);
        // Both sizes are optional bigint columns, so an unknown size is stored as null rather than
        // zero.
        Property(x => x.TotalSpace).HasColumnName("totalSpace")
            .HasColumnType(GetDbType("bigint")).IsOptional();
        Property(x => x.FreeSpace).HasColumnName("freeSpace")
            .HasColumnType(GetDbType("bigint")).IsOptional();
    }
}
