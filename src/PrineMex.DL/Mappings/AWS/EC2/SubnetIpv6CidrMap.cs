/*
 * Maps SubnetIpv6Cidr entities to the SubnetIpv6Cidr table, with the schema defaulting to "dbo"
 * through the chained constructor. Each row holds one IPv6 CIDR string that is tied by SubnetId to
 * a subnet.
 */
#region

using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AWS.EC2;

#endregion

namespace PrineMex.DL.Mappings.AWS.EC2
{
    // ReSharper disable once UnusedType.Global
    public class SubnetIpv6CidrMap : LsEntityTypeConfiguration<SubnetIpv6Cidr>
    {
        public SubnetIpv6CidrMap() : this("dbo") { }

        public SubnetIpv6CidrMap(string schema)
        {
            ToTable("SubnetIpv6Cidr", schema);
            HasKey(t => t.Id);
            Property(t => t.Id).HasColumnName("SubnetIpv6CidrId").HasColumnType(SqlDbTypeId).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // SubnetMap uses this property as the foreign key for its SubnetIpv6Cidrs link, which
            // is why it must be required.
            Property(t => t.AWSSubnetId).HasColumnName("SubnetId").HasColumnType(SqlDbTypeId).IsRequired();
            // The block text may be null and is capped at 50 characters.
            Property(t => t.Ipv6CidrBlock).HasColumnName("Ipv6CidrBlock").HasColumnType(SqlDbTypeVarchar)
                .HasMaxLength(50).IsOptional();
            Property(t => t.LastChanged).HasColumnName("LastChanged").HasColumnType(SqlDbTypeDatetime)
                .IsRequired();
        }
    }
}
