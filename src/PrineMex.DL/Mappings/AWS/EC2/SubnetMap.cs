/*
 * Maps AwsSubnet entities to the Subnet table, with the schema defaulting to "dbo". Besides the
 * identity key, it stores the subnet's string identifier, zone, CIDR, free address count, flags,
 * state and VPC, all of them required. It also sets up two one-to-many links: one from a subnet to
 * its instances and one to its IPv6 CIDR rows.
 */
#region

using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AWS.EC2;

#endregion

namespace PrineMex.DL.Mappings.AWS.EC2
{
    // ReSharper disable once UnusedType.Global
    public class SubnetMap : LsEntityTypeConfiguration<AwsSubnet>
    {
        public SubnetMap() : this("dbo") { }

        public SubnetMap(string schema)
        {
            ToTable("Subnet", schema);
            HasKey(t => t.Id);
            Property(t => t.Id).HasColumnName("SubnetId").HasColumnType(SqlDbTypeId).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.AwsContainerId).HasColumnName("AwsContainerId").HasColumnType(SqlDbTypeId)
                .IsRequired();
            // Take care with the names here. The SubnetId property holds the string identifier and
            // goes to column AwsId, while the integer key Id is stored in the column named
            // SubnetId.
            Property(t => t.SubnetId).HasColumnName("AwsId").HasColumnType(SqlDbTypeVarchar).HasMaxLength(50)
                .IsRequired();
            Property(t => t.AvailabilityZone).HasColumnName("AvailabilityZone").HasColumnType(SqlDbTypeVarchar)
                .HasMaxLength(50).IsRequired();
            Property(t => t.AvailableIpAddressCount).HasColumnName("AvailableIpAddressCount")
                .HasColumnType(SqlDbTypeId).IsRequired();
            Property(t => t.CidrBlock).HasColumnName("CidrBlock").HasColumnType(SqlDbTypeVarchar).HasMaxLength(50)
                .IsRequired();
            Property(t => t.IsDefaultForAz).HasColumnName("IsDefaultForAz").HasColumnType(SqlDbTypeBool)
                .IsRequired();
            Property(t => t.IsMapPublicIpOnLaunch).HasColumnName("IsMapPublicIpOnLaunch")
                .HasColumnType(SqlDbTypeBool).IsRequired();
            Property(t => t.State).HasColumnName("State").HasColumnType(SqlDbTypeVarchar).HasMaxLength(50)
                .IsRequired();
            Property(t => t.VpcId).HasColumnName("VpcId").HasColumnType(SqlDbTypeVarchar).HasMaxLength(50)
                .IsRequired();
            // LastChanged is required here but optional in SecurityGroupPermissionMap.
            Property(t => t.LastChanged).HasColumnName("LastChanged").HasColumnType(SqlDbTypeDatetime)
                .IsRequired();

            // Every instance must have a parent subnet, joined through the instance's AwsSubnetId
            // property.
            HasMany(t => t.Instances).WithRequired().HasForeignKey(ip => ip.AwsSubnetId);
            // Every IPv6 CIDR row needs a subnet through AWSSubnetId, which SubnetIpv6CidrMap also
            // sets as a required column.
            HasMany(t => t.SubnetIpv6Cidrs).WithRequired().HasForeignKey(i6 => i6.AWSSubnetId);
        }
    }
}
