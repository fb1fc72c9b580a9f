/*
 * Maps VmwareGuestNetwork entities onto the VMGuestNetworks table. The constructor sets the
 * schema, then declares the key and each property's column name, column type (resolved through
 * GetDbType), nullability and length limit. Only Id and VirtualMachineId are required; every other
 * column is optional.
 */
using PrineMex.Domain.vCenter;
using System.ComponentModel.DataAnnotations.Schema;

#nullable disable
namespace PrineMex.DL.Mappings.Vmware
{
  public class VmwareGuestNetworkMap : LsEntityTypeConfiguration<VmwareGuestNetwork>
  {
    /// <summary>
    /// Chains to the schema-taking constructor with "dbo", so both constructors build the same
    /// mapping.
    /// </summary>
    public VmwareGuestNetworkMap()
      : this("dbo")
    {
    }

    public VmwareGuestNetworkMap(string schema)
    {
      this.ToTable("VMGuestNetworks", schema);
      this.HasKey(x => x.Id);
      // Id is marked Identity, so the database assigns its value on insert.
      this.Property(x => x.Id).HasColumnName("Id").HasColumnType(this.GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(new DatabaseGeneratedOption?(DatabaseGeneratedOption.Identity));
      this.Property(x => x.Mac).HasColumnName("MAC").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(50));
      // The property VirtualMachineId is stored in a column named VMHostId, and SQL against this
      // table must use that column name.
      this.Property(x => x.VirtualMachineId).HasColumnName("VMHostId").HasColumnType(this.GetDbType("int")).IsRequired();
      this.Property(x => x.Name).HasColumnName("Name").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(255));
      // DnsAddresses and, below, Ipv6Addresses allow 1024 characters, against 50 for the IpAddress
      // and SubnetMask columns.
      this.Property(x => x.DnsAddresses).HasColumnName("DnsAddresses").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(1024));
      this.Property(x => x.DomainName).HasColumnName("DomainName").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(255));
      this.Property(x => x.IpAddress).HasColumnName("IPAddress").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(50));
      this.Property(x => x.SubnetMask).HasColumnName("SubnetMask").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(50));
      // The DHCP flags and IsConnected map to optional bit columns, so a row may hold no value for
      // them.
      this.Property(x => x.Ipv4DhcpEnabled).HasColumnName("Ipv4DhcpEnabled").HasColumnType(this.GetDbType("bit")).IsOptional();
      this.Property(x => x.Ipv6DhcpEnabled).HasColumnName("Ipv6DhcpEnabled").HasColumnType(this.GetDbType("bit")).IsOptional();
      this.Property(x => x.Ipv6Addresses).HasColumnName("Ipv6Addresses").HasColumnType(this.GetDbType("nvarchar")).IsOptional().HasMaxLength(new int?(1024));
      this.Property(x => x.IsConnected).HasColumnName("IsConnected").HasColumnType(this.GetDbType("bit")).IsOptional();
    }
  }
}
