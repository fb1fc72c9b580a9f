/*
 * Maps VmwareNetwork entities onto the VMNetworks table in the schema given to the constructor. Id
 * is the only required column. AssetId, HostId and every other property map to optional columns,
 * each with its own name, a type from GetDbType and, for text columns, a length limit.
 */
using PrineMex.Domain.vCenter;
using System.ComponentModel.DataAnnotations.Schema;

#nullable disable
namespace PrineMex.DL.Mappings.Vmware
{
  public class VmwareNetworkMap : LsEntityTypeConfiguration<VmwareNetwork>
  {
    /// <summary>
    /// Chains to the schema-taking constructor with "dbo", so both constructors build the same
    /// mapping.
    /// </summary>
    public VmwareNetworkMap()
      : this("dbo")
    {
    }

    public VmwareNetworkMap(string schema)
    {
      this.ToTable("VMNetworks", schema);
      this.HasKey(x => x.Id);
      // Id is an identity column, filled in by the database on insert.
      this.Property(x => x.Id).HasColumnName("Id").HasColumnType(this.GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(new DatabaseGeneratedOption?(DatabaseGeneratedOption.Identity));
      this.Property(x => x.AssetId).HasColumnName("AssetID").HasColumnType(this.GetDbType("int")).IsOptional();
      this.Property(x => x.Name).HasColumnName("Name").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(255));
      this.Property(x => x.Mac).HasColumnName("MAC").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(50));
      this.Property(x => x.IpAddress).HasColumnName("IPAddress").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(50));
      this.Property(x => x.SubnetMask).HasColumnName("SubnetMask").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(50));
      // HostId is stored in VMHostId, the same column name that VMGuestNetworks uses for
      // VirtualMachineId.
      this.Property(x => x.HostId).HasColumnName("VMHostId").HasColumnType(this.GetDbType("int")).IsOptional();
      this.Property(x => x.InternalKey).HasColumnName("InternalKey").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(256));
      // NetworkType is stored as an int column, and this mapping sets no range of allowed values
      // for it.
      this.Property(x => x.NetworkType).HasColumnName("NetworkType").HasColumnType(this.GetDbType("int")).IsOptional();
      this.Property(x => x.Ipv6Addresses).HasColumnName("Ipv6Addresses").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(1024));
      this.Property(x => x.Speed).HasColumnName("Speed").HasColumnType(this.GetDbType("int")).IsOptional();
      this.Property(x => x.Mtu).HasColumnName("Mtu").HasColumnType(this.GetDbType("int")).IsOptional();
    }
  }
}
